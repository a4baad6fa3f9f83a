/*
 * Hosts a controller inside the dashboard master layout, for requests with a signed-in customer.
 * OnPreInit may redirect to SSL and sends a request without an account, or whose account has no
 * customer, to the login page. An outside caller hands a Controller to IMVCMasterPage.Initialize,
 * and OnInit adds it to the MPH placeholder that the MainContent template creates. Initialize
 * therefore has to be called before Init for the controller to appear.
 */
namespace ASP {
    
    
    /// <summary>
    /// dashboard_masterpage_aspx 的源
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class dashboard_masterpage_aspx : global::System.Web.UI.Page, LorriVexFrameworks.MVC.IMVCMasterPage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        /// <summary>
        /// Set by __BuildControlMPH when MainContent is built. OnInit adds the controller here.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder MPH;
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// OnPreInit 方法
        /// </summary>
        protected override void OnPreInit(global::System.EventArgs e) {
            // Base PreInit runs first, then the SSL redirect is tried before the account check.
            base.OnPreInit(e);
            global::SiteUtility.TryRedirectSSL(this.Context);
            // A null account and an account with a null Customer are both turned away.
            global::Account account = global::SiteUtility.GetCurrentAccount(false);
            if (account == null || account.Customer == null) {
                global::System.Web.Security.FormsAuthentication.RedirectToLoginPage();
                // RedirectToLoginPage sets the redirect without ending the response. End stops
                // processing here; without it the page would go on through Init and render.
                this.Response.End();
            }
        }
        
        /// <summary>
        /// OnInit 方法
        /// </summary>
        protected override void OnInit(global::System.EventArgs e) {
            // This is the only place _handler is read, so a controller passed in after this point
            // is never added. Adding it before base.OnInit puts it in the tree before the page's
            // own Init handlers run.
            if ((this._handler != null)) {
                this.MPH.Controls.Add(this._handler);
            }
            base.OnInit(e);
        }
        /// <summary>
        /// Controller received through Initialize. When it is null, the placeholder stays empty.
        /// </summary>
        private LorriVexFrameworks.MVC.Controller _handler;
        
        /// <summary>
        /// Explicit interface member, reachable only through IMVCMasterPage. It keeps the
        /// controller and ignores the context argument.
        /// </summary>
        void LorriVexFrameworks.MVC.IMVCMasterPage.Initialize(LorriVexFrameworks.MVC.Controller control, System.Web.HttpContext context) {
            this._handler = control;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_masterpage_aspx() {
            string[] dependencies;
            // The directory of this path, ~/dashboard/, is where MasterPageFile is resolved.
            this.AppRelativeVirtualPath = "~/dashboard/MasterPage.aspx";
            if ((global::ASP.dashboard_masterpage_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/MasterPage.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_masterpage_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_masterpage_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so this allows about 347 days.
            this.Server.ScriptTimeout = 30000000;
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
        
        /// <summary>
        /// __BuildControlHeadContent 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlHeadContent(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 2 "/dashboard/MasterPage.aspx"

            // HeadContent adds only line breaks.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 9 "/dashboard/MasterPage.aspx"

        /// <summary>
        /// __BuildControlMPH 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControlMPH() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            
            #line 5 "/dashboard/MasterPage.aspx"
            // The field is assigned so OnInit can reach the placeholder.
            this.MPH = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            
            #line 5 "/dashboard/MasterPage.aspx"
            @__ctrl.ID = "MPH";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlMainContent 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlMainContent(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line hidden
            
            #line hidden
            
            #line 7 "/dashboard/MasterPage.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 8 "/dashboard/MasterPage.aspx"

            // The placeholder sits between whitespace literals inside MainContent.
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl1 = this.__BuildControlMPH();
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 10 "/dashboard/MasterPage.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlTree 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_masterpage_aspx __ctrl) {
            
            #line 1 "/dashboard/MasterPage.aspx"
            // Resolved to ~/dashboard/Dashboard.master, the second dependency listed in the
            // constructor.
            __ctrl.MasterPageFile = "Dashboard.master";
            
            #line default
            #line hidden
            
            #line 4 "/dashboard/MasterPage.aspx"
            __ctrl.Title = "SydeLio Dashboard";
            
            #line default
            #line hidden
            
            #line hidden
            __ctrl.InitializeCulture();
            // Only HeadContent and MainContent are supplied here. Any other placeholder in the
            // master keeps its own default content.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlHeadContent)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlMainContent)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/dashboard/MasterPage.aspx"
            // Only whitespace literals may appear beside the content templates.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 11 "/dashboard/MasterPage.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// FrameworkInitialize 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The tree is built before the dependencies from the static field are attached.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_masterpage_aspx.@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 56564563;
        }
        
        /// <summary>
        /// ProcessRequest 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Runs the lifecycle, so the login check and the placement of the controller both
            // happen inside this call.
            base.ProcessRequest(context);
        }
    }
}
