/*
 * Serves a page whose response is JavaScript rather than HTML, built from the visitor's chat
 * support session and request values. OnInit resolves the portal and the unique id, and then the
 * SupportSessionChannel if that session's place has started. From the channel it takes the
 * customer's email and display name and decides promptwait. FrameworkInitialize builds a hidden
 * html/head tree and installs __Render__control1 as the render delegate, so the output is only the
 * script that method writes. Request values are read from the query string, then a "CC"-prefixed
 * query key or cookie, and finally portal properties. Page Inspector trace helpers are found by
 * reflection, and each trace call does nothing when they are absent.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// livechat2_dialog2_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_dialog2_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// headc control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead headc;
        
        /// <summary>
        /// htmlc control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlc;

        /// <summary>
        /// Static flag that guards the one-time load of the shared string resource and file
        /// dependencies. It is set by whichever page instance is constructed first in the process.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// String resource shared by all instances; FrameworkInitialize points each page at it, and
        /// the render method writes the closing part of the script from offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Dependency list for dialog2.aspx, read once and then added to each page in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Set in OnInit from ChatWebUtility.InitUniqueId and used only to form placename.
        /// </summary>
        private string uniqueid;
        
        /// <summary>
        /// "SupportSession:" + uniqueid: the key used to find the visitor's session, and also
        /// written into the script between single quotes.
        /// </summary>
        private string placename;
        
        /// <summary>
        /// Assigned only when a session channel is found; otherwise it stays null when handed to
        /// EncodeJScriptString during rendering.
        /// </summary>
        private string visitorname;
        
        /// <summary>
        /// Like visitorname, this is filled only from a found session's CustomerItem.
        /// </summary>
        private string currentemail;
        
        /// <summary>
        /// Assigned in OnInit; GetSetting and GetPortalProperty fall back to it, so they need
        /// OnInit to have run first.
        /// </summary>
        private global::SydeLioPortal _portal;
        
        /// <summary>
        /// Stays null when the place has not started, when the lookup throws, or when the place is
        /// not a SupportSessionChannel, because the as-cast yields null.
        /// </summary>
        private global::SydeLio.SupportSessionChannel _ssc;
        
        /// <summary>
        /// Checks only the plain query-string key, with no "CC" prefix and no cookie, before it
        /// falls back to the portal property. An empty value counts as missing: ?X= falls through
        /// to _portal.GetProperty("X").
        /// </summary>
        public string GetSetting(string name) {
            string qvalue = this.Request.QueryString[name];
            if (!string.IsNullOrEmpty(qvalue)) {
                return qvalue;
            }
            else {
                return this._portal.GetProperty(name);
            }
        }
        
        /// <summary>
        /// Lookup order for name "Email": query Email, then query CCEmail, then cookie CCEmail. The
        /// cookie is checked only under the prefixed name. Returns null when all three are missing.
        /// A cookie that is present but empty returns an empty string.
        /// </summary>
        public string GerQueryStringOrCookie(string name) {
            string qvalue = this.Request.QueryString[name];
            if (!string.IsNullOrEmpty(qvalue)) {
                return qvalue;
            }
            // The reassignment makes both later lookups use the prefixed key.
            name = ("CC" + name);
            qvalue = this.Request.QueryString[name];
            if (!string.IsNullOrEmpty(qvalue)) {
                return qvalue;
            }
            global::System.Web.HttpCookie cookie = this.Request.Cookies[name];
            if ((cookie == null)) {
                return null;
            }
            else {
                // Only cookie values are URL-decoded here; ASP.NET has already decoded the
                // query-string values.
                return global::System.Web.HttpUtility.UrlDecode(cookie.Value);
            }
        }
        
        /// <summary>
        /// Adds a portal fallback to GerQueryStringOrCookie; an empty result from the cookie also
        /// falls through to the portal.
        /// </summary>
        public string GetPortalProperty(string name) {
            string qvalue = this.GerQueryStringOrCookie(name);
            if (!string.IsNullOrEmpty(qvalue)) {
                return qvalue;
            }
            else {
                return this._portal.GetProperty(name);
            }
        }
        
        /// <summary>
        /// Reads the cookie under the exact name, with no "CC" prefix, unlike the cookie step in
        /// GerQueryStringOrCookie.
        /// </summary>
        public string GetCookie(string name) {
            global::System.Web.HttpCookie cookie = this.Request.Cookies[name];
            if ((cookie == null)) {
                return null;
            }
            else {
                return global::System.Web.HttpUtility.UrlDecode(cookie.Value);
            }
        }
        
        /// <summary>
        /// Order matters: the portal must exist before the place lookup, and placename depends on
        /// uniqueid. IsPlaceStarted is checked first so that GetPlace is called only for a started
        /// session.
        /// </summary>
        protected override void OnInit(global::System.EventArgs args) {
            base.OnInit(args);
            this._portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            this.uniqueid = global::SydeLio.ChatWebUtility.InitUniqueId();
            this.placename = ("SupportSession:" + this.uniqueid);
            // Any exception in the lookup is swallowed, leaving _ssc null, and the page then
            // renders with null email/name and promptwait true.
            try {
                if (this._portal.IsPlaceStarted(this.placename)) {
                    this._ssc = (this._portal.GetPlace(this.placename) as global::SydeLio.SupportSessionChannel);
                }
            }
            catch (global::System.Exception) {
            }
            // With no channel, none of the conditions below run, so promptwait keeps its default
            // of true.
            if ((this._ssc != null)) {
                this.currentemail = this._ssc.CustomerItem.Email;
                this.visitorname = this._ssc.CustomerItem.DisplayName;
                global::SydeLio.ChatPlaceUser[] users = this._ssc.GetAllUsers();
                global::SydeLio.ChatPlaceUser user;
                // Any user who is not anonymous clears promptwait, and the loop does not stop
                // early. For example, an anonymous visitor plus one signed-in agent gives false;
                // all-anonymous users leave it true.
                for (int i = 0; (i 
                            < users.Length); i = (i + 1)) {
                    user = users[i];
                    if (!user.Identity.IsAnonymous) {
                        this.promptwait = false;
                    }
                }
                // Clears promptwait in invite mode unless WaitingShowForInvite resolves to exactly
                // "1". That setting is itself looked up in the query string and cookie before the
                // portal. "Invite" is compared case-sensitively.
                if ((this.GerQueryStringOrCookie("Mode") == "Invite") 
                            && (this.GetPortalProperty("WaitingShowForInvite") != "1")) {
                    this.promptwait = false;
                }
                // These conditions only ever clear the flag; nothing in OnInit sets it back to
                // true.
                if (this._ssc.ServerInviting) {
                    this.promptwait = false;
                }
            }
        }
        
        /// <summary>
        /// The field initializer runs before the constructor, so every request starts OnInit with
        /// promptwait true.
        /// </summary>
        private bool promptwait = true;
        
        /// <summary>
        /// Autogenerated class constructor. Do not add any code here!
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public livechat2_dialog2_aspx() {
            this.AppRelativeVirtualPath = "~/livechat2/dialog2.aspx";
            // Runs the static resource and dependency load only for the first instance; later
            // instances reuse the cached objects.
            if ((@__initialized == false))
            {
                @__stringResource = this.ReadStringResource();
                @__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/livechat2/dialog2.aspx"});
                @__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the context's profile to DefaultProfile; the cast throws if the profile is
                // of another type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Exposes the application instance typed as global_asax via a direct cast.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Tree builder for control &lt;head&gt;.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlheadc() {
            global::System.Web.UI.HtmlControls.HtmlHead headc = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            // Stored in the field before tracing, so headc refers to the same control that is
            // added under htmlc.
            this.headc = headc;
            headc.ID = "headc";
            
            #line 37 "livechat2\dialog2.aspx"
            // Slot 1 is never filled; slots 0, 2, 3 and 4 carry the control, an offset, a line and
            // a flag.
            object[] __SetTraceData_parameters = new object[5];
            
            #line 37 "livechat2\dialog2.aspx"
            __SetTraceData_parameters[0] = headc;
            __SetTraceData_parameters[2] = 2395;
            __SetTraceData_parameters[3] = 37;
            __SetTraceData_parameters[4] = false;
            this.__PageInspector_SetTraceData(__SetTraceData_parameters);
            
            #line default
            return headc;
        }
        
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // With throwOnError false, a missing assembly yields a null type instead of an
            // exception. The helper method fields then stay null and tracing becomes a no-op.
            global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft" +
                    ".VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, Publ" +
                    "icKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                // GetMethod may also return null if no method has that name; the invokers below
                // handle null either way.
                return helperType.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            // Invokes a static helper (null target) only when it was found at type load.
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((__PageInspector_BeginRenderTracingMethod != null)) {
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((__PageInspector_EndRenderTracingMethod != null)) {
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Packs the writer, page path, offset, length and literal flag in the order
        /// BeginRenderTracing expects, and is paired with __EndTrace around each write.
        /// </summary>
        private void __BeginTrace(System.Web.UI.HtmlTextWriter __w, int offset, int length, bool isLiteral) {
            object[] parameters = new object[5];
            parameters[0] = __w;
            parameters[1] = "/livechat2/dialog2.aspx";
            parameters[2] = offset;
            parameters[3] = length;
            parameters[4] = isLiteral;
            this.__PageInspector_BeginRenderTracing(parameters);
        }
        
        private void __EndTrace(System.Web.UI.HtmlTextWriter __w) {
            object[] parameters = new object[1];
            parameters[0] = __w;
            this.__PageInspector_EndRenderTracing(parameters);
        }
        
        /// <summary>
        /// Tree builder for control &lt;html&gt;.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlhtmlc() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            #line 88 "livechat2\dialog2.aspx"
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("html");

            #line default
            #line hidden
            
            #line 88 "livechat2\dialog2.aspx"
            this.htmlc = ((global::System.Web.UI.HtmlControls.HtmlGenericControl)(@__ctrl));

            #line default
            #line hidden
            
            #line 88 "livechat2\dialog2.aspx"
            // Hidden, so the html element and its head child add nothing to the JavaScript
            // response.
            @__ctrl.Visible = false;

            #line default
            #line hidden
            
            #line 88 "livechat2\dialog2.aspx"
            @__ctrl.ID = "htmlc";

            #line default
            #line hidden

            #line 37 "livechat2\dialog2.aspx"
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl2 = this.__BuildControlheadc();

            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line 88 "livechat2\dialog2.aspx"
            // Makes the head a child of the hidden html element, which in turn becomes a child of
            // the page.
            @__parser.AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
            
            #line 88 "livechat2\dialog2.aspx"
            object[] __SetTraceData_parameters = new object[5];

            #line default
            #line hidden
            
            #line 88 "livechat2\dialog2.aspx"
            __SetTraceData_parameters[0] = @__ctrl;
            __SetTraceData_parameters[2] = 2351;
            __SetTraceData_parameters[3] = 88;
            __SetTraceData_parameters[4] = false;

            #line 88 "livechat2\dialog2.aspx"
            this.__PageInspector_SetTraceData(__SetTraceData_parameters);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the page's control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(livechat2_dialog2_aspx __ctrl) {
            
            #line 33 "livechat2\dialog2.aspx"
            // Declares the response as JavaScript, matching the script text written by
            // __Render__control1.
            __ctrl.ContentType = "text/javascript";

            #line default
            #line hidden
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;

            #line 88 "livechat2\dialog2.aspx"
            @__ctrl2 = this.__BuildControlhtmlc();

            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            #line 88 "livechat2\dialog2.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
            // Replaces the default rendering of children with __Render__control1, so the hidden
            // html tree never reaches the output.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 14 "livechat2\dialog2.aspx"
            // Begin and end tracing for this first span write nothing between them.
            object[] __BeginRenderTracing_parameters = new object[5];

            #line 14 "livechat2\dialog2.aspx"
            __BeginRenderTracing_parameters[0] = (object)(__w);
            __BeginRenderTracing_parameters[1] = "/livechat2/dialog2.aspx";
            __BeginRenderTracing_parameters[2] = 2333;
            __BeginRenderTracing_parameters[3] = 14;
            __BeginRenderTracing_parameters[4] = false;
            this.__PageInspector_BeginRenderTracing(__BeginRenderTracing_parameters);
            
            #line default
            #line hidden

            #line 14 "livechat2\dialog2.aspx"
            object[] __EndRenderTracing_parameters = new object[1];

            #line 14 "livechat2\dialog2.aspx"
            __EndRenderTracing_parameters[0] = (object)(__w);
            this.__PageInspector_EndRenderTracing(__EndRenderTracing_parameters);

            #line default
            #line hidden

            this.__BeginTrace(__w, 2459, 112, true);
            // The encoded email is written directly between "=" and ";", so EncodeJScriptString's
            // output forms the whole expression.
            __w.Write("\r\n\r\nvar HCCID=SydeLio.HCCID;\r\n\r\nvar cohome=SydeLio.SourceUrl;\r\n\r\nvar customerLicense='OnPremise';\r\nvar currentemail=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2571, 54, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.currentemail));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2625, 18, true);
            __w.Write(";\r\nvar placename='");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2643, 15, false);
            // Written raw inside the single quotes opened by the previous literal; no encoding is
            // applied here.
            __w.Write(this.placename);
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2658, 19, true);
            __w.Write("';\r\nvar promptwait=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2677, 31, false);
            // Emitted as a bare JavaScript boolean literal.
            __w.Write(this.promptwait ? "true" : "false");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2708, 22, true);
            __w.Write(";\r\n\t\r\nvar action_mode=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2730, 71, false);
            // action_mode repeats the same Mode lookup used for the invite check in OnInit.
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Mode")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2801, 24, true);
            __w.Write(";\r\n\r\n\r\nSydeLio.SourceName=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2825, 71, false);
            // Each Source field is emitted as "request value || session value || current value".
            // For the name this means a non-empty request value wins, then the session's display
            // name, then whatever SydeLio.SourceName already held. The other fields have no session
            // value and skip that middle step.
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Name")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2896, 2, true);
            __w.Write("||");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2898, 52, false);
            // Null or empty when there was no session, so in the script the || chain falls through
            // to the current SourceName.
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.visitorname));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2950, 39, true);
            __w.Write("||SydeLio.SourceName;\r\nSydeLio.SourceEmail=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 2989, 72, false);
            // Email uses only the request value and then SydeLio.SourceEmail; currentemail from
            // the session is written separately above.
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Email")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3061, 42, true);
            __w.Write("||SydeLio.SourceEmail;\r\nSydeLio.SourceSubject=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3103, 74, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Subject")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3177, 45, true);
            __w.Write("||SydeLio.SourceSubject;\r\nSydeLio.SourceQuestion=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3222, 75, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Question")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3297, 48, true);
            __w.Write("||SydeLio.SourceQuestion;\r\nSydeLio.SourceDepartment=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3345, 77, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Department")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3422, 43, true);
            __w.Write("||SydeLio.SourceDepartment;\r\nSydeLio.SourceUrl=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3465, 70, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Url")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3535, 41, true);
            __w.Write("||SydeLio.SourceUrl;\r\nSydeLio.SourceReferrer=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3576, 75, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("Referrer")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3651, 48, true);
            __w.Write("||SydeLio.SourceReferrer;\r\nSydeLio.SourceCustomData=");
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3699, 77, false);
            __w.Write(global::SydeLio.ChatWebUtility.EncodeJScriptString(this.GerQueryStringOrCookie("CustomData")));
            this.__EndTrace(__w);
            this.__BeginTrace(__w, 3776, 1103, true);
            // Writes the rest of the script from the shared UTF-8 string resource, 1103 bytes
            // starting at offset 0, which SetStringResourcePointer registered in
            // FrameworkInitialize.
            this.WriteUTF8ResourceString(__w, 0, 1103, true);
            this.__EndTrace(__w);
            // The final span is traced but writes nothing.
            this.__BeginTrace(__w, 4879, 14, false);
            this.__EndTrace(__w);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The resource pointer is set before the control tree is built, because the render
            // delegate installed during the build reads that resource later.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
            // Registers dialog2.aspx as a dependency of this page instance.
            this.AddWrappedFileDependencies(@__fileDependencies);
		}

		#pragma warning disable 1591

        /// <summary>
        /// Returns type's hashcode
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -465791535;
        }
        
        /// <summary>
        /// Calls the page's ProcessRequest method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes the request straight to the base Page pipeline, which runs OnInit and then
            // the installed render delegate.
            base.ProcessRequest(context);
        }

		#pragma warning restore 1591
        
        /// <summary>
        /// The static initializers resolve each helper once per type, and each stays null when the
        /// tracing assembly cannot be loaded.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        
        private static global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        
        private static global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    }
}
#pragma warning restore 1591
