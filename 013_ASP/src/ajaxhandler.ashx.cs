/*
 * Defines AjaxHandler, which adds only session-state access to ChatAjaxHandler, and querydns, an
 * asynchronous handler that returns the host name for the IP address in the ip query parameter as
 * plain text. querydns keeps results in a dictionary held in application state under IPDNSMAP. A
 * cached name is written at once and reported through a Completed result; otherwise a reverse DNS
 * lookup starts, and EndProcessRequest stores and writes its result. A failed lookup stores an
 * empty string, so failures are cached too.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using SydeLio;

public class AjaxHandler : ChatAjaxHandler,IRequiresSessionState {

}



/// <summary>
/// Async IP DNS反向解析
/// </summary>
public class querydns : IHttpAsyncHandler
{
    /// <summary>
        /// 线程锁
        /// </summary>
    static object applock = new object();
    HttpContext _context;
    System.Net.IPAddress ip;
    Dictionary<string, string> ipmap;

    public void ProcessRequest(HttpContext context)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// False makes ASP.NET use a new instance per request, which the per-request fields _context,
    /// ip and ipmap need.
    /// </summary>
    public bool IsReusable
    {
        get
        {
            return false;
        }
    }

    public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
    {
        _context = context;
        string qip = context.Request.QueryString["ip"];

        // IPAddress.Parse throws on a missing or malformed ip value, failing the request before
        // any lookup.
        ip = System.Net.IPAddress.Parse(qip);

        // applock makes the shared map get created once across concurrent requests; later reads
        // and writes lock on the map itself.
        lock (applock)
        {
            ipmap = (Dictionary<string, string>)(context.Application["IPDNSMAP"]);
            if (ipmap == null)
            {
                ipmap = new Dictionary<string, string>();
                context.Application["IPDNSMAP"] = ipmap;
            }
        }
        string ipname;
        lock (ipmap) {
            
            if (ipmap.TryGetValue(ip.ToString(),out ipname)) {
                WriteDnsInfo(ipname);
                Completed ret = new Completed(extraData);
                if (cb != null) cb(ret);
                return ret;
            }
        }
        
        return System.Net.Dns.BeginGetHostEntry(ip, cb, extraData);
    }

    private void WriteDnsInfo(string hostname)
    {
        _context.Response.ContentType = "text/plain";
        _context.Response.Cache.SetCacheability(HttpCacheability.Public);
        _context.Response.Cache.SetLastModified(DateTime.Now.Date);
        _context.Response.Cache.SetExpires(DateTime.Now.AddYears(10));
        _context.Response.Write(hostname);
        return;
    }

    public void EndProcessRequest(IAsyncResult result)
    {
        // A Completed result means BeginProcessRequest already wrote the cached name.
        if (result is Completed) return;

        System.Net.IPHostEntry ent = null;
        try
        {
            ent = System.Net.Dns.EndGetHostEntry(result);
        }
        catch (Exception) { }
        string hostname = "";
        if (ent != null) hostname = ent.HostName;

        lock (ipmap) {
          
            ipmap[ip.ToString()] = hostname;
        }
        WriteDnsInfo(hostname);


    }

    /// <summary>
    /// 读取缓存
    /// </summary>
    private class Completed : IAsyncResult
    {
        private System.Threading.WaitHandle _handle;
        private object _state;

        public Completed(object state) { _state = state; }

        public object AsyncState
        {
            get { return _state; }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { if (_handle == null) _handle = new System.Threading.ManualResetEvent(true); return _handle; }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }

}
