/*
 * Resolves the IP address in the query string to a host name by asynchronous reverse DNS and
 * writes it as plain text. Results are cached in an application-wide dictionary. A cache hit
 * completes synchronously through Completed. A miss starts Dns.BeginGetHostEntry, and
 * EndProcessRequest stores and writes the name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Net;
using System.Threading;

public class querydns : IHttpAsyncHandler
{
    /// <summary>
    /// Per-request state handed from Begin to End, which works because IsReusable is false.
    /// </summary>
    private HttpContext _context;
    
    private IPAddress ip;
    /// <summary>
    /// Serializes the check-and-create of the shared dictionary so concurrent first requests
    /// install only one.
    /// </summary>
    private static Object applock = new Object();
    /// <summary>
    /// Shared by all requests and locked on itself around every read and write.
    /// </summary>
    Dictionary<string,string> ipmap;

    public void ProcessRequest(HttpContext context)
    {
        // ASP.NET drives this handler only through Begin/EndProcessRequest.
        throw new NotSupportedException();
    }

    public bool IsReusable
    {
        get { return false; }
    }

    public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
    {
        _context = context;
        string qip = context.Request.QueryString["ip"];
        // Parse throws on a missing or malformed ip, which fails the request before the cache is
        // touched.
        ip = IPAddress.Parse(qip);

        lock (applock)
        {
            ipmap = (Dictionary<string, string>)context.Application["IPDNSMAP"];
            if (ipmap == null)
            {
                //Write dns cache to application
                ipmap = new Dictionary<string, string>();
                context.Application["IPDNSMAP"] = ipmap;
            }
        }

        lock (ipmap)
        {
            string host;
            // The key is the parsed address's canonical text, so "0:0:0:0:0:0:0:1" and "::1" share
            // an entry.
            if (ipmap.TryGetValue(ip.ToString(), out host))
            {
                WriteDnsInfo(host);
                // On a hit, the response is already written, so the callback fires at once and
                // Completed tells End to do nothing.
                Completed completed = new Completed(extraData);
                if (cb != null) cb(completed);
                return completed;
            }
        }

        return Dns.BeginGetHostEntry(ip, cb, extraData);         
    }

    private void WriteDnsInfo(String hostname)
    {
        _context.Response.ContentType = "text/plain";
        _context.Response.Cache.SetCacheability(HttpCacheability.Public);
        // Last-Modified is today's midnight and the expiry is ten years out, so clients and
        // proxies may keep the answer long.
        _context.Response.Cache.SetLastModified(DateTime.Now.Date);
        _context.Response.Cache.SetExpires(DateTime.Now.AddYears(10));
        _context.Response.Write(hostname);
    }

    public void EndProcessRequest(IAsyncResult result)
    {
        if (result is Completed) return;

        IPHostEntry entry = null;
        // Lookup failures are swallowed and cached as an empty name, so they are not retried.
        try
        {
            entry = Dns.EndGetHostEntry(result);
        }
        catch (Exception)
        {
        }

        string hostname = "";
        if (entry != null) hostname = entry.HostName;

        lock (ipmap)
        {
            ipmap[ip.ToString()] = hostname;
        }
        WriteDnsInfo(hostname);
    }

    private class Completed : IAsyncResult
    {
        public Completed(Object state)
        {
            _state = state;
        }
        
        private Object _state;

        private System.Threading.WaitHandle _handle;
        public Object AsyncState
        {
            get { return _state; }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get {
                // Created lazily and already signaled, so any wait returns immediately.
                if (_handle == null)
                {
                    _handle = new ManualResetEvent(true);
                }
                return _handle; 
            }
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
