#!/usr/bin/env bash
# Starts the web site from out/site (built by `dotnet build BackEnd.slnx`): the SQL Server stand-in,
# fastcgi-mono-server4 and nginx in front of it, all on 127.0.0.1. Ctrl-C stops them all.
# Settings: PORT (web, default 8080), SITE (site folder, default out/site), SQLPORT (the SQL Server
# stand-in, default 1433), DATA (its databases, default out/data).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
SITE=$(cd "${SITE:-$root/out/site}" && pwd)
SQLPORT=${SQLPORT:-1433}
DATA=${DATA:-$root/out/data}
run=$(mktemp -d /tmp/backend-site.XXXXXX)
pids=()
stop() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$run"; }
trap stop EXIT
trap 'exit 0' INT TERM

export MONO_IOMAP=all
# No restart when web.config changes: that would end the installer's request unanswered. The
# application class (web/global_asax.cs) reads a changed web.config afresh instead.
export MONO_MANAGED_WATCHER=disabled
mono "$root/stubs/SqlServer/bin/Debug/SqlServer.exe" --port "$SQLPORT" --data "$DATA" >"$run/sql.out" 2>&1 &
pids+=($!)
until grep -q listening "$run/sql.out"; do
  kill -0 "${pids[0]}" 2>/dev/null || { cat "$run/sql.out"; exit 1; }
  sleep 0.2
done
fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$run/fcgi.sock" /logfile="$run/fcgi.log" \
  /printlog=true >"$run/fcgi.out" 2>&1 &
pids+=($!)

mkdir -p "$run/nginx"
cat >"$run/nginx.conf" <<CONF
worker_processes 1;
$([ "$(id -u)" = 0 ] && echo "user root;")
pid $run/nginx.pid;
error_log $run/nginx/error.log;
daemon off;
events { worker_connections 256; }
http {
  access_log off;
  client_body_temp_path $run/nginx;
  fastcgi_temp_path $run/nginx;
  proxy_temp_path $run/nginx;
  client_max_body_size 100m;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      root $SITE;
      index Default.aspx default.aspx index.html;
      fastcgi_index Default.aspx;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME $SITE\$fastcgi_script_name;
      # Mono finds a handler's path info (DownloadFile.ashx/name?...) itself.
      fastcgi_param PATH_INFO "";
      fastcgi_param PATH_TRANSLATED $SITE\$fastcgi_script_name;
      fastcgi_pass unix:$run/fcgi.sock;
    }
  }
}
CONF
nginx -c "$run/nginx.conf" -e "$run/nginx/error.log" &
pids+=($!)
echo "site: http://127.0.0.1:$PORT/ (from $SITE); database: server=127.0.0.1,$SQLPORT;database=SYDELIO;uid=sa;pwd=sydelio"
# The site stops when any of its parts stops (a port that is taken ends nginx).
wait -n
