/*
 * Serves two script responses for the chat widget, both sent as text/javascript with their html
 * and head controls hidden, so only script text reaches the client. livechat2_chatbox2_aspx works
 * out a box template number from the query string or the portal settings. It then emits box.js
 * followed by an initializer that passes that number to SydeLio_BoxTemplate_Init.
 * livechat2_resources2_aspx counts requests, resolves the portal and a UI template number, and
 * sets year-long public caching. It then emits the portal's language strings as a
 * SydeLio.RawLangJson object literal, followed by four script files read from disk. Both pages
 * look up settings the same way: a non-empty query string value wins over the portal property of
 * that name.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Diagnostics;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.UI;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    
    
    /// <summary>
    /// Page that returns JavaScript. OnInit binds the portal, OnPreRender fixes tindex and loads
    /// box.js, and the render delegate writes both into the response in that order.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_chatbox2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        protected System.Web.UI.HtmlControls.HtmlHead headc;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        /// <summary>
        /// Set by the first constructed instance and shared by all requests. While it is false, the
        /// constructor stores the string resource and the file dependency list in the static fields
        /// below.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Portal from SydeLioSystem.Instance, assigned in OnInit. GetSetting reads it whenever the
        /// query string has no value for a name.
        /// </summary>
        private SydeLioPortal _portal;
        
        /// <summary>
        /// Box template number inlined into the initializer script. It is 1 when BoxTemplate is
        /// missing or not an integer.
        /// </summary>
        private int tindex;
        
        /// <summary>
        /// Full text of script/box.js, read in OnPreRender and written unchanged at render time.
        /// </summary>
        private string boxscriptcode;
        
        /// <summary>
        /// Resolved once per type. It is null when the trace helper type cannot be loaded, which
        /// turns the matching wrapper method into a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = @__PageInspector_LoadHelper("SetTraceData");
        
        private static System.Reflection.MethodInfo @__PageInspector_BeginRenderTracingMethod = @__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo @__PageInspector_EndRenderTracingMethod = @__PageInspector_LoadHelper("EndRenderTracing");
        
        /// <summary>
        /// The portal is fetched here, before OnPreRender reaches it through GetSetting.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            _portal = SydeLioSystem.Instance.GetOrCreatePortal();
        }
        
        /// <summary>
        /// A query string value overrides the portal property of the same name. An empty value such
        /// as BoxTemplate= counts as absent and falls through to the portal. The cast requires the
        /// portal to be a SydeLio.ChatPortal.
        /// </summary>
        public string GetSetting(string name) {
            string v = Request.QueryString[name];
            
            if (!string.IsNullOrEmpty(v)) return v;
            
            return ((SydeLio.ChatPortal)_portal).GetProperty(name);
        }
        
        protected override void OnPreRender(System.EventArgs args) {
            base.OnPreRender(args);
            
            // Example: BoxTemplate=4 gives tindex 4, while BoxTemplate=abc or an unset value gives
            // 1. Any other integer, including 0 or a negative one, is kept as parsed.
            if (!int.TryParse(GetSetting("BoxTemplate"), out tindex))
                tindex=1;
            
            var boxscriptname="box.js";
            // The file is read from disk on every request, relative to this page's folder, with
            // nothing cached between requests.
            boxscriptcode=System.IO.File.ReadAllText(Server.MapPath("script/"+boxscriptname));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public livechat2_chatbox2_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/livechat2/ChatBox2.aspx";
            // Static setup runs only while __initialized is false. Later instances reuse the
            // stored string resource and dependencies.
            if ((global::ASP.livechat2_chatbox2_aspx.@__initialized == false)) {
                global::ASP.livechat2_chatbox2_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/ChatBox2.aspx";
                global::ASP.livechat2_chatbox2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_chatbox2_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so this sets a very long request time limit.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed accessor for the current request's profile object.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed accessor for the application object handling this request.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Looks up the trace helper type by assembly-qualified name with throwOnError false. A
        /// missing assembly therefore yields null rather than an exception.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            Type helperType = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if (helperType != null) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Each wrapper invokes the static helper with the given argument array, but only when the
        /// helper was found.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((@__PageInspector_SetTraceDataMethod != null)) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((@__PageInspector_BeginRenderTracingMethod != null)) {
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((@__PageInspector_EndRenderTracingMethod != null)) {
                @__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // Head control nested inside htmlc. The trace array carries the control in slot 0,
            // leaves slot 1 null and fills the rest with fixed values.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 857;
            parameters[3] = 39;
            parameters[4] = false;
            this.__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlhtmlc() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.htmlc = @__ctrl;
            // Hidden, so neither this html element nor its head child is rendered. The response
            // then carries only what the render delegate writes.
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControlheadc();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 809;
            parameters[3] = 94;
            parameters[4] = false;
            this.__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(global::ASP.livechat2_chatbox2_aspx @__ctrl) {
            // The content type is set before the tree is built so the browser treats the response
            // as script.
            @__ctrl.ContentType = "text/javascript";
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = this.@__BuildControlhtmlc();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Rendering goes through __Render__control1, which writes the script text; the hidden
            // child control contributes nothing.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes box.js, then a SydeLio.BoxTemplateInit function with tindex inlined, then a call
        /// to that function. Begin/End trace pairs with nothing between them mark regions that emit
        /// no output.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/ChatBox2.aspx",
                        786,
                        19,
                        false}));
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/ChatBox2.aspx",
                        928,
                        18,
                        false}));
            // box.js is written first so that SydeLio and SydeLio_BoxTemplate_Init exist before the
            // generated initializer below calls them.
            @__w.Write(boxscriptcode);
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/ChatBox2.aspx",
                        946,
                        225,
                        true}));
            // The initializer marks the div, so running it again, for example when the script
            // loads twice, returns without rebuilding the box. It also returns when no
            // SydeLio.BoxTemplateDiv is set yet.
            @__w.Write("\r\n\r\n   \tSydeLio.BoxTemplateInit=function()\r\n   \t{\r\n   \t\tvar div=SydeLio.BoxTemplateDiv;\r\n   \t\tif(!div||div.BoxTemplateInit)\r\n   \t\t\treturn;\r\n\r\n   \t\tdiv.BoxTemplateInit=true;\r\n   \t\t\r\n   \t\t//div.style.display=\'\';\r\n\r\n   \t\tvar tindex=");
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/ChatBox2.aspx",
                        1171,
                        12,
                        false}));
            // tindex is an int, so only digits and an optional minus sign reach the script. With
            // tindex 2 the output reads var tindex=2;
            @__w.Write(tindex);
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/ChatBox2.aspx",
                        1183,
                        98,
                        true}));
            // Closes the function and calls it at once, so the box is built as soon as the script
            // runs if SydeLio.BoxTemplateDiv is already set.
            @__w.Write(";\r\n   \t\t\r\n   \t\tSydeLio_BoxTemplate_Init(tindex,div);\r\n   \t}\r\n\t\r\n   \tSydeLio.BoxTemplateInit();\r\n\r\n   \t");
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/ChatBox2.aspx",
                        1281,
                        20,
                        false}));
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            // The string resource pointer is set before the control tree is built, and the page
            // file is registered as a dependency only after the tree exists.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.livechat2_chatbox2_aspx.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_chatbox2_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            return -670891131;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
    
    /// <summary>
    /// Page that returns the widget's language and UI scripts with year-long public caching. OnInit
    /// handles the counter query, portal lookup, template choice and cache headers. The render
    /// delegate writes the language object and the script files.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_resources2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        protected System.Web.UI.HtmlControls.HtmlHead headc;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private string _hccid;
        
        private SydeLioPortal _portal;
        
        /// <summary>
        /// Static counter shared by every instance in the application domain and incremented
        /// atomically in OnInit.
        /// </summary>
        private static long reqcount = 0;
        
        private static System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = @__PageInspector_LoadHelper("SetTraceData");
        
        private static System.Reflection.MethodInfo @__PageInspector_BeginRenderTracingMethod = @__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo @__PageInspector_EndRenderTracingMethod = @__PageInspector_LoadHelper("EndRenderTracing");
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            
            // A reqcount=1 request gets only the current count as text. Response.End stops it
            // before it is counted itself or touches the portal.
            if (Request.QueryString["reqcount"]=="1")
            {
                Response.Write(reqcount);
                Response.End();
            }
            
            // Interlocked keeps concurrent increments from overwriting each other.
            System.Threading.Interlocked.Increment(ref reqcount);
            
            _hccid=Request.QueryString["HCCID"];
            
            // If portal creation throws, the response becomes an uncached script that throws an
            // Error when evaluated. The client sees a script failure instead of a server error
            // page, and the no-cache header keeps that failure from being stored for a year.
            try
            {
                _portal = SydeLioSystem.Instance.GetOrCreatePortal();
            }
            catch
            {
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Write("throw(new Error(''));");
                Response.End();
                return;
            }
            
            // The template parameter changes uitemplate only when it is present and non-empty;
            // otherwise the field's initial value of 1 stands.
            var uit=Request.QueryString["template"];
            if (!String.IsNullOrEmpty(uit))
            {
                // Example: template=3 keeps 3 and later selects newuit_3.js, template=x becomes 1,
                // and template=7 parses but the switch below maps it to 1.
                if (!int.TryParse(uit, out uitemplate))
                    uitemplate=1;
                
                switch (uitemplate)
                {
                    // Templates 6, 7, 9 and 11 are served template 1's script.
                    case 6:case 7:case 9:case 11:
                        uitemplate=1;
                        break;
                }
            }
            
            // Successful responses are public, expire after a year, and report midnight of the
            // current day as Last-Modified. Neither the counter path nor the failure path reaches
            // these headers.
            Response.Cache.SetCacheability(HttpCacheability.Public);
            Response.Cache.SetExpires(DateTime.Now.AddYears(1));
            Response.Cache.SetLastModified(DateTime.Now.Date);
            Response.Cache.SetMaxAge(TimeSpan.FromDays(365));
            
        }
        
        public string GetSetting(string name) {
            string v = Request.QueryString[name];
            
            if (!string.IsNullOrEmpty(v)) return v;
            
            return ((SydeLio.ChatPortal)_portal).GetProperty(name);
        }
        
        /// <summary>
        /// Returns the language object for the chosen culture, cached per customer under the key
        /// mlc-&lt;CustomerId&gt;-lang-json. One cache entry holds a map for all cultures and
        /// slides out after 70 seconds without access. A culture missing from an existing entry is
        /// built and stored under a lock on that entry.
        /// </summary>
        public string GetLangJson() {
            
            string key="mlc-"+_portal.CustomerId+"-lang-json";
            var culture=GetSetting("Culture");
            // Falls back to SydeLio.ChatApi.CurrentCulture when neither the query string nor the
            // portal supplies a culture.
            if ((String.IsNullOrEmpty(culture)))
            {
                culture=SydeLio.ChatApi.CurrentCulture;
            }
            
            // zh-cn and zh-tw, in any letter case, are renamed to zh-chs and zh-cht. Other
            // cultures keep their given spelling, so en-US and en-us become separate map keys,
            // because the dictionary compares case-sensitively.
            if (string.Equals(culture,"zh-cn",StringComparison.OrdinalIgnoreCase))
                culture="zh-chs";
            
            if (string.Equals(culture,"zh-tw",StringComparison.OrdinalIgnoreCase))
                culture="zh-cht";
            
            string retjson=null;
            
            JsonItem tempcache=Context.Cache[key] as JsonItem;
            // On a miss, a new entry holding only this culture is inserted with high priority, no
            // absolute expiry and a 70-second sliding expiry.
            if (tempcache==null)
            {
                tempcache=new JsonItem();
                retjson=GetLangJsonCore(culture);
                tempcache.Map[culture]=retjson;
                
                Context.Cache.Insert(key,tempcache,null,Cache.NoAbsoluteExpiration,TimeSpan.FromSeconds(70),
                                     CacheItemPriority.High,null);
                return retjson;
            }
            
            // Dictionary does not support concurrent writes, so lookups and additions on the
            // shared entry happen under its lock.
            lock(tempcache)
            {
                if (tempcache.Map.TryGetValue(culture,out retjson))
                    return retjson;
                
                retjson=GetLangJsonCore(culture);
                tempcache.Map[culture]=retjson;
                return retjson;
            }
        }
        
        /// <summary>
        /// Builds a JavaScript object literal: _culture comes first, then each portal string with
        /// its key written unquoted and its value passed through EncodeJScriptString. Keys must be
        /// valid JavaScript identifiers for the script to parse. With no strings, the result holds
        /// only _culture.
        /// </summary>
        private string GetLangJsonCore(string culture)
        {
            StringBuilder sb=new StringBuilder();
            
            sb.Append("{_culture:").Append(SydeLio.ChatWebUtility.EncodeJScriptString(culture));
            
            var rs=_portal.GetStrings(culture).GetValues();
            foreach (string key in rs.Keys)
            {
                sb.Append(",");
                sb.Append(key);
                sb.Append(":");
                sb.Append(SydeLio.ChatWebUtility.EncodeJScriptString(rs[key]));
            }
            
            sb.Append("}");
            
            Regex re1=new Regex(@"[\u0100-\uffff]");
            
            return re1.Replace(sb.ToString(),
                               (Match m)=>
                               { int c=m.Value[0];
                                   return @"\u"+c.ToString("X").PadLeft(4,'0');
                               });
        }
        
        /// <summary>
        /// UI template number that picks the newuit_N.js file. It stays 1 unless OnInit accepts a
        /// different template query value.
        /// </summary>
        private int uitemplate=1;
        
        /// <summary>
        /// Reads a file relative to this page's folder as UTF-8, consuming a leading byte-order
        /// mark instead of copying it. Three line breaks are added on each side so concatenated
        /// scripts never share a line; a trailing // comment without a newline therefore cannot
        /// swallow the next file's first statement.
        /// </summary>
        private string GetFileCode(string path)
        {
            path=Server.MapPath(path);
            
            using(var reader=new System.IO.StreamReader(path,Encoding.UTF8,true,65536))
            {
                return "\r\n\r\n\r\n"+reader.ReadToEnd()+"\r\n\r\n\r\n";
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public livechat2_resources2_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/livechat2/resources2.aspx";
            if ((global::ASP.livechat2_resources2_aspx.@__initialized == false)) {
                global::ASP.livechat2_resources2_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/resources2.aspx";
                global::ASP.livechat2_resources2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_resources2_aspx.@__initialized = true;
            }
            // Same long ScriptTimeout, in seconds, as the chat box page.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 3627;
            parameters[3] = 39;
            parameters[4] = false;
            this.__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            Type helperType = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if (helperType != null) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((@__PageInspector_SetTraceDataMethod != null)) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((@__PageInspector_BeginRenderTracingMethod != null)) {
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((@__PageInspector_EndRenderTracingMethod != null)) {
                @__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlhtmlc() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");
            this.htmlc = @__ctrl;
            @__ctrl.Visible = false;
            @__ctrl.ID = "htmlc";
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControlheadc();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 3579;
            parameters[3] = 94;
            parameters[4] = false;
            this.__PageInspector_SetTraceData(parameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(global::ASP.livechat2_resources2_aspx @__ctrl) {
            @__ctrl.ContentType = "text/javascript";
            // Output is held in the response buffer rather than sent to the client as each piece
            // is written.
            @__ctrl.Buffer = true;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = this.@__BuildControlhtmlc();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes SydeLio.RawLangJson=&lt;object&gt;; and then the four script files. The language
        /// object comes from GetLangJson and may be served from the per-customer cache.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/resources2.aspx",
                        3556,
                        19,
                        false}));
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/resources2.aspx",
                        3697,
                        29,
                        true}));
            @__w.Write("\r\n\t\r\n\r\n   \tSydeLio.RawLangJson=");
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/resources2.aspx",
                        3726,
                        18,
                        false}));
            // GetLangJson relies on _portal from OnInit. When portal creation fails, the response
            // has already ended before rendering.
            @__w.Write(GetLangJson());
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/resources2.aspx",
                        3744,
                        9,
                        true}));
            @__w.Write(";\r\n\r\n   \t");
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
            this.__PageInspector_BeginRenderTracing((new object[] {
                        @__w,
                        "/livechat2/resources2.aspx",
                        3753,
                        315,
                        false}));
            // The library, style, layout and template scripts follow the language object in this
            // fixed order, so SydeLio.RawLangJson is already assigned when they run.
            Response.Write(GetFileCode("script/newlib2.js"));
            Response.Write(GetFileCode("script/newcss2.js"));
            Response.Write(GetFileCode("script/newui2.js"));
            // uitemplate picks the last file, so template=3 reads script/newuit_3.js. A number
            // with no matching file makes the read throw FileNotFoundException.
            Response.Write(GetFileCode("script/newuit_" + uitemplate + ".js"));
            this.__PageInspector_EndRenderTracing((new object[] {
                        @__w}));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The string resource pointer is set before the control tree is built, and the page
            // file is registered as a dependency after it.
            this.SetStringResourcePointer(global::ASP.livechat2_resources2_aspx.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_resources2_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            return -670891131;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Per-customer cache value that maps a culture name, after the zh-cn/zh-tw renaming, to
        /// its finished language script text. Once the instance is in the cache, callers lock it
        /// before reading or writing Map.
        /// </summary>
        private class JsonItem
        {
            public Dictionary<string,string> Map=new Dictionary<string,string>();
        }
    }
}
