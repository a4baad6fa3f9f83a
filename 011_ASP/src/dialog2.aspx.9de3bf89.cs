/*
 * Answers with a JavaScript body that sets variables for a chat dialog script and fills the
 * SydeLio.Source fields from the request. OnInit gets the portal and builds a place name from
 * ChatWebUtility.InitUniqueId. When a support session channel is already running under that name,
 * OnInit reads the customer's email and display name and decides whether to show a waiting prompt.
 * The render delegate installed in __BuildControlTree then writes those fields into script text,
 * ending with a block taken from the page's string resource. Request values come through helpers
 * that try the plain query key, then a "CC"-prefixed query key or cookie, then a portal property.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using SydeLio;
    
    
    /// <summary>
    /// Implementing IRequiresSessionState gives this handler read-write session state. The page
    /// body is never produced by controls; only the render delegate writes output.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_dialog2_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Head element created by __BuildControlheadc and nested inside htmlc, so it is hidden
        /// along with htmlc.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead headc;
        
        /// <summary>
        /// Root html element that __BuildControlhtmlc sets to Visible = false, so none of its
        /// markup reaches the JavaScript response.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlc;
        
        /// <summary>
        /// Static flag checked in the constructor: the first instance fills __stringResource and
        /// __fileDependencies, and later instances reuse them.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        /// <summary>
        /// Starts true and is written into the script as the literal true or false; OnInit can only
        /// clear it, and only when a session channel was found.
        /// </summary>
        private bool promptwait = true;
        
        /// <summary>
        /// Filled in OnInit and used only to build placename, e.g. an id "abc" gives
        /// "SupportSession:abc".
        /// </summary>
        private String uniqueid = null;
        
        private String placename = null;
        
        /// <summary>
        /// Null unless OnInit finds a session channel; then it holds the customer's display name
        /// and serves as the second fallback for SydeLio.SourceName.
        /// </summary>
        private String visitorname;
        
        /// <summary>
        /// Null unless OnInit finds a session channel; written to the script as var currentemail.
        /// </summary>
        private String currentemail;
        
        private global::SydeLioPortal _portal;
        
        /// <summary>
        /// Stays null when the place is not started, when GetPlace returns an object of another
        /// type (the "as" cast yields null) or when the lookup throws.
        /// </summary>
        private SydeLio.SupportSessionChannel _ssc;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_dialog2_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/dialog2.aspx";
            if ((global::ASP.livechat2_dialog2_aspx.__initialized == false)) {
                global::ASP.livechat2_dialog2_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/livechat2/dialog2.aspx";
                global::ASP.livechat2_dialog2_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.livechat2_dialog2_aspx.__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so this value gives the request a very long
            // time before ASP.NET stops it.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws if the configured profile
        /// is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Casts the running application instance to this site's global_asax type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.headc = @__ctrl;
            @__ctrl.ID = "headc";
            __PageInspector_SetTraceData(new object[] {
                        @__ctrl,
                        "/livechat2/dialog2.aspx",
                        2395,
                        37,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Type.GetType is called with throwOnError false, so when the tracing assembly cannot be
        /// loaded it returns null. The three helper fields then stay null and every tracing call
        /// below does nothing.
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
        /// Passes the control, the page path, two numbers and a flag to the helper by reflection,
        /// with a null target because the helper is static.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((global::ASP.livechat2_dialog2_aspx.__PageInspector_SetTraceDataMethod != null)) {
                global::ASP.livechat2_dialog2_aspx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Marks the start of one written segment for tracing; each call is paired with
        /// __PageInspector_EndRenderTracing after the write.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.livechat2_dialog2_aspx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.livechat2_dialog2_aspx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.livechat2_dialog2_aspx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.livechat2_dialog2_aspx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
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
                        "/livechat2/dialog2.aspx",
                        2351,
                        88,
                        false});
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.livechat2_dialog2_aspx @__ctrl) {
            @__ctrl.ContentType = "text/javascript";
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1 = this.__BuildControlhtmlc();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Returns the query value when it is non-empty, otherwise the portal property of the same
        /// name; an empty query value such as "?Culture=" falls through to the portal.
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
        /// Lookup order for name "Email": query "Email", then query "CCEmail", then cookie
        /// "CCEmail", URL-decoded. The cookie is only searched under the prefixed name, and a
        /// missing cookie gives null.
        /// </summary>
        public string GerQueryStringOrCookie(string name) {
            string v;
            v = Request.QueryString[name];
            if ((string.IsNullOrEmpty(v) == false)) {
                return v;
            }
            // The name is reassigned here, so both the second query lookup and the cookie lookup
            // below use the prefixed form.
            name = ("CC" + name);
            v = Request.QueryString[name];
            if ((string.IsNullOrEmpty(v) == false)) {
                return v;
            }
            System.Web.HttpCookie v2;
            v2 = Request.Cookies[name];
            if ((v2 == null)) {
                return null;
            }
            string urlencode;
            urlencode = v2.Value;
            return System.Web.HttpUtility.UrlDecode(urlencode);
        }
        
        /// <summary>
        /// Adds a portal fallback to GerQueryStringOrCookie; the portal is asked only when all
        /// three request sources give null or empty.
        /// </summary>
        public string GetPortalProperty(string name) {
            string query;
            query = GerQueryStringOrCookie(name);
            if ((string.IsNullOrEmpty(query) == false)) {
                return query;
            }
            return _portal.GetProperty(name);
        }
        
        /// <summary>
        /// Reads a cookie under its exact name, with no "CC" prefix, and URL-decodes its value;
        /// null when the cookie is absent.
        /// </summary>
        public string GetCookie(string name) {
            System.Web.HttpCookie v;
            v = Request.Cookies[name];
            if ((v == null)) {
                return null;
            }
            string urlencode;
            urlencode = v.Value;
            return System.Web.HttpUtility.UrlDecode(urlencode);
        }
        
        /// <summary>
        /// base.OnInit runs first; _portal must be set before the place lookup, and the promptwait
        /// checks need _ssc, so these steps keep this order.
        /// </summary>
        protected override void OnInit(EventArgs args) {
            base.OnInit(args);
            _portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            uniqueid = SydeLio.ChatWebUtility.InitUniqueId();
            placename = ("SupportSession:" + uniqueid);
            try {
                // Place lookup failures are caught and ignored, so the page still renders with
                // null customer fields and promptwait left true.
                if (_portal.IsPlaceStarted(placename)) {
                    _ssc = (_portal.GetPlace(placename) as SydeLio.SupportSessionChannel);
                }
            }
            catch (System.Exception) {
            }
            if ((_ssc != null)) {
                currentemail = _ssc.CustomerItem.Email;
                visitorname = _ssc.CustomerItem.DisplayName;
                // Any user in the place whose identity is not anonymous clears promptwait. With
                // only anonymous users, promptwait stays true unless one of the checks below
                // clears it.
                foreach (SydeLio.ChatPlaceUser user in _ssc.GetAllUsers()) {
                    if ((user.Identity.IsAnonymous == false)) {
                        promptwait = false;
                    }
                }
                // In invite mode the prompt is hidden unless the WaitingShowForInvite setting is
                // exactly "1". This check, like the one below, only runs when a session channel
                // exists.
                if (((GerQueryStringOrCookie("Mode") == "Invite") 
                            && (GetPortalProperty("WaitingShowForInvite") != "1"))) {
                    promptwait = false;
                }
                if (_ssc.ServerInviting) {
                    promptwait = false;
                }
            }
        }
        
        /// <summary>
        /// Writes the script in a fixed order: the plain variables first, then each SydeLio.Source
        /// assignment, then the stored resource block. Each write sits between a begin and end
        /// tracing call.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2333,
                        14,
                        false});
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2459,
                        112,
                        true});
            // HCCID and cohome are set from the current SydeLio values, and cohome is read before
            // SydeLio.SourceUrl is reassigned further down.
            __w.Write("\r\n\r\nvar HCCID=SydeLio.HCCID;\r\n\r\nvar cohome=SydeLio.SourceUrl;\r\n\r\nvar customerLicense=\'OnPremise\';\r\nvar currentemail=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2571,
                        54,
                        false});
            // The encoded value follows "var currentemail=" with no quotes around it, so the
            // encoder's output must form the whole value expression.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.currentemail));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2625,
                        18,
                        true});
            __w.Write(";\r\nvar placename=\'");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2643,
                        15,
                        false});
            // Written between single quotes without encoding; its text is the fixed prefix plus
            // the id from InitUniqueId.
            __w.Write(this.placename);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2658,
                        19,
                        true});
            __w.Write("\';\r\nvar promptwait=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2677,
                        31,
                        false});
            // Written as a bare JavaScript boolean literal, not as a string.
            __w.Write(((this.promptwait == true) 
                        ? "true" : "false"));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2708,
                        22,
                        true});
            __w.Write(";\r\n\t\r\nvar action_mode=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2730,
                        71,
                        false});
            // Mode is read again here through the same query and cookie lookup that OnInit used
            // for the invite check.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Mode")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2801,
                        24,
                        true});
            __w.Write(";\r\n\r\n\r\nSydeLio.SourceName=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2825,
                        71,
                        false});
            // Each Source value uses JavaScript "||" fallbacks: the request value first, then the
            // session value where there is one, then the existing SydeLio value. An empty string
            // counts as false, so it falls through to the next value.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Name")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2896,
                        2,
                        true});
            __w.Write("||");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2898,
                        52,
                        false});
            // Only SourceName has this middle fallback from the session; the other Source fields
            // go straight from the request value to the existing SydeLio value.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(this.visitorname));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2950,
                        39,
                        true});
            __w.Write("||SydeLio.SourceName;\r\nSydeLio.SourceEmail=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        2989,
                        72,
                        false});
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Email")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3061,
                        42,
                        true});
            __w.Write("||SydeLio.SourceEmail;\r\nSydeLio.SourceSubject=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3103,
                        74,
                        false});
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Subject")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3177,
                        45,
                        true});
            __w.Write("||SydeLio.SourceSubject;\r\nSydeLio.SourceQuestion=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3222,
                        75,
                        false});
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Question")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3297,
                        48,
                        true});
            __w.Write("||SydeLio.SourceQuestion;\r\nSydeLio.SourceDepartment=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3345,
                        77,
                        false});
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Department")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3422,
                        43,
                        true});
            __w.Write("||SydeLio.SourceDepartment;\r\nSydeLio.SourceUrl=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3465,
                        70,
                        false});
            // The request's Url value only replaces SydeLio.SourceUrl; cohome has already been
            // written from the old value above.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Url")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3535,
                        41,
                        true});
            __w.Write("||SydeLio.SourceUrl;\r\nSydeLio.SourceReferrer=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3576,
                        75,
                        false});
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("Referrer")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3651,
                        48,
                        true});
            __w.Write("||SydeLio.SourceReferrer;\r\nSydeLio.SourceCustomData=");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3699,
                        77,
                        false});
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(GerQueryStringOrCookie("CustomData")));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        3776,
                        1103,
                        true});
            // Writes a stored block straight from the string resource that FrameworkInitialize
            // attached, without building a string.
            this.WriteUTF8ResourceString(__w, 4654, 1103, true);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/livechat2/dialog2.aspx",
                        4879,
                        14,
                        false});
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.livechat2_dialog2_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.livechat2_dialog2_aspx.__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -465791535;
        }

        /// <summary>
        /// Static initializers call __PageInspector_LoadHelper once per type; a null result turns
        /// the matching tracing wrapper into a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
