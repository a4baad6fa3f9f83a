/*
 * Handles a request that emails one chat session's transcript: OnLoad reads the target address and
 * session id from the query string, loads the session, its messages and its comment from
 * SubsiteService, and replaces the agent id on the session with that agent's display name. It
 * stops with an error text if the portal has no SMTP server name; otherwise it sends the
 * "SendToEmail" mail template and writes "1". The session's custom data is parsed from JSON into
 * name/value items for the template.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydeLio;
using SydeLioSubsite;

using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class dashboard_sessionitem_email_aspx : System.Web.UI.Page
{
    SydeLioSubsite.SubsiteService service;
    string authinfo;

    void InitAuth()
    {
        service = new SydeLioSubsite.SubsiteService();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        InitAuth();

        string email = Request.QueryString["email"];
        // A missing or non-numeric sessionid makes int.Parse throw before any service call.
        int sessionid = int.Parse(Request.QueryString["sessionid"]);

        // Also fills _session through the ref parameter; the name lookup, CustomDataItems and the
        // mail arguments below all depend on it.
        _msgs = service.LoadSessionMessages(authinfo, sessionid, ref this._session);
        _comment = service.GetSessionComment(authinfo, sessionid);
        Array.Reverse(_msgs);

        //build dictionary for all agent warpper.
        Dictionary<string, string> AllAgents = new Dictionary<string, string>();
        SydeLioAgent[] agents = this.service.LoadAgents(authinfo);
        foreach (SydeLioAgent agent in agents)
        {
            // Keys are "user:" plus the agent's UserId and are not lowercased, unlike the session
            // id looked up below.
            AllAgents["user:" + agent.UserId] = agent.DisplayName;
        }

        //set ui data
        try
        {
            // If the lowercased id is not a key, or is null, the exception is swallowed and the
            // raw id stays on the session.
            _session.AgentUserId = AllAgents[_session.AgentUserId.ToLower()];
        }
        catch { }

        //send session-specific email
        {
            Account acc = SiteUtility.GetCurrentAccount(true);
            Customer cust = acc.Customer;

            ChatPortal portal = ChatSystem.Instance.GetCurrentPortal();
            if (string.IsNullOrEmpty(portal.GetProperty("SS_SmtpServerName")))
            {
                Response.Write("ERROR:Please configure the SMTP at first.");
                Response.Flush();
                // Response.End stops the request here, so no mail is sent.
                Response.End();
                return;
            }

            Dictionary<String, object> args = new Dictionary<String, object>();
            args.Add("Session", _session);
            args.Add("Rating", GetRating(_session.AgentRating));
            args.Add("Comment", _comment);
            args.Add("Messages", _msgs);
            args.Add("CustomDataArray", CustomDataItems);

            Utility.SendMailTemplate(portal, email,
                "SendToEmail", "Session-" + _session.SessionId, args);

            Response.Write("1");
            Response.Flush();
            Response.End();
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
    }

    String _hccid;
    /// <summary>
    /// Maps ratings 1 to 5 to labels from "Very Bad" to "Very Good", e.g. 4 gives "Good"; 0 gives
    /// an empty string.
    /// </summary>
    public string GetRating(int rate)
    {
        string[] list = { "", "Very Bad", "Bad", "Normal", "Good", "Very Good" };
        return list[rate];
    }

    string _comment;
    SydeLio.ChatMsgData[] _msgs;

    SupportSession _session;

    private List<CustomDataItem> _cditems;
    /// <summary>
    /// Parsed on first read and cached; empty custom data yields an empty list without any parsing.
    /// </summary>
    public List<CustomDataItem> CustomDataItems
    {
        get
        {
            if (_cditems == null)
            {
                if (String.IsNullOrEmpty(_session.CustomData))
                {
                    _cditems = new List<CustomDataItem>();
                }
                else
                {
                    _cditems = MakeCustomDataArray(_session.CustomData);
                }
            }
            return _cditems;
        }
    }

    private static List<CustomDataItem> MakeCustomDataArray(string msg)
    {
        try
        {
            List<CustomDataItem> list = new List<CustomDataItem>();
            string newMsg = msg;
            Regex reg = new Regex(@"\\x[0-9A-Fa-f]{2}");
            newMsg = reg.Replace(newMsg, m => "\\u00" + m.Value.Substring(2, 2));

            StringBuilder sbd = new StringBuilder();
            #region until now things are ok. only, the asp page must be in the utf-8 encoding.
            JArray jonResult = (JArray)JsonConvert.DeserializeObject(newMsg);
            foreach (JObject dnk in jonResult)
            {
                JValue val = dnk["enable"] as JValue;
                // An entry is kept when "enable" is absent or not a plain value, or when it
                // converts to true.
                if (val == null || Convert.ToBoolean(val.ToObject(typeof(bool))))
                {
                    CustomDataItem item = new CustomDataItem();
                    item.Name = Convert.ToString(dnk["text"]);
                    item.Value = Convert.ToString(dnk["value"]);
                    list.Add(item);
                }
            }
            return list;
            #endregion
        }
        catch (Exception)
        {
            List<CustomDataItem> list = new List<CustomDataItem>();
            CustomDataItem item = new CustomDataItem();
            item.Name = "CustomData";
            item.Value = msg;
            list.Add(item);
            return list;
        }
    }

    public class CustomDataItem
    {
        private string _n;
        public string Name { get { return _n; } set { _n = value; } }

        private string _v;
        public string Value { get { return _v; } set { _v = value; } }
    }
}
