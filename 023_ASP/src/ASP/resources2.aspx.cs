/*
 * Serves one JavaScript response for the chat UI: a SydeLio.RawLangJson assignment holding the
 * portal's localized strings, plus the text of script/newlib2.js, newcss2.js, newui2.js and the
 * newuit_N.js file for the chosen template. OnInit counts requests, answers the reqcount=1 probe,
 * obtains the portal, picks the template number and marks the response publicly cacheable for a
 * year. GetLangJson builds the strings object through GetLangJsonCore and keeps results per
 * culture in an application cache entry keyed by customer, which expires after 70 seconds without
 * access. If the portal cannot be obtained, the response is a script that throws an Error.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SydeLio;
using System.Collections.Generic;
using System.Linq;


#pragma warning disable 1591

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_resources2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Shared by all requests in the application domain; increments go through Interlocked so
        /// concurrent requests do not lose counts.
        /// </summary>
        static long reqcount=0;

        private string _hccid;
        private SydeLioPortal _portal;

        class JsonItem
        {
            public Dictionary<string, string> Map = new Dictionary<string, string>();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The probe answers with the count so far and is not itself counted, because
            // Response.End stops the request before the increment.
            if (Request.QueryString["reqcount"] == "1")
            {
                Response.Write(reqcount);
                Response.End();
            }

            System.Threading.Interlocked.Increment(ref reqcount);

            this._hccid = Request.QueryString["HCCID"];

            try
            {
                this._portal = SydeLioSystem.Instance.GetOrCreatePortal();
            }
            catch
            {
                // NoCache keeps the failure script out of the one-year caching set further down,
                // which this path never reaches.
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Write("throw(new Error(''));");
                Response.End();
                return;
            }

            string stemplate = Request.QueryString["template"];
            if (!string.IsNullOrEmpty(stemplate))
            {
                // A non-numeric template falls back to 1, and templates 6, 7, 9 and 11 are also
                // mapped to 1, so template=9 loads newuit_1.js while template=8 loads newuit_8.js;
                // with no template parameter the field keeps its initial 1.
                if (!int.TryParse(stemplate, out this.uitemplate))
                    this.uitemplate = 1;

                switch (uitemplate)
                {
                    case 6:
                    case 7:
                    case 9:
                    case 11:
                        uitemplate = 1;
                        break;
                }

            }


            // Cached publicly for a year, with the last-modified stamp set to midnight of the
            // current day, so that stamp changes once per day.
            Response.Cache.SetCacheability(HttpCacheability.Public);
            Response.Cache.SetExpires(DateTime.Now.AddYears(1));
            Response.Cache.SetLastModified(DateTime.Now.Date);
            Response.Cache.SetMaxAge(TimeSpan.FromDays(365));

        }

        public string GetSetting(string name)
        {
            string value = this.Request.QueryString[name];
            if (!string.IsNullOrEmpty(value))
                return value;

            return _portal.GetProperty(name);
        }

        public string GetLangJson()
        {
            // One cache entry per customer holds the JSON for every culture requested so far.
            string key = "mlc-" + _portal.CustomerId + "-lang-json";
            string culture = GetSetting("Culture");
            if (string.IsNullOrEmpty(culture))
                culture = ChatApi.CurrentCulture;

            // zh-cn and zh-tw are mapped in any letter case to zh-chs and zh-cht, so ZH-CN and
            // zh-cn share one map entry.
            if (string.Equals(culture, "zh-cn", StringComparison.OrdinalIgnoreCase))
                culture = "zh-chs";

            if (string.Equals(culture, "zh-tw", StringComparison.OrdinalIgnoreCase))
                culture = "zh-cht";

            // A culture given in the query string is only kept in the map when it is a known
            // culture name, so the number of entries stays bounded.
            if (!string.IsNullOrEmpty(Request.QueryString["Culture"]) && !IsKnownCulture(culture))
                return GetLangJsonCore(culture);

            string result = null;

            JsonItem item = this.Context.Cache[key] as JsonItem;

            if (item == null)
            {
                item = new JsonItem();

                result = GetLangJsonCore(culture);
                item.Map[culture] = result;

                // Sliding expiration of 70 seconds: each read of the entry restarts the timer, so
                // a customer whose pages keep loading keeps its map.
                this.Context.Cache.Insert(key, item, null,
                    System.Web.Caching.Cache.NoAbsoluteExpiration,
                    TimeSpan.FromSeconds(70),
                    System.Web.Caching.CacheItemPriority.High,
                    null);
            }
            else
            {
                // The lock serializes readers and writers of the Map, since one item is shared by
                // all requests for this customer.
                lock (item)
                {

                    if (item.Map.TryGetValue(culture, out result))
                    {
                        return result;
                    }

                    result = GetLangJsonCore(culture);

                    item.Map[culture] = result;

                }
            }

            return result;

        }

        /// <summary>
        /// Names of every culture the runtime reports, compared ordinally and so case-sensitively;
        /// a name in another letter case counts as unknown and is built without caching.
        /// </summary>
        private static readonly HashSet<string> __knownCultures = new HashSet<string>(System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures).Select(c => c.Name), StringComparer.Ordinal);

        private static bool IsKnownCulture(string culture)
        {
            // zh-chs and zh-cht are accepted directly, since the mapping in GetLangJson produces
            // these names.
            return culture == "zh-chs" || culture == "zh-cht" || __knownCultures.Contains(culture);
        }

        private string GetLangJsonCore(string culture)
        {
            StringBuilder jsonbuilder = new StringBuilder();

            // The output has the shape {_culture:X,key1:V1,key2:V2}, with keys written unquoted
            // and X and each V passed through EncodeJScriptString; with no strings it is just
            // {_culture:X}.
            jsonbuilder.Append("{_culture:").Append(ChatWebUtility.EncodeJScriptString(culture));


            NameValueCollection nameValueCollection = _portal.GetStrings(culture).GetValues();

            foreach (string key in nameValueCollection.Keys)
            {
                jsonbuilder.Append(",");

                jsonbuilder.Append(key);
                jsonbuilder.Append(":");
                jsonbuilder.Append(ChatWebUtility.EncodeJScriptString(nameValueCollection[key]));
            }

            jsonbuilder.Append("}");

            Regex escapeAsciiRegex = new Regex("[Ā-\\uFFFF]");

            return escapeAsciiRegex.Replace(jsonbuilder.ToString(), delegate(Match m)
            {
                int ichar = (int)m.Value[0];
                return "\\u" + ichar.ToString("X").PadLeft(4, '0');
            });
        }

        int uitemplate=1;

        private string GetFileCode(string path)
        {
            path = Server.MapPath(path);

            // Read as UTF-8 with byte-order-mark detection and a 64 KB buffer; the blank lines
            // around the text keep adjacent files apart in the combined script.
            using (StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8, true, 65536))
            {
                return "\r\n\r\n\r\n"+reader.ReadToEnd() +"\r\n\r\n\r\n";
            }

        }

        protected global::System.Web.UI.HtmlControls.HtmlHead headc;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        private void __BuildControlTree(livechat2_resources2_aspx __ctrl) {
            this.ContentType = "text/javascript";
            this.Buffer=true;


			this.InitializeCulture();


			this.htmlc = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.htmlc.Visible = false;
            this.htmlc.ID = "htmlc";

            
			this.headc = new global::System.Web.UI.HtmlControls.HtmlHead("head");
			this.headc.ID = "headc";
			this.htmlc.Controls.Add(this.headc);
			__ctrl.Controls.Add(this.htmlc); 
            
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\t\r\n\r\n   \tSydeLio.RawLangJson=");
            
 // Inserted as a script object literal, not as a quoted string.
 __w.Write(GetLangJson()); 
            
            __w.Write(";\r\n\r\n   \t");
            
 Response.Write(GetFileCode("script/newlib2.js"));
				Response.Write(GetFileCode("script/newcss2.js"));
				Response.Write(GetFileCode("script/newui2.js"));
				// The template file name is built from uitemplate, e.g. template=3 gives
				// script/newuit_3.js; the other three files are the same for every request.
				Response.Write(GetFileCode("script/newuit_" + uitemplate + ".js"));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
			this.__BuildControlTree(this);
        }
        
        public override int GetTypeHashCode() {
            return -670891131;
        }
        
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}

#pragma warning restore 1591
