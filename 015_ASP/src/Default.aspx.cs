/*
 * Sends any request that reaches OnLoad straight on to Home.aspx. The constructor builds the file
 * dependency list once per type, covering the page and Dashboard.master, and stores it in static
 * fields. FrameworkInitialize then builds a control tree of three whitespace-only content
 * templates and attaches the stored dependencies to each instance. Because the redirect happens
 * during Load, that content is not rendered on such a request.
 */
namespace ASP {
    
    
    /// <summary>
    /// dashboard_default_aspx 的源
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class dashboard_default_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so every instance of the page type shares it. It is false until the first
        /// constructor run fills __fileDependencies, and true afterwards so later instances skip
        /// that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built once from the page path and the master path.
        /// FrameworkInitialize attaches it to each instance, which ties the compiled page to both
        /// files.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// OnLoad 方法
        /// </summary>
        protected override void OnLoad(global::System.EventArgs e) {
            // Base OnLoad runs first so Load handlers still fire. The one-argument Redirect then
            // ends the response, so later lifecycle steps, rendering included, do not run for this
            // request.
            base.OnLoad(e);
            this.Response.Redirect("Home.aspx");
        }
        
        /// <summary>
        /// Sets the app-relative path that relative names such as the master file are resolved
        /// against. It also fills the static dependency list on first construction.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/dashboard/Default.aspx";
            if ((global::ASP.dashboard_default_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/Default.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_default_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 gives a request about 347 days before the
            // server may stop it.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile. If the configured profile is of
                // another type, this cast throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlContent1 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // HeadContent template body. It adds one whitespace literal to the container it is
            // given, so the slot renders blank.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 2 "/dashboard/Default.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlContent2 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            // MainContent template body, again only line breaks and a tab.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 3 "/dashboard/Default.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\t\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlContent3 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(global::System.Web.UI.Control __ctrl) {
            // FootContent template body, with the same whitespace as MainContent.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 5 "/dashboard/Default.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\t\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlTree 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_default_aspx __ctrl) {
            
            #line 1 "/dashboard/Default.aspx"
            __ctrl.Title = "";
            
            #line default
            #line hidden
            
            #line 1 "/dashboard/Default.aspx"
            // Resolved against ~/dashboard/, the directory of the path set in the constructor. So
            // this names ~/dashboard/Dashboard.master, the same file listed as a dependency.
            __ctrl.MasterPageFile = "Dashboard.master";
            
            #line default
            #line hidden
            
            #line hidden
            __ctrl.InitializeCulture();
            // Each template name is matched against a content placeholder in the master. A name
            // the master does not define fails when the master is applied.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("FootContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/dashboard/Default.aspx"
            // With a master page, only whitespace literals may sit beside the content templates at
            // the top level. Other markup here raises an error.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 5 "/dashboard/Default.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 9 "/dashboard/Default.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// FrameworkInitialize 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters: base setup runs first, then the control tree, then the dependencies
            // from the static field that the constructor has already filled.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_default_aspx.@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 432454603;
        }
        
        /// <summary>
        /// ProcessRequest 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Runs the whole page lifecycle, so OnLoad and its redirect happen inside this call.
            base.ProcessRequest(context);
        }
    }
}
