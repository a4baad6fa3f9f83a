/*
 * Sends the browser on to /mlclicense.aspx, after asking an mlcws instance to fill in a license
 * string and an expiry for the current agent's login. The query string carries the license, the
 * expiry ticks and the expiry date. FrameworkInitialize still builds a small control tree: an html
 * opening literal, a head holding a compatibility meta tag and a title, and an empty body. The
 * redirect ends the request with endResponse true, so that tree is not rendered. The first
 * constructor call fills static caches for the string resource and file dependencies. Each control
 * builder reports to a Page Inspector trace hook that is loaded by reflection and skipped when it
 * cannot be found.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///license
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class webconsole_dialogs_aspx_license_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Head1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                // Casts the running application object to the global_asax type, and throws if it
                // is of another type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Set by the first constructor, so later instances reuse the cached string resource and
        /// dependencies instead of reading them again.
        /// </summary>
        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;
        
        /// <summary>
        /// Filled through a ref argument by LoadLicense; its Ticks and its yyyy-MM-dd form both go
        /// into the redirect query.
        /// </summary>
        private global::System.DateTime _expires;
        
        private global::System.TimeSpan _timeleft;
        
        private double _dayleft;
        
        private bool isfree;
        
        protected override void OnLoad(global::System.EventArgs e) {
            base.OnLoad(e);
            // NoCache stops the browser and proxies from reusing this redirect, so every visit
            // asks for the license again.
            base.Response.Cache.SetCacheability(global::System.Web.HttpCacheability.NoCache);
            // Starts as null and is handed to LoadLicense by ref; if it stays null, string
            // concatenation inserts nothing, leaving license= empty.
            string license = null;
            global::mlcws lws = new global::mlcws();
            global::SydeLioAgent agent = global::SubsiteUtility.GetCurrentAgent();
            // If GetCurrentAgent returned null, reading LoginName here throws
            // NullReferenceException before any redirect.
            lws.LoadLicense(@"5800", agent.LoginName, agent.Password, ref license, ref this._expires);
            // Ticks count 100-nanosecond intervals since 0001-01-01, so the target page gets both
            // an exact value and a readable date; endResponse true stops the rest of the page from
            // running.
            base.Response.Redirect(((((("/mlclicense.aspx?license=" + license) 
                            + ("&expires=" + this._expires.Ticks)) 
                            + "&expiresat=") 
                            + this._expires.ToString("yyyy-MM-dd")) 
                            + ""), true);

        }
        
        private static global::System.Reflection.MethodInfo @__PageInspector_LoadHelper(string helperName) {
            // Passing false for throwOnError makes GetType return null when the tracing assembly
            // cannot be loaded, which turns tracing off.
            global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if (helperType != null) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        private void @__PageInspector_SetTraceData(object[] parameters) {
            // Null when the helper type was not found, so every trace call becomes a no-op.
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Build the control tree for this page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control2() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");

            object[] __parameterArray = new object[] { @__ctrl, null, 629, 49, true};
            __PageInspector_SetTraceData(__parameterArray);

            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            @__ctrl.Content = "IE=edge";
            object[] __parameterArray = new object[] { @__ctrl, null, 713, 55, false};
            __PageInspector_SetTraceData(__parameterArray);

            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control5() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("SydeLio License");
            object[] __parameterArray = new object[] { @__ctrl, null, 778, 13, true};
            __PageInspector_SetTraceData(__parameterArray);

            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();

            global::System.Web.UI.LiteralControl @__ctrl1 = 
            this.@__BuildControl__control5();

            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Makes the literal text the title's only child, so it renders inside the title tag.
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] __parameterArray = new object[] { @__ctrl, null, 771, 28, false};
            __PageInspector_SetTraceData(__parameterArray);

            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            // The field is assigned before the children are built, so Head1 refers to this exact
            // head control.
            this.Head1 = @__ctrl;

            @__ctrl.ID = "Head1";
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl1 = 
            this.@__BuildControl__control3();

            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl2 = 
            this.@__BuildControl__control4();


            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The order of adding sets the render order: the meta tag comes before the title.
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(@__ctrl2);
            object[] __parameterArray = new object[] { @__ctrl, null, 678, 132, false};
            __PageInspector_SetTraceData(__parameterArray);

            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control6() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n<body style=\"\">\r\n\r\n</body>\r\n\r\n</html>\r\n");
            object[] __parameterArray = new object[] { @__ctrl, null, 810, 41, true};
            __PageInspector_SetTraceData(__parameterArray);

            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(@ASP.webconsole_dialogs_aspx_license_aspx @__ctrl) {
            // Culture is set before any control is created, so text built later uses it.
            this.InitializeCulture();

            global::System.Web.UI.LiteralControl @__ctrl1 = 
            this.@__BuildControl__control2();

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl2 = 
            this.@__BuildControlHead1();

            global::System.Web.UI.LiteralControl @__ctrl3 = 
            this.@__BuildControl__control6();


            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The three children go in page order: the html opening, then the head, then the body
            // with the closing tags.
            @__parser.AddParsedSubObject(@__ctrl1);

            @__parser.AddParsedSubObject(@__ctrl2);

            @__parser.AddParsedSubObject(@__ctrl3);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The string resource pointer must be set before the tree is built, and the file
            // dependencies are registered afterwards.
            this.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, the same for every instance of this page.
            return -1836317684;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// The static initializer runs once per type load; a null result leaves tracing off for all
        /// instances.
        /// </summary>
        static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public webconsole_dialogs_aspx_license_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/webconsole/dialogs/aspx/license.aspx";
            // Only the first instance reads the string resource and resolves the dependency on its
            // own .aspx path; later ones find the flag true.
            if ((global::ASP.webconsole_dialogs_aspx_license_aspx.@__initialized == false)) {
                global::ASP.webconsole_dialogs_aspx_license_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[] {
                        "~/webconsole/dialogs/aspx/license.aspx"};
                global::ASP.webconsole_dialogs_aspx_license_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.webconsole_dialogs_aspx_license_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 allows about 347 days (30000000 / 86400)
            // before the request is timed out.
            this.Server.ScriptTimeout = 30000000;
        }
    }
}

#pragma warning restore 1591
