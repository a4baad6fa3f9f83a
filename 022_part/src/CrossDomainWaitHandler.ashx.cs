/*
 * Answers a chat widget's polling request from another domain. It first settles the visitor's
 * display name and stores it in the CCLSGN cookie, builds a guest identity when nobody is logged
 * on, and gathers the IP, browser, platform, culture, page URL and referrer. The request's Type
 * then picks the action: either a direct reply for a guest id issued on this same request, or a
 * call to ExecuteRequest, which locks the current portal and hands the visitor to the SupportAgent
 * channel. Every reply goes out through SendResponse as a JavaScript function call, so the
 * caller's page can load it as a script.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Xml;
using SydeLio;


public class CrossDomainWaitHandlerImpl : IHttpHandler
{
    /// <summary>
    /// Filled through the ref argument of ChatWebUtility.InitUniqueId. True marks a customer id
    /// first issued on this request, which enables the direct WAIT and VISIT replies in
    /// ProcessRequest.
    /// </summary>
    bool isnewid;
    /// <summary>
    /// The X-Forwarded-For value is used only when the request comes from the local machine, as it
    /// would through a proxy on the same host; otherwise the direct client address is used. The
    /// header is returned as sent, so it can hold a comma-separated list of addresses.
    /// </summary>
    private static string GetIP(HttpContext context) {
        string forward = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (!string.IsNullOrEmpty(forward) && context.Request.IsLocal) {
            return forward;
        }

        return context.Request.UserHostAddress;
    }
    //protection from javascript injection attack
    static char[] invalidchars = "<>'\"".ToCharArray();
    /// <summary>
    /// Null passes through as null. Any value holding one of &lt; &gt; ' or " becomes the empty
    /// string as a whole, with nothing stripped, so "O'Brien" yields "". For Name, that empty
    /// result falls through to the other name sources below.
    /// </summary>
    protected string ProtectQueryString(string val)
    {
        if (val==null)
            return null;
        if (val.IndexOfAny(invalidchars) != -1) {
            return "";
        }
        return val;
    }
    public void ProcessRequest(HttpContext context) {


        // The no-cache, no-history and zero-expiry settings keep each poll from being answered out
        // of a browser or proxy cache.
        context.Server.ScriptTimeout = 10;
        context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        context.Response.Cache.SetAllowResponseInBrowserHistory(false);
        context.Response.Expires = 0;
        // SendResponse later replaces this with text/plain before it writes the body.
        context.Response.ContentType = "text/javascript";

        string cid = ChatWebUtility.InitUniqueId(ref isnewid);
        string name = ProtectQueryString(context.Request.QueryString["Name"]);
        string email = ProtectQueryString(context.Request.QueryString["Email"]);
        string department = ProtectQueryString(context.Request.QueryString["Department"]);
        // Question and CustomData do not go through ProtectQueryString and reach the channel as
        // sent.
        string question = context.Request.QueryString["Question"];
        string customdata = context.Request.QueryString["CustomData"];

        
        string ip = GetIP(context);
        string browser = ChatWebUtility.GetBrowser();
        string platform = ChatWebUtility.GetPlatform();
        AppChatIdentity identity = ChatWebUtility.GetLogonIdentity();
        
        // The name falls back in order: the query string, the logged-on identity's display name,
        // the CCLSGN cookie from an earlier request, then a name built from the customer id.
        if (name == null || name == "")
        {
            if (identity != null)
                name = identity.DisplayName;

            if (name == null || name == "")
            {
                HttpCookie cookie = context.Request.Cookies["CCLSGN"];
                if (cookie != null)
                {
                    if (cookie.Value.Length < 20)
                        name = cookie.Value.Trim();
                }
            }

            if (name == null || name == "")
            {
                //  if identity is unknown, create a guest identity
                name = cid;
                // Example: a customer id "Guest:abc-123" is cut at its first dash to "Guest:abc",
                // and the colon then becomes an underscore, giving "Guest_abc".
                int n = name.IndexOf('-');
                if (n != -1)
                    name = name.Substring(0, n);

                // protect the name and avoid command error
                 name = name.Replace(':', '_');
            }
        }
        // The chosen name is written back on every request, so a later poll without a Name value
        // still finds it. The cookie lasts a year unless the EnableLongTimeCookies setting is
        // exactly "False" (case matters); in that case no expiry is set and it is a session
        // cookie.
        HttpCookie newcookie = new HttpCookie("CCLSGN", name);
        if (ChatWebUtility.GetConfig("EnableLongTimeCookies") != "False")
            newcookie.Expires = DateTime.Now.AddYears(1);
        context.Response.Cookies.Add(newcookie);

        // A guest identity is built from the final name, the customer id and the client IP. A
        // logged-on identity is kept as it is.
        if (identity == null)
            // it is guest
            identity = new AppChatIdentity(name, true, cid, GetIP(context));


        string culture = "";
        // Indexing a null or empty UserLanguages array throws, and the empty catch then leaves
        // culture as "".
        try
        {
            culture = context.Request.UserLanguages[0];
            if (culture == null)
                culture = "";
        }
        catch
        {
        }
        // The page URL is the Url query value, else the Referer header's absolute URI, else "".
        string url = context.Request.QueryString["Url"];
        if (url == null || url == "") {
            // get from referer
            Uri referer = context.Request.UrlReferrer;
            if (referer != null)
                url = referer.AbsoluteUri;
            else
                url = "";
        }

        string referrer = context.Request.QueryString["Referrer"];
        if (referrer == null)
            referrer = "";

        string type = ProtectQueryString(context.Request.QueryString["Type"]);
        // When the guest id was issued on this very request, WAIT and VISIT are answered without
        // calling the channel. The part after "Guest:" is lower-cased, so "Guest:AB12" gives
        // "WAITING:1:Guest:ab12&" or "READY:Guest:ab12&".
        if (isnewid && cid.StartsWith("Guest:") && type == "WAIT") {
            // it is new guest id, convert it to old id format
            string sequence = cid.Substring(6);
            SendResponse(context, "WAITING:1:Guest:"+sequence.ToLower() + "&");
        } else if (isnewid && cid.StartsWith("Guest:") && type == "VISIT") {
            // it is new guest id, convert it to old id format
            string sequence = cid.Substring(6);
            SendResponse(context, "READY:Guest:" + sequence.ToLower() + "&");
        }else
        {
            // All other cases go here, including ACCEPT, REJECT, and a Type that is missing or was
            // emptied by ProtectQueryString.
            String result = ExecuteRequest(type, identity, cid, name, ip, culture, platform, browser, url,
                referrer, email, department, question, customdata);
            SendResponse(context, result);
        }
    }
  
    /// <summary>
    /// Writes the reply as a call to Chat_IntervalWaitHandlerCrossDomain, with the text encoded by
    /// ChatWebUtility.EncodeJScriptString as its argument. Response.End then stops the request, so
    /// nothing after a call to this method runs.
    /// </summary>
    public static void SendResponse(HttpContext context, string text)
    {
        context.Response.ContentType = "text/plain";
        context.Response.Write("Chat_IntervalWaitHandlerCrossDomain(");
        context.Response.Write(ChatWebUtility.EncodeJScriptString(text));
        context.Response.Write(")");
        context.Response.End();
    }

    /// <summary>
    /// Runs one customer action against the current portal's SupportAgent channel while holding a
    /// ChatLock on the portal; the using block disposes the lock on every return. The reply is a
    /// colon-separated status string whose shape depends on requestType.
    /// </summary>
    public static String ExecuteRequest(string requestType, ChatIdentity identity, string customerid, string name, string ipaddr,
        string culture, string platform, string browser, string url, string referrer, string email,
        string department, string question, string customdata)
    {

        string problemid = null;


        ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();
        using (ChatLock l = ChatLock.Lock(portal))
        {
            SupportAgentChannel channel = (SupportAgentChannel)portal.GetPlace("SupportAgent");
            // For WAIT, a customer the channel has no item for (looked up by the identity's
            // UniqueId) is first registered through a visit. The problem id from that visit is
            // then passed on to HandleCustomerWait by ref.
            if (requestType == "WAIT")
            {
                if (channel.FindCustomerItem(identity.UniqueId) == null)
                {
                    // new customer
                    channel.HandleCustomerVisit(identity, name, ipaddr, culture, platform, browser,
                      url, referrer, email, question, customdata, null, null, null, null, null, null, out problemid);
                }


                string result = channel.HandleCustomerWait(identity,
                    name, ipaddr, culture, platform, browser, url, referrer, email,
                    department, question, customdata, ref problemid);

                // Example: status WAITING with problem id P and customer id C returns
                // "WAITING:P:C"; any other status S returns "S:P".
                if (result == "WAITING")
                {
                    return result + ":" + problemid + ":" + customerid;
                }
                else
                {
                    return result + ":" + problemid;
                }
            }
            else if (requestType == "VISIT")
            {


                        // visit request
                        string result =
                            channel.HandleCustomerVisit(identity, name, ipaddr, culture, platform, browser,
                                url, referrer, email, question, customdata, null, null, null, null, null, null,
                                out problemid);
                        // READY returns the customer id, INVITE and ERROR return the problem id,
                        // and any other status is returned alone.
                        if (result == "READY")
                        {
                          return  "READY:" + customerid;
                        }
                        else if (result == "INVITE")
                        {
                             return "INVITE:" + problemid;

                        }
                        else if (result == "ERROR")
                        {
                       return     "ERROR:" + problemid;
                        }
                        else
                        {
                        return    result;
                        }
                    
            }
            else if (requestType == "ACCEPT")
            {

                // ACCEPT and REJECT find the customer by customerid, not by the identity. EXPIRED
                // is returned without a problem id.
                string result = channel.HandleCustomerAcceptInvite(customerid, out problemid);
                if (result == "READY")
                {
                return    "READY:SupportSession:" + customerid;
                }
                else if (result == "ERROR")
                {
                return    "ERROR:" + problemid;
                }
                else if (result == "EXPIRED")
                {
                return   "EXPIRED";
                }

                return result;

            }
            else if (requestType == "REJECT")
            {

                // The reply is READY whatever the channel returns.
                string result = channel.HandleCustomerRejectInvite(customerid, out problemid);
              return  "READY";
            }
        }

        // Reached for any other requestType; a null type gives "ERROR:no handled-".
        return "ERROR:no handled-" + requestType;
    }




    /// <summary>
    /// Returning false gives each request its own handler instance, so isnewid never carries over
    /// from one request to the next.
    /// </summary>
    public bool IsReusable {
        get {
            return false;
        }
    }
}
