/*
 * Serves an empty dashboard page: it uses Dashboard.master and fills its HeadContent, MainContent
 * and FootContent slots with whitespace only. It has no handlers of its own, so a request renders
 * the master layout with blank content. The constructor builds the dependency list of page and
 * master once per type, and FrameworkInitialize builds the tree and attaches that list to each
 * instance.
 */
namespace ASP {
    
    
    /// <summary>
    /// dashboard_config_inlinelayout_aspx 的源
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class dashboard_config_inlinelayout_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances. It turns true after the first constructor run, so the
        /// dependency list is built only once.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped list of the page and master paths, attached to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_config_inlinelayout_aspx() {
            string[] dependencies;
            // MasterPageFile is resolved against this path's directory, ~/dashboard/.
            this.AppRelativeVirtualPath = "~/dashboard/config_inlinelayout.aspx";
            if ((global::ASP.dashboard_config_inlinelayout_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/config_inlinelayout.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_config_inlinelayout_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_config_inlinelayout_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 is about 347 days.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the configured profile is not a
                // DefaultProfile.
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
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 2 "/dashboard/config_inlinelayout.aspx"

            // HeadContent is two line breaks and nothing else.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlContent2 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 3 "/dashboard/config_inlinelayout.aspx"

            // MainContent is the same, so the slot renders blank.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlContent3 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 4 "/dashboard/config_inlinelayout.aspx"

            // FootContent is also whitespace only.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlTree 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_config_inlinelayout_aspx __ctrl) {
            
            #line 1 "/dashboard/config_inlinelayout.aspx"
            __ctrl.Title = "";
            
            #line default
            #line hidden
            
            #line 1 "/dashboard/config_inlinelayout.aspx"
            // Resolves to ~/dashboard/Dashboard.master, the file listed as a dependency.
            __ctrl.MasterPageFile = "Dashboard.master";
            
            #line default
            #line hidden
            
            #line hidden
            __ctrl.InitializeCulture();
            // Each name must match a placeholder in the master; an unknown name fails when the
            // master is applied.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("FootContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/dashboard/config_inlinelayout.aspx"
            // With a master page, only whitespace literals like these may sit beside the templates
            // at the top level.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 4 "/dashboard/config_inlinelayout.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 4 "/dashboard/config_inlinelayout.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// FrameworkInitialize 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built after base setup, then the static dependency list is attached.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_config_inlinelayout_aspx.@__fileDependencies);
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
            // Runs the full lifecycle. With no handlers here, only the master and the blank
            // templates render.
            base.ProcessRequest(context);
        }
    }
}
