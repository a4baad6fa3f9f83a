/*
 * Loads one support session's messages, comment and session record while the control initialises,
 * using the numeric "sessionid" query value, and exposes them through read-only properties for the
 * markup. Message order is reversed, and in messages containing an image tag every root-relative
 * attribute value is prefixed with the subsite root. The session's agent id is swapped for that
 * agent's display name when one matches. Session JSON and custom data items are built on first
 * access and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ASP
{
    public class dashboard_sessionitem_ascx : SydeLioController
    {
        public class CustomDataItem
        {
            private string _n;
            private string _v;

            public string Name { get { return _n; } set { _n = value; } }
            public string Value { get { return _v; } set { _v = value; } }
        }

        SydeLioSubsite.SubsiteService service;
        string authinfo;
        Customer cust;

        SydeLio.ChatMsgData[] _msgs;
        SydeLio.SupportSession _session = null;
        string _sessioninfo;

        string _comment;
        List<CustomDataItem> _cditems;

        void InitAuth()
        {
            service = new SydeLioSubsite.SubsiteService();
        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitAuth();
            cust = Customer.Instance;

            // int.Parse throws if the query value is absent or not an integer, so the control
            // cannot render without a valid id.
            int sessionid = int.Parse(Request.QueryString["sessionid"]);
            _msgs = service.LoadSessionMessages(authinfo, sessionid, ref _session);
            _comment = service.GetSessionComment(authinfo, sessionid);
            Array.Reverse(_msgs);

            string subsiteroot = cust.GetSubsiteRoot(true);
            // Example: with root "/sub", src="/pic.png" becomes src="/sub/pic.png"; any other ="/
            // value in the same message is rewritten too.
            string toreplace = string.Concat("=\"", subsiteroot, "/");

            foreach (var data in _msgs)
            {
                if (!string.IsNullOrEmpty(data.Html) && data.Html.IndexOf("<img", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    data.Html = data.Html.Replace("=\"/", toreplace);
                }
            }

            var users = new System.Collections.Generic.Dictionary<string, string>();
            var agn = service.LoadAgents(authinfo);
            foreach (var ag in agn)
            {
                // Keys use UserId as stored, while the lookup below lowercases the session's id,
                // so only ids whose case matches after lowercasing resolve.
                users["user:" + ag.UserId] = ag.DisplayName;
            }
            // If no key matches, the session keeps its original agent id.
            try { _session.AgentUserId = users[_session.AgentUserId.ToLower()]; }
            catch { }  //user deleted, ignore
        }
        public SydeLio.ChatMsgData[] Messages { get { return _msgs; } }
        public SydeLio.SupportSession Session { get { return _session; } }
        public string SessionInfo
        {
            get
            {
                if (_sessioninfo == null)
                {
                    // Serialized once, so later changes to the session are not reflected.
                    _sessioninfo = JsonConvert.SerializeObject(_session);
                }
                return _sessioninfo;
            }
        }
        public string Comment { get { return _comment; } }
        public List<CustomDataItem> CustomDataItems
        {
            get
            {
                if (_cditems == null)
                {
                    if (string.IsNullOrEmpty(_session.CustomData))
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


        /// <summary>
        /// Expects a JSON array of objects with "text", "value" and optional "enable"; any parse or
        /// cast failure yields one item named CustomData holding the raw string.
        /// </summary>
        static List<CustomDataItem> MakeCustomDataArray(string msg)
        {
            try
            {
                List<CustomDataItem> c = new List<CustomDataItem>();

                //fix json; replace hex such as \xNN with \u00NN
                var jsondata = msg;
                var hex = new System.Text.RegularExpressions.Regex(@"\\x[0-9A-Fa-f]{2}");
                jsondata = hex.Replace(jsondata, delegate(Match m) { return @"\u00" + m.Value.Substring(2, 2); });

                var ja = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(jsondata);
                foreach (JObject ja2 in ja)
                {
                    var enablejo = ja2["enable"] as JValue;
                    // Items lacking "enable" are kept; only an explicit false skips them.
                    if (enablejo != null && ! Convert.ToBoolean(enablejo.ToObject(typeof(bool))))
                        continue;

                    c.Add(new CustomDataItem() 
                    {
                        Name = Convert.ToString(ja2["text"]),
                        Value = Convert.ToString(ja2["value"]),
                    
                    });
                }
                return c;
            }
            catch(Exception)
            {
                return new List<CustomDataItem>() 
                {
                    new CustomDataItem() {Name="CustomData", Value=msg}
                
                };

            }
        }

    }
}
