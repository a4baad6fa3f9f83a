#!/usr/bin/env bash
# Builds everything (the site is assembled into out/site) and runs the xunit tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build BackEnd.slnx -nologo -v q
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe)
mkdir -p out
status=0
# The desktop client's tests show WinForms windows: the runner gets a display of its own from Xvfb.
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/Tests.dll -noshadow -xml out/tests.xml "$@" || status=$?
# One plain closing line: N passed, N failed, N skipped.
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("out/tests.xml").getroot().find("assembly")
total, failed, skipped = int(a.get("total")), int(a.get("failed")) + int(a.get("errors")), int(a.get("skipped"))
print(f"{total - failed - skipped} passed, {failed} failed, {skipped} skipped")
PY
exit $status
