/*
 * Serves one JavaScript bundle: a language-string object assigned to SydeLio.RawLangJson, followed
 * by the text of three fixed script files and one template file chosen by the "template" query
 * value. OnInit answers the "reqcount" probe, counts the other requests and gets the portal,
 * writing a throwing script if that fails. It then picks the template and marks the response
 * publicly cacheable for a year. GetLangJson builds each culture's object with GetLangJsonCore and
 * keeps the results per customer in the ASP.NET cache, and the render delegate writes that object
 * ahead of the file contents.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using SydeLio;
    
    
    /// <summary>
    /// Implementing IRequiresSessionState gives this handler read-write session state; the response
    /// body comes from the render delegate only.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_resources2_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Head element nested in the hidden htmlc control, so it is never written.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead headc;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        /// <summary>
        /// Number placed in the template file name "script/newuit_N.js"; it stays 1 unless a valid
        /// "template" query value changes it.
        /// </summary>
        private int uitemplate = 1;
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        private string _hccid;
        
        /// <summary>
        /// Set in OnInit; GetSetting, GetLangJson and GetLangJsonCore all read strings and the
        /// customer id through it.
        /// </summary>
        private global::SydeLioPortal _portal;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_resources2_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/resources2.aspx";
            if ((global::ASP.livechat2_resources2_aspx.__initialized == false)) {
                global::ASP.livechat2_resources2_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/resources2.aspx";
                global::ASP.livechat2_resources2_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_resources2_aspx.__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Order matters: the counter probe ends the response before counting, and the portal must
        /// exist before any render code calls GetLangJson.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // A request with reqcount=1 gets only the current counter value. Response.End stops
            // the request there, so the probe itself is not counted.
            if ((Request.QueryString["reqcount"] == "1")) {
                Response.Write(global::ASP.livechat2_resources2_aspx.reqcount.ToString());
                Response.End();
            }
            // Interlocked keeps the increment correct when requests run at the same time.
            System.Threading.Interlocked.Increment(ref reqcount);
            _hccid = Request.QueryString["HCCID"];
            // If the portal cannot be created, the client gets an uncached script that throws an
            // Error, and Response.End stops the request before the cache headers below are set.
            try {
                _portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            }
            catch (System.Exception ) {
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Write("throw(new Error(\'\'));");
                Response.End();
                return;
            }
            // parse template
            string templatestr = Request.QueryString["template"];
            // TryParse sets uitemplate to 0 on failure, so the next line restores 1. Values 6, 7,
            // 9 and 11 are also mapped to 1, and any other integer passes through, e.g. "3"
            // selects script/newuit_3.js.
            if ((string.IsNullOrEmpty(templatestr) == false)) {
                if ((int.TryParse(templatestr, out uitemplate) == false)) {
                    uitemplate = 1;
                }
                if (((((uitemplate == 6) 
                            || (uitemplate == 7)) 
                            || (uitemplate == 9)) 
                            || (uitemplate == 11))) {
                    uitemplate = 1;
                }
            }
            // These headers are set only on the success path. The browser may reuse the response
            // for up to 365 days, and Last-Modified is midnight of the server's current date.
            Response.Cache.SetCacheability(HttpCacheability.Public);
            Response.Cache.SetExpires(DateTime.Now.AddYears(1));
            Response.Cache.SetLastModified(DateTime.Now.Date);
            Response.Cache.SetMaxAge(TimeSpan.FromDays(365));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            __PageInspector_SetTraceData(new object[] {
                        @__ctrl,
                        "/livechat2/resources2.aspx",
                        3627,
                        39,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Returns the non-empty query value, otherwise the portal property of the same name.
        /// </summary>
        public string GetSetting(string name) {
            string v;
            v = Request.QueryString[name];
            if ((string.IsNullOrEmpty(v) == false)) {
                return v;
            }
            return _portal.GetProperty(name);
        }
        
        /// <summary>
        /// Culture comes from the query, then the portal "Culture" property, then
        /// ChatApi.CurrentCulture. zh-cn and zh-tw, in any letter case, are renamed, so "zh-CN"
        /// becomes "zh-chs". The result is cached in one JsonItem per customer.
        /// </summary>
        public string GetLangJson() {
            string key;
            // Key example: customer id 42 gives "mlc-42-lang-json", so each customer shares one
            // map of cultures.
            key = (("mlc-" 
                        + (_portal.CustomerId + "-lang-json")));
            string culture;
            culture = GetSetting("Culture");
            if ((string.IsNullOrEmpty(culture) == true)) {
                culture = ChatApi.CurrentCulture;
            }
            if ((string.Compare(culture, "zh-cn", true) == 0)) {
                culture = "zh-chs";
            }
            if ((string.Compare(culture, "zh-tw", true) == 0)) {
                culture = "zh-cht";
            }
            // A culture given in the query string is only kept in the map when it is a known
            // culture name, so the number of entries stays bounded.
            if (((string.IsNullOrEmpty(Request.QueryString["Culture"]) == false) 
                        && (IsKnownCulture(culture) == false))) {
                return GetLangJsonCore(culture);
            }
            string json;
            json = null;
            JsonItem item;
            item = (this.Context.Cache[key] as JsonItem);
            // On a miss a fresh item holding this culture is stored with a 70-second sliding
            // expiry, so it stays cached while requests keep reading it.
            if ((item == null)) {
                item = new JsonItem();
                json = GetLangJsonCore(culture);
                item.Map[culture] = json;
                this.Context.Cache.Insert(key, item, null, Cache.NoAbsoluteExpiration, TimeSpan.FromSeconds(70), CacheItemPriority.High, null);
                return json;
            }
            // The item is locked because concurrent requests can read and add cultures in the same
            // Dictionary, which is not safe for concurrent writes.
            lock (item) {
                if ((item.Map.TryGetValue(culture, out json) == true)) {
                    return json;
                }
                // register missed culture
                json = GetLangJsonCore(culture);
                item.Map[culture] = json;
                return json;
            }
        }
        
        /// <summary>
        /// Builds an object literal that starts with _culture, adds one entry per portal string,
        /// then escapes characters from U+0100 upward. For example, a culture "fr" with the label
        /// Hello gives {_culture:"fr",Hello:"..."} once encoded.
        /// </summary>
        private string GetLangJsonCore(string culture) {
            StringBuilder sb;
            sb = new StringBuilder();
            sb.Append("{_culture:").Append(ChatWebUtility.EncodeJScriptString(culture));
            NameValueCollection col;
            col = _portal.GetStrings(culture).GetValues();
            foreach (string label in col.Keys) {
                {
                    sb.Append(",");
                    // Labels are written without quotes, so each works as a key only when it is a
                    // valid JavaScript identifier.
                    sb.Append(label);
                    sb.Append(":");
                    sb.Append(ChatWebUtility.EncodeJScriptString(col[label]));
                }
            }
            sb.Append("}");
            string json;
            json = sb.ToString();
            Regex rg;
            // The class covers U+0100 to U+FFFF, so Latin-1 characters such as "é" stay as they
            // are. Each half of a surrogate pair is escaped on its own, and JavaScript joins the
            // halves again.
            rg = new Regex("[Ā-\uFFFF]");
            string json2;
            json2 = rg.Replace(json, delegate(System.Text.RegularExpressions.Match m) {
                int code;
                code = m.Value[0];
               return ("\\u" + code.ToString("X").PadLeft(4, '0'));
            });
            return json2;
        }
        
        /// <summary>
        /// Names of all cultures .NET knows, compared ordinally, so letter case must match exactly,
        /// e.g. "en-US" is found but "en-us" is not.
        /// </summary>
        private static readonly HashSet<string> __knownCultures = new HashSet<string>(System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures).Select(c => c.Name), StringComparer.Ordinal);
        
        /// <summary>
        /// Also accepts the two names that GetLangJson maps zh-cn and zh-tw to, since they are not
        /// in the .NET culture list.
        /// </summary>
        private static bool IsKnownCulture(string culture) {
            return ((culture == "zh-chs") 
                        || ((culture == "zh-cht") 
                        || __knownCultures.Contains(culture)));
        }
        
        /// <summary>
        /// Maps the path relative to this page and reads the whole file as UTF-8 with BOM detection
        /// and a 64 KiB buffer. Three blank-line pairs on each side keep the concatenated files
        /// apart.
        /// </summary>
        private string GetFileCode(string path) {
           path = Server.MapPath(path);
            using (System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.UTF8, true, 0x10000)) {
                String result = "\r\n\r\n\r\n" + sr.ReadToEnd() + "\r\n\r\n\r\n";
                return result;
            }
        }
        
        /// <summary>
        /// With throwOnError false, a missing tracing assembly yields null, and the tracing
        /// wrappers then do nothing.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // Retrieve the TraceHelpers type
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=14.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false);
            if ((helperType != null)) {
                // Return the requested helper method
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Invokes the static helper by reflection only when it was found.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((global::ASP.livechat2_resources2_aspx.__PageInspector_SetTraceDataMethod != null)) {
                global::ASP.livechat2_resources2_aspx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.livechat2_resources2_aspx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.livechat2_resources2_aspx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.livechat2_resources2_aspx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.livechat2_resources2_aspx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlhtmlc() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.htmlc = @__ctrl;
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl1 = this.__BuildControlheadc();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            __PageInspector_SetTraceData(new object[] {
                        @__ctrl,
                        "/livechat2/resources2.aspx",
                        3579,
                        94,
                        false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.livechat2_resources2_aspx @__ctrl) {
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.Buffer = true;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1 = this.__BuildControlhtmlc();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the RawLangJson assignment, then the three fixed script files, then the template
        /// file, in that order.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/resources2.aspx",
                        3556,
                        19,
                        false});
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/resources2.aspx",
                        3697,
                        29,
                        true});
            __w.Write("\r\n\t\r\n\r\n   \tSydeLio.RawLangJson=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/resources2.aspx",
                        3726,
                        18,
                        false});
            // The JSON is placed directly after "SydeLio.RawLangJson=", followed by ";", so
            // GetLangJson must return a complete expression.
            __w.Write(this.GetLangJson());
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/resources2.aspx",
                        3744,
                        9,
                        true});
            __w.Write(";\r\n\r\n   \t");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/resources2.aspx",
                        3753,
                        315,
                        false});
            // Each call reads the file from disk on every uncached request; a missing file makes
            // StreamReader throw and fails the response.
            this.Response.Write(this.GetFileCode("script/newlib2.js"));
            this.Response.Write(this.GetFileCode("script/newcss2.js"));
            this.Response.Write(this.GetFileCode("script/newui2.js"));
            // Builds the name from uitemplate, e.g. 1 gives "script/newuit_1.js".
            this.Response.Write(this.GetFileCode((("script/newuit_" 
                                    + (this.uitemplate + ".js")))));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.livechat2_resources2_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_resources2_aspx.__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -670891131;
        }

        /// <summary>
        /// Each helper field is resolved once when the type is initialized.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Cache entry for one customer: Map goes from culture name to finished script text. Once
        /// the item is cached, it is read and written only under lock(item).
        /// </summary>
        private class JsonItem {
            
            public Dictionary<string, string> Map;
            
            public JsonItem() {
                this.Map = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Process-wide counter of served requests; it is increment-only and is reported by the
        /// reqcount=1 probe.
        /// </summary>
        private static long reqcount = 0;
    }
}
