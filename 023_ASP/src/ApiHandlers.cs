/*
 * Two HTTP handlers for the chat service. DownloadFile streams a stored file from
 * ~/SydeLioSendFiles named by a date and a GUID, with the MIME type and download name taken from
 * the query string. CrossDomainWaitHandlerImpl answers a visitor's cross-domain poll: it works out
 * the visitor's id and display name, stores the name in the CCLSGN cookie, resolves culture and
 * page URL, then hands the Type command (WAIT, VISIT, ACCEPT or REJECT) to ExecuteRequest, which
 * calls the SupportAgent channel under a portal lock. Replies are wrapped by SendResponse as a
 * call to Chat_IntervalWaitHandlerCrossDomain with the reply text as a script string.
 */
using System;
using System.Web;
using System.Web.SessionState;

using SydeLio;

public class DownloadFile : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {
        string date = context.Request.QueryString["date"];
        string guid = context.Request.QueryString["guid"];
        string name = context.Request.QueryString["filename"];

        // Both parses only validate: a date not in yyyy-MM-dd form, a malformed GUID or a missing
        // value throws, and the request fails before a path is built.
        DateTime.ParseExact(date, "yyyy-MM-dd", null);
        new Guid(guid);

        // The stored name joins the validated values, so date D and guid G give
        // ~/SydeLioSendFiles/D-G.licx.
        string path = "~/SydeLioSendFiles/" + date + "-" + guid + ".licx";

        context.Response.ContentType = context.Request.QueryString["mime"];
        // nosniff asks the browser to keep the declared content type instead of guessing one from
        // the bytes.
        context.Response.AddHeader("X-Content-Type-Options", "nosniff");
        context.Response.AddHeader("Content-Disposition", "attachment;filename=" + name);
        context.Response.WriteFile(path);

    }

    public bool IsReusable
    {
        get
        {
            return false;
        }
    }

}

/// <summary>
/// Cross-domain request
/// </summary>
public class CrossDomainWaitHandlerImpl : IHttpHandler
{
    private static char[] invalidchars = "<>\'\"".ToCharArray();

    /// <summary>
    /// Set by InitUniqueId on each request; IsReusable is false, so each request gets its own
    /// instance and its own flag.
    /// </summary>
    private bool isnewid = false;

    /// <summary>
    /// The X-Forwarded-For header is used only for local requests, such as one arriving from a
    /// proxy on the same machine; otherwise the direct client address is returned.
    /// </summary>
    private static string GetIP(HttpContext context)
    {
        string text = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (!string.IsNullOrEmpty(text) && context.Request.IsLocal)
        {
            return text;
        }

        return context.Request.UserHostAddress;

    }

    /// <summary>
    /// Null passes through, and any value containing &lt;, &gt;, a single quote or a double quote
    /// becomes an empty string rather than being cleaned, e.g. Name=a&lt;b gives an empty name.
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
        // Poll replies are kept out of every cache and history, and the script timeout is held at
        // 10 seconds.
        context.Server.ScriptTimeout = 10;
        context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        context.Response.Cache.SetAllowResponseInBrowserHistory(false);
        context.Response.Expires = 0;
        context.Response.ContentType = "text/javascript";

        string id = ChatWebUtility.InitUniqueId(out isnewid);
        string name = ProtectQueryString(context.Request.QueryString["Name"]);
        string email = ProtectQueryString(context.Request.QueryString["Email"]);
        string department = ProtectQueryString(context.Request.QueryString["Department"]);
        string question = context.Request.QueryString["Question"];
        string customData = context.Request.QueryString["CustomData"];
        string ipAddr = GetIP(context);
        string browser = ChatWebUtility.GetBrowser();
        string platform = ChatWebUtility.GetPlatform();
        AppChatIdentity identity = ChatWebUtility.GetLogonIdentity();

        // Name fallback order: the query Name, then the logged-on identity's display name, then a
        // CCLSGN cookie value shorter than 20 characters, then a form of the unique id.
        if (name == null || name == "")
        {

            if (identity != null)
                name = identity.DisplayName;

            if (name == null || name == "")
            {
                HttpCookie ck = context.Request.Cookies["CCLSGN"];

                if (ck != null && ck.Value.Length < 20)
                {
                    name = ck.Value.Trim();
                }
            }

            if (name == null || name == "")
            {
                // The id is cut at its first hyphen and colons become underscores, e.g.
                // Guest:ab12-cd34 gives the name Guest_ab12.
                name = id;
                int index = name.IndexOf('-');

                if (index != -1)
                {
                    name = name.Substring(0, index);
                }

                name = name.Replace(':', '_');

            }
        }

        // The chosen name is written back on each request, so a later request without Name finds
        // it in the cookie; the one-year expiry is skipped only when the config value is exactly
        // False.
        HttpCookie ck2 = new HttpCookie("CCLSGN", name);

        if (ChatWebUtility.GetConfig("EnableLongTimeCookies") != "False")
            ck2.Expires = DateTime.Now.AddYears(1);

        context.Response.Cookies.Add(ck2);


        if (identity == null)
        {
            // Anonymous visitors get an identity built from the name, the unique id and the client
            // address.
            identity = new AppChatIdentity(name, true, id, GetIP(context));
        }

        string culture = "";

        try
        {
            // UserLanguages is null or empty when the browser sends no Accept-Language header; the
            // exception is swallowed and culture stays empty.
            culture = context.Request.UserLanguages[0];
            if (culture == null)
                culture = "";
        }
        catch
        {
        }

        string url = context.Request.QueryString["Url"];

        if (url == null || url == "")
        {
            // Without a Url parameter the Referer header is used, or an empty string when there is
            // none.
            Uri referrerUri = context.Request.UrlReferrer;
            if (referrerUri != null)
            {
                url = referrerUri.AbsoluteUri;
            }
            else
            {
                url = "";
            }
        }

        string referrer = context.Request.QueryString["Referrer"];

        if (referrer == null)
            referrer = "";

        string requestType = ProtectQueryString(context.Request.QueryString["Type"]);

        // For an id that InitUniqueId just created with the Guest: prefix, WAIT and VISIT are
        // answered at once without reaching the channel; Substring(6) drops the six-character
        // prefix and the rest is lowercased, e.g. Guest:AB12 gives WAITING:1:Guest:ab12& for WAIT.
        if (isnewid && id.StartsWith("Guest:"))
        {
            if (requestType == "WAIT")
            {
                string customerid = id.Substring(6);
                SendResponse(context, "WAITING:1:Guest:" + customerid.ToLower() + "&");
                return;
            }
            else if (requestType == "VISIT")
            {
                string customerid = id.Substring(6);
                SendResponse(context, "READY:Guest:" + customerid.ToLower() + "&");
                return;
            }

        }



        string text = ExecuteRequest(requestType, identity, id, name, ipAddr, culture, platform, browser, url, referrer, email, department, question, customData);

        SendResponse(context, text);

    }



    public static void SendResponse(HttpContext context, string text)
    {

        // The content type set in ProcessRequest is replaced with text/plain here, and
        // Response.End stops all further processing of the request.
        context.Response.ContentType = "text/plain";
        context.Response.Write("Chat_IntervalWaitHandlerCrossDomain(");
        context.Response.Write(ChatWebUtility.EncodeJScriptString(text));
        context.Response.Write(")");
        context.Response.End();
    }


    /// <summary>
    /// Returns a colon-separated status string; a type that matches no branch, null included,
    /// passes through the lock and yields ERROR:no handled- followed by the type.
    /// </summary>
    public static string ExecuteRequest(string requestType, ChatIdentity identity, string customerid, string name, string ipaddr,
    string culture, string platform, string browser, string url, string referrer, string email, string department, string question, string customdata)
    {
        string info;

        ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();



        // Every channel call runs inside the portal lock, which the using block releases even when
        // a handler throws.
        using (ChatLock.Lock(portal))
        {
            SupportAgentChannel place = (SupportAgentChannel)portal.GetPlace("SupportAgent");

            if (requestType == "WAIT")
            {

                // A WAIT from a customer the channel does not yet hold is first registered through
                // HandleCustomerVisit, whose info is then overwritten by the wait call.
                if (place.FindCustomerItem(identity.UniqueId) == null)
                {
                    place.HandleCustomerVisit(identity, name, ipaddr,
                       culture, platform, browser, url, referrer, email, question, customdata, null, null, null, null, null, null,
                       out info);
                }

                string result = place.HandleCustomerWait(identity, name, ipaddr,
                  culture, platform, browser, url, referrer, email, department, question, customdata, out info);


                // Only WAITING carries the customer id, as WAITING:info:id; any other result comes
                // back as result:info.
                if (result == "WAITING")
                {
                    return result + ":" + info + ":" + customerid;
                }
                else
                {
                    return result + ":" + info;
                }

            }
            else if (requestType == "VISIT")
            {
                string result = place.HandleCustomerVisit(identity, name, ipaddr,
                   culture, platform, browser, url, referrer, email, question, customdata, null, null, null, null, null, null,
                   out info);


                if (result == "READY")
                {
                    return "READY:" + customerid;
                }
                else if (result == "INVITE")
                {
                    return "INVITE:" + info;
                }
                else if (result == "ERROR")
                {
                    return "ERROR:" + info;
                }

                return result;

            }
            else if (requestType == "ACCEPT")
            {
                // ACCEPT and REJECT pass the raw id instead of the identity, and REJECT answers
                // READY whatever the channel returns.
                string result = place.HandleCustomerAcceptInvite(customerid, out info);

                if (result == "READY")
                {
                    return "READY:SupportSession:" + customerid;
                }
                else if (result == "ERROR")
                {
                    return "ERROR:" + info;
                }
                else if (result == "EXPIRED")
                {
                    return "EXPIRED";
                }

                return result;
            }
            else if (requestType == "REJECT")
            {
                string result = place.HandleCustomerRejectInvite(customerid, out info);

                return "READY";
            }


        }

        return "ERROR:no handled-" + requestType;

    }

    public bool IsReusable
    {
        get
        {
            return false;
        }
    }


}
