/*
 * Handles chat transport requests by reading a method name, a place name, positional arguments,
 * key/value pairs and cookie fields from the query string (GET) or the form (POST). ProcessRequest
 * parses these through Prepair, settles on an identity (the logged-on user or an anonymous guest
 * built from the cookie's guest name), and then, while holding the portal lock, sends SYNCDATA,
 * CONNECT or DISCONNECT to the named place's manager. All of this state lives in per-request
 * fields, which is why IsReusable is false.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Web;
using SydeLio;

public partial class CrossDomainChatHandlerImpl : System.Web.IHttpHandler
{

    HttpContext context;

    private ChatCookie cookie = new ChatCookie();
    private string placename;
    private string method;
    private string[] args = new string[0];
    private NameValueCollection nvc = new NameValueCollection();
    private ChatResponse res;

    private ChatPlace place;


    NameValueCollection reqnvc;
    bool ispost = false;

    /// <summary>
    /// Any missing required key, unparsable number or malformed GUID throws here, and
    /// ProcessRequest turns that into a 500 response.
    /// </summary>
    void Prepair()
    {
        // Limits the request to 10 seconds of script execution.
        context.Server.ScriptTimeout = 10;

        reqnvc = context.Request.QueryString;
        if (context.Request.HttpMethod == "POST")
        {
            reqnvc = context.Request.Form;
            ispost = true;

            // POST requests are marked send-only for the place manager through this extra pair.
            this.nvc["SENDONLY"] = "1";
        }

        method = reqnvc["METHOD"];

        placename = reqnvc["PLACE"];

        if (placename == null || method == null)
        {
            throw new Exception("Invalid Request!");
        }

        // An argument count above the number of request keys cannot be satisfied, so it is
        // rejected; for example, ARGCOUNT=2 reads ARG0 and ARG1, and a missing ARGn key becomes a
        // null argument.
        int argCount = int.Parse(reqnvc["ARGCOUNT"]);
        if (argCount < 0 || argCount > reqnvc.Count)
        {
            throw new Exception("Invalid Request!");
        }
        args = new string[argCount];
        for (int i = 0; i < argCount; i++)
        {
            args[i] = reqnvc["ARG" + i];
        }

        int nvcCount = int.Parse(reqnvc["NVCCOUNT"]);
        if (nvcCount < 0 || nvcCount > reqnvc.Count)
        {
            throw new Exception("Invalid Request!");
        }
        // NameValueCollection.Add keeps duplicate keys, so a key sent twice ends up holding both
        // values.
        for (int i = 0; i < nvcCount; i++)
        {
            string key, val;
            key = reqnvc["KEY" + i];
            val = reqnvc["VAL" + i];

            nvc.Add(key, val);
        }

        // Each cookie field is optional and is set only when its key is present.
        string s = reqnvc["COOKIE_ResponseId"];
        if (s != null)
        {
            cookie.ResponseId = int.Parse(s);
        }

        s = reqnvc["COOKIE_ConnectionId"];
        if (s != null)
        {
            cookie.ConnectionId = new ChatGuid(s);
        }

        s = reqnvc["COOKIE_ConnectionKey"];
        if (s != null)
        {
            cookie.ConnectionKey = new Guid(s);
        }

        s = reqnvc["COOKIE_GuestName"];
        if (s != null)
        {
            cookie.GuestName = s;
        }

        s = reqnvc["COOKIE_Password"];
        if (s != null)
        {
            cookie.Password = s;
        }
    }

    public bool IsReusable
    {
        get { return false; }
    }

    /// <summary>
    /// Non-anonymous identities are accepted as they are; an anonymous identity also needs a unique
    /// id and a display name.
    /// </summary>
    private bool IsValidIdentity(AppChatIdentity identity)
    {
        if (identity == null)
        {
            return false;
        }
        if (identity.IsAnonymous)
        {
            if (string.IsNullOrEmpty(identity.UniqueId))
            {
                return false;
            }
            if (string.IsNullOrEmpty(identity.DisplayName))
            {
                return false;
            }
        }

        return true;
    }

    public void ProcessRequest(HttpContext context)
    {
        this.context = context;

        try
        {
            Prepair();
        }
        catch (Exception ex)
        {            
            context.Response.StatusCode = 500;
            context.Response.Write("error " + ex.Message);
            return;
        }

        try
        {
            AppChatIdentity identity = ChatProvider.Instance.GetLogonIdentity();
            if (identity != null)
            {
                var name = identity.UniqueId;
            }
            // Without a usable identity, an anonymous one is built from the trimmed guest name,
            // the visitor's unique id and the client IP.
            if (!IsValidIdentity(identity))
            {
                string key = cookie.GuestName;
                if (key != null)
                {
                    key = key.Trim();
                }
                if (key == null || key.Length == 0)
                {
                    // Only the exact config value "False" turns off automatic naming; the client
                    // is then told NEEDLOGIN for the "messenger" place (any letter case) or
                    // NEEDNAME for any other place.
                    bool b = ChatWebUtility.GetConfig("AutoGenerateAnonymousName") != "False";
                    if (b == false)
                    {
                        res = new ChatResponse();
                        res.Cookie = cookie;
                        placename = reqnvc["PLACE"];
                        if (string.Compare(placename, "messenger", true)== 0 )
                        {
                            res.ReturnCode = "NEEDLOGIN";
                        }
                        else
                        {
                            res.ReturnCode = "NEEDNAME";
                        }
                        WriteResponse();
                        return;
                    }
                    // The generated name is "Guest_" followed by the first four hex characters of
                    // a new GUID, and it is stored back into the cookie so the response carries
                    // it.
                    cookie.GuestName = key = "Guest_" + Guid.NewGuid().ToString().Substring(0, 4);
                }
                string uid = ChatWebUtility.InitUniqueId();
                string ip = context.Request.UserHostAddress;
                string ip2 = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                // Like GetIP on the AJAX page, the forwarded address replaces the direct one only
                // for local requests.
                if (!String.IsNullOrEmpty(ip2) && context.Request.IsLocal)
                {
                    ip = ip2;
                }
                identity = new AppChatIdentity(key, true, uid, ip);
            }
            ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();
            // Place lookup and dispatch happen under the portal lock, so calls against this portal
            // are serialized.
            using (ChatLock.Lock(portal))
            {
                place = portal.GetPlace(placename);
                if (place == null)
                {
                    res = new ChatResponse();
                    res.Cookie = cookie;
                    res.ReturnCode = "NOPLACE";
                    WriteResponse();
                    
                    return;
                }
                // Method names are compared case-sensitively; any other value leaves the lock and
                // falls through to the INVALID METHOD exception.
                if (method == "SYNCDATA")
                {
                    res = place.Manager.SyncData(identity, cookie, args, nvc);
                    WriteResponse();
                    return;
                }
                if (method == "CONNECT")
                {
					res = place.Manager.Connect(identity, cookie, nvc);
                    WriteResponse();
                    return;
                }
                if (method == "DISCONNECT")
                {
					res = place.Manager.Disconnect(identity, cookie, nvc);
                    WriteResponse();
                    return;
                }

            }
            throw new Exception("INVALID METHOD:" + method);
        }
        catch (Exception ex)
        {
            // Errors after parsing are logged and rethrown, unlike parse errors, which are
            // answered with a 500 response.
            ChatSystem.Instance.LogException(ex);
            throw;
        }
    }

}
