/*
 * Serves chat requests that reach this site from other domains, through query strings or form
 * posts. CrossDomainChatHandlerImpl parses METHOD, PLACE, numbered arguments, extra key/value
 * pairs and cookie fields in Prepair. It then settles an identity, either the logged-on one or an
 * anonymous guest, and under the portal lock calls SyncData, Connect or Disconnect on the named
 * place's manager. CrossDomainWaitHandlerImpl handles the visitor WAIT, VISIT, ACCEPT and REJECT
 * calls on the SupportAgent place and answers with one callback call. DownloadFile streams a
 * stored sent file chosen by date and GUID.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Collections.Specialized;
using SydeLio;

/// <summary>
/// Adds only the session marker to ChatAjaxHandler so session state is available to it.
/// </summary>
public class AjaxHandler : ChatAjaxHandler, IRequiresSessionState
{

}

public partial class CrossDomainChatHandlerImpl : IHttpHandler
{
    /// <summary>
    /// Fields hold state for one request; IsReusable returns false, so each request gets a fresh
    /// instance.
    /// </summary>
    ChatCookie cookie = new ChatCookie();
    string[] args = new string[0];

    /// <summary>
    /// Extra key/value pairs for the place manager; a POST adds SENDONLY=1 before the client's
    /// pairs.
    /// </summary>
    NameValueCollection nvc = new NameValueCollection();
    HttpContext context;
    string placename;
    string method;

    ChatResponse res;
    ChatPlace place;


    /// <summary>
    /// Parameter source picked by Prepair: QueryString for GET, Form for POST.
    /// </summary>
    NameValueCollection reqnvc;
    bool ispost;

    /// <summary>
    /// Fills the fields from the request; a missing required field or an unparsable number throws,
    /// which ProcessRequest turns into a 500 reply.
    /// </summary>
    void Prepair()
    {
        context.Server.ScriptTimeout = 10;

        reqnvc = context.Request.QueryString;
        if (context.Request.HttpMethod == "POST")
        {
            reqnvc = context.Request.Form;
            ispost = true;
            // In cross domain POST request, we could not use the send everything strategy
            nvc["SENDONLY"] = "1"; 
        }

        method = reqnvc["METHOD"];
        placename = reqnvc["PLACE"];
        if (placename == null || method == null)
        {
            throw new Exception("Invalid Request!");
        }

        // ARGCOUNT must be present; with ARGCOUNT=2 the arguments are read from ARG0 and ARG1, and
        // a missing ARGn leaves null in its slot.
        int argcount = int.Parse(reqnvc["ARGCOUNT"]);
        args = new string[argcount];

        int i;

        for (i = 0; i < argcount; i++)
        {
            args[i] = reqnvc["ARG" + i];
        }

        // Extra 
        int nvccount = int.Parse(reqnvc["NVCCOUNT"]);

        string key;
        string val;

        // Pairs KEY0/VAL0 up to KEYn-1/VALn-1 are added; Add keeps earlier values for a repeated
        // key, so a client SENDONLY on a POST sits alongside the 1 set above.
        for (i = 0; i < nvccount; i++)
        {
            key = reqnvc["KEY" + i];
            val = reqnvc["VAL" + i];

            nvc.Add(key, val);
        }

        // Each cookie field is optional; a present but malformed ResponseId, ConnectionId or
        // ConnectionKey throws.
        string val2 = reqnvc["COOKIE_ResponseId"];
        if (val2 != null)
        {
            cookie.ResponseId = int.Parse(val2);
        }
        val2 = reqnvc["COOKIE_ConnectionId"];
        if (val2 != null)
        {
            cookie.ConnectionId = new ChatGuid(val2);
        }
        val2 = reqnvc["COOKIE_ConnectionKey"];
        if (val2 != null)
        {
            cookie.ConnectionKey = new Guid(val2);
        }
        val2 = reqnvc["COOKIE_GuestName"];
        if (val2 != null)
        {
            cookie.GuestName = val2;
        }
        val2 = reqnvc["COOKIE_Password"];
        if (val2 != null)
        {
            cookie.Password = val2;
        }
    }

    #region IHttpHandler Members

    public bool IsReusable
    {
        get { return false; }
    }

    /// <summary>
    /// Logged-on identities pass as they are; an anonymous one also needs a non-empty UniqueId and
    /// DisplayName.
    /// </summary>
    bool IsValidIdentity(AppChatIdentity identity)
    {
        if (identity == null)
            return false;

        if (identity.IsAnonymous)
        {
            if (string.IsNullOrEmpty(identity.UniqueId))
                return false;

            if (string.IsNullOrEmpty(identity.DisplayName))
                return false;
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
            // Parse failures end here with status 500 and the message, without logging or rethrow.
            context.Response.StatusCode = 500;
            context.Response.Write("error " + ex.Message);
            return;
        }

				try
        {
            AppChatIdentity identity = ChatProvider.Instance.GetLogonIdentity();
            string id = null;
            if (identity != null)
                id = identity.UniqueId;

            if (!IsValidIdentity(identity))
            {
                string guestname = cookie.GuestName;
                if (guestname != null)
                    guestname = guestname.Trim();
                // A name of only spaces counts as missing after the trim.
                if (guestname == null || guestname.Length == 0)
                {
                    // Auto names are on unless the setting is exactly False, so an absent setting
                    // still generates one.
                    bool autogenerate = ChatWebUtility.GetConfig("AutoGenerateAnonymousName") != "False";

                    if (!autogenerate)
                    {
                        res = new ChatResponse();
                        res.Cookie = cookie;


                        // This page can process queued chat
                        placename = reqnvc["PLACE"];
                        // Case-insensitive: MESSENGER also asks for login, and every other place
                        // asks for a guest name.
                        if (String.Compare(placename, "messenger", true) == 0)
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
                    else
                    {
                        // Example: a new Guid beginning 3f2a gives Guest_3f2a; it is kept in the
                        // cookie handed to the place manager.
                        cookie.GuestName = guestname = "Guest_" + Guid.NewGuid().ToString().Substring(0, 4);
                    }
                }

                string uniqueId = ChatWebUtility.InitUniqueId();
                string ipaddr = context.Request.UserHostAddress;

                // X-FORWARDED-FOR from APACHE
                var ipaddr1 = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                // The forwarded address is used only when the request comes from the local
                // machine, such as a proxy on the same server.
                if (!string.IsNullOrEmpty(ipaddr1) && context.Request.IsLocal)
                    ipaddr = ipaddr1;

                identity = new AppChatIdentity(guestname, true, uniqueId, ipaddr);
            }

            ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();
            // Place lookup and the manager call run under the portal lock; the lock is released
            // before an unknown method throws below.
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

                if (method == "SYNCDATA")
                {
                    res = place.Manager.SyncData(identity, cookie, args, nvc);
                    WriteResponse();
                    return;
                }
                else if (method == "CONNECT")
                {
                    res = place.Manager.Connect(identity, cookie, nvc);
                    WriteResponse();
                    return;
                }
                else if (method == "DISCONNECT")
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
            // Logged and rethrown, so the host still sees the failure.
            ChatSystem.Instance.LogException(ex);
            throw;
        }
    }

    #endregion
}

// Cross domain handler for "READY" and "WAIT"
public class CrossDomainWaitHandlerImpl : IHttpHandler
{
    /// <summary>
    /// Characters that make ProtectQueryString replace a whole value with an empty string.
    /// </summary>
    static char[] invalidchars = "<>'\"".ToCharArray();


    /// <summary>
    /// Set by InitUniqueId when it had to create the customer id during this request.
    /// </summary>
    bool isnewid;
    
    #region IHttpHandler Members

    public bool IsReusable
    {
        get { return false; }
    }

    static string GetIP(HttpContext context)
    {
                // X-FORWARDED-FOR from APACHE
                var ipaddr1 = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                if (!string.IsNullOrEmpty(ipaddr1) && context.Request.IsLocal)
                    return ipaddr1;
        return context.Request.UserHostAddress;
    }

    /// <summary>
    /// Example: a&lt;b becomes an empty string, null stays null, and plain text passes unchanged.
    /// </summary>
    protected string ProtectQueryString(string val)
    {
        if (val == null)
            return null;
        if (val.IndexOfAny(invalidchars) != -1)
            return "";
        return val;
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Server.ScriptTimeout = 10;

         context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
         context.Response.Cache.SetAllowResponseInBrowserHistory(false);
         context.Response.Expires = 0;
        context.Response.ContentType = "text/javascript";

        string customerid = ChatWebUtility.InitUniqueId(out isnewid);
        string name = ProtectQueryString( context.Request.QueryString["Name"] );
        string email = ProtectQueryString(context.Request.QueryString["Email"]);
        string department = ProtectQueryString(context.Request.QueryString["Department"]);
        string question = context.Request.QueryString["Question"];

        string customdata = context.Request.QueryString["CustomData"];

        string ipaddr = GetIP(context);

        // Do not trust this information
        string browser = ChatWebUtility.GetBrowser();
        string platform = ChatWebUtility.GetPlatform();

        var identity = ChatWebUtility.GetLogonIdentity();
        
        // Name fallbacks in order: the Name query value, the logged-on display name, a CCLSGN
        // cookie under 20 characters, then the customer id.
        if (name == null || name == "")
        {
            if (identity != null)
                name = identity.DisplayName;
            if (name == null || name == "")
            {
                HttpCookie preset = context.Request.Cookies["CCLSGN"];
                if (preset != null && preset.Value.Length < 20)
                {
                    name = preset.Value.Trim();
                }
            }

            if (name == null || name == "")
            {
                // Example: customerid Guest:ab12-cd34 is cut to Guest:ab12 and becomes Guest_ab12.
                name = customerid;
                int i = name.IndexOf('-');
                if (i != -1)
                    name = name.Substring(0, i);

                name = name.Replace(':', '_');
            }
        }

        // The chosen name is written back to CCLSGN on every request, so the next request finds
        // it.
        HttpCookie cookie = new HttpCookie("CCLSGN", name);

        // Kept for a year unless the setting is exactly False; otherwise it is a session cookie.
        if (ChatWebUtility.GetConfig("EnableLongTimeCookies") != "False")
        {
            cookie.Expires = DateTime.Now.AddYears(1);
        }

        context.Response.Cookies.Add(cookie);

        if (identity == null)
            identity = new AppChatIdentity(name, true, customerid, GetIP(context)); 

        string culture = "";

        // UserLanguages can be null or empty; either exception leaves culture empty.
        try
        {
            culture = context.Request.UserLanguages[0];
            if (culture == null)
                culture = "";
        }
        catch
        {
            // Do not try to get the culture
        }

        string url = context.Request.QueryString["Url"];
        if (url == null || url == "")
        {
            Uri reqUrl = context.Request.UrlReferrer;
            if (reqUrl != null)
                url = reqUrl.AbsoluteUri;
            else
                url = "";
        }

        // Do not trust this
        string referrer = context.Request.QueryString["Referrer"];
        if (referrer == null)
            referrer = "";
        
        string requestType = ProtectQueryString(context.Request.QueryString["Type"]);

        // A customer id created just now gets an immediate reply without touching the chat portal;
        // for example, Guest:AB12 on VISIT answers READY:Guest:ab12&.
        if (isnewid && customerid.StartsWith("Guest:"))
        {
            if (requestType == "WAIT")
            {
                string custidx = customerid.Substring(6);
                SendResponse(context, "WAITING:1:Guest:" + custidx.ToLower() + "&");
                return;
            }
            else if (requestType == "VISIT")
            {
                string custidx = customerid.Substring(6);
                SendResponse(context, "READY:Guest:" + custidx.ToLower() + "&");
                return;
            }
        }

        SendResponse(context, ExecuteRequest(requestType, identity, customerid, name,
            ipaddr, culture, platform, browser,
            url,
            referrer,
            email,
            department, // Department
            question,
            customdata)); // CustomData
    }

    /// <summary>
    /// Wraps the text in a call to Chat_IntervalWaitHandlerCrossDomain, so the loading script
    /// receives it as a function argument; Response.End stops the request after it.
    /// </summary>
    static public void SendResponse(HttpContext context, string text)
    {
        context.Response.ContentType = "text/plain";
        context.Response.Write("Chat_IntervalWaitHandlerCrossDomain(");
        context.Response.Write(ChatWebUtility.EncodeJScriptString(text));
        context.Response.Write(")");
        context.Response.End();
    }

    /// <summary>
    /// Runs one visitor action under the portal lock on the SupportAgent place and returns a
    /// colon-separated reply for SendResponse.
    /// </summary>
    static public string ExecuteRequest(string requestType, ChatIdentity identity,
        string customerid, string name, string ipaddr, string culture, string platform, string browser, string url,
        string referrer, string email, string department,
        string question, string customdata)
    {

        ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();

        using (ChatLock.Lock(portal))
        {

            SupportAgentChannel channel = (SupportAgentChannel)portal.GetPlace("SupportAgent");
  
  
            // The question come with every request!
    
            if (requestType == "WAIT")
            {
                string waititem = null;
                // A waiting customer not yet known to the channel is first registered as a visit;
                // the wait call then overwrites waititem.
                if (channel.FindCustomerItem(identity.UniqueId) == null)
                    channel.HandleCustomerVisit(identity, name, ipaddr, culture, platform, browser, url, referrer, email, question, customdata, null, null, null, null, null, null, out waititem);

                string code = channel.HandleCustomerWait(identity, name, ipaddr, culture, platform, browser, url, referrer, email, department, question, customdata, out waititem);

                // Example: WAITING with waititem 3 for customer Guest:ab12 returns
                // WAITING:3:Guest:ab12; other codes omit the customer id.
                if (code == "WAITING")
                {
                    return code + ":" + waititem + ":" + customerid;
                }
                else
                {
                    return code + ":" + waititem;
                }
            }
            else if (requestType == "VISIT")
            {
                string code;
                string result;

                code = channel.HandleCustomerVisit(identity, name, ipaddr, culture, platform, browser, url, referrer, email, question, customdata, null, null, null, null, null, null, out result);

                // READY carries the customer id, INVITE and ERROR carry the channel's result, and
                // any other code is returned alone.
                if (code == "READY")
                {
                    return "READY:" + customerid;
                }
                else if (code == "INVITE")
                {
                    return "INVITE:" + result;
                }
                else if (code == "ERROR")
                    return "ERROR:" + result;
                else
                {
                    return code;
                }
            }
            else if (requestType == "ACCEPT")
            {
                string code, result;
                code = channel.HandleCustomerAcceptInvite(customerid, out result);

                // An accepted invitation answers READY:SupportSession: followed by the customer
                // id.
                if (code == "READY")
                {
                    return "READY:" + "SupportSession:" + customerid;
                }
                else if (code == "ERROR")
                    return "ERROR:" + result;
                else if (code == "EXPIRED")
                    return "EXPIRED";
                else
                {
                    return code;
                }
            }
            else if (requestType == "REJECT")
            {
                string code, result;
                code = channel.HandleCustomerRejectInvite(customerid, out result);

                // Reported as READY whatever code the channel returned.
                return "READY";
            }
        }
        // Unknown, empty or filtered types fall through; for example, Type=PING gives ERROR:no
        // handled-PING.
        return "ERROR:no handled-" + requestType;
    }
    #endregion
}


public class DownloadFile : IHttpHandler
{
    #region IHttpHandler Members
    /// <summary>
    /// Both date and guid are parsed first, so a date not in yyyy-MM-dd form or a bad GUID throws
    /// before any file is touched.
    /// </summary>
    public void ProcessRequest(HttpContext context)
    {
        string date = context.Request.QueryString["date"];
        string guid = context.Request.QueryString["guid"];
        string filename = context.Request.QueryString["filename"];

        DateTime.ParseExact(date, "yyyy-MM-dd", null);
        Guid gd = new Guid(guid);

        // The date string and GUID text go into the file name as given, ending in .licx.
        string phypath = "~/SydeLioSendFiles/" + date + "-" + guid + ".licx";

        // Content type and download name come straight from the mime and filename query values.
        context.Response.ContentType = context.Request.QueryString["mime"];
        context.Response.AddHeader("Content-Disposition", "attachment;filename=" + filename);
        context.Response.WriteFile(phypath);
    }

    public bool IsReusable
    {
        get
        {
            return false;
        }
    }

    #endregion
}
