/*
 * Wraps a controller in the dashboard master layout for requests whose current account has a
 * customer. Other requests are sent to the login page in OnPreInit and the response is ended
 * there. A caller supplies the controller through IMVCMasterPage.Initialize, which stores it in
 * _handler. OnInit then adds it to the MPH placeholder built inside the MainContent template, so
 * the order must be Initialize, then Init.
 */
namespace ASP {
    
    
    /// <summary>
    /// dashboard__pagetemplate_aspx 的源
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class dashboard__pagetemplate_aspx : global::System.Web.UI.Page, LorriVexFrameworks.MVC.IMVCMasterPage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        /// <summary>
        /// Placeholder created by __BuildControlMPH as part of MainContent, where the controller is
        /// added.
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder MPH;
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// OnPreInit 方法
        /// </summary>
        protected override void OnPreInit(global::System.EventArgs e) {
            // After base PreInit, an SSL redirect is attempted first, then the account is looked
            // up.
            base.OnPreInit(e);
            global::SiteUtility.TryRedirectSSL(this.Context);
            global::Account account = global::SiteUtility.GetCurrentAccount(false);
            // Both a missing account and an account without a Customer lead to the login page.
            if (account == null || account.Customer == null) {
                global::System.Web.Security.FormsAuthentication.RedirectToLoginPage();
                // RedirectToLoginPage does not end the response on its own. Ending it here keeps
                // Init, the handler placement and rendering from running for a rejected request.
                this.Response.End();
            }
        }
        
        /// <summary>
        /// OnInit 方法
        /// </summary>
        protected override void OnInit(global::System.EventArgs e) {
            // _handler is read only here, so Initialize must have run already. Adding before
            // base.OnInit places the controller before the page's Init handlers fire.
            if ((this._handler != null)) {
                this.MPH.Controls.Add(this._handler);
            }
            base.OnInit(e);
        }
        /// <summary>
        /// Stays null unless Initialize is called, in which case nothing is added to MPH.
        /// </summary>
        private LorriVexFrameworks.MVC.Controller _handler;
        
        /// <summary>
        /// Explicit interface member, so callers need an IMVCMasterPage reference. The context
        /// argument is not used.
        /// </summary>
        void LorriVexFrameworks.MVC.IMVCMasterPage.Initialize(LorriVexFrameworks.MVC.Controller control, System.Web.HttpContext context) {
            this._handler = control;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public dashboard__pagetemplate_aspx() {
            string[] dependencies;
            // Relative names such as the master file resolve against ~/dashboard/, taken from this
            // path.
            this.AppRelativeVirtualPath = "~/dashboard/_PageTemplate.aspx";
            if ((global::ASP.dashboard__pagetemplate_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/_PageTemplate.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard__pagetemplate_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard__pagetemplate_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 is roughly 347 days.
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
            
            #line 2 "/dashboard/_PageTemplate.aspx"

            // HeadContent contains only line breaks.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 9 "/dashboard/_PageTemplate.aspx"

        /// <summary>
        /// __BuildControlMPH 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControlMPH() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            
            #line 5 "/dashboard/_PageTemplate.aspx"
            // The field is assigned so OnInit can add the controller to it.
            this.MPH = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            
            #line 5 "/dashboard/_PageTemplate.aspx"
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
            
            #line 7 "/dashboard/_PageTemplate.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 8 "/dashboard/_PageTemplate.aspx"

            // MPH is the only control in MainContent, between whitespace literals.
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl1 = this.__BuildControlMPH();
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 10 "/dashboard/_PageTemplate.aspx"

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// __BuildControlTree 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard__pagetemplate_aspx __ctrl) {
            
            #line 1 "/dashboard/_PageTemplate.aspx"
            // Names ~/dashboard/Dashboard.master, matching the second dependency.
            __ctrl.MasterPageFile = "Dashboard.master";
            
            #line default
            #line hidden
            
            #line 4 "/dashboard/_PageTemplate.aspx"
            __ctrl.Title = "SydeLio Dashboard";
            
            #line default
            #line hidden
            
            #line hidden
            __ctrl.InitializeCulture();
            // Only two templates are given. Any other placeholder in the master shows its own
            // default content.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlHeadContent)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlMainContent)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/dashboard/_PageTemplate.aspx"
            // Only whitespace may sit beside the content templates at the top level.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 11 "/dashboard/_PageTemplate.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// FrameworkInitialize 方法
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree comes first, then the dependencies that the constructor stored in the
            // static field.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard__pagetemplate_aspx.@__fileDependencies);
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
            // Runs the page lifecycle, including the login check and the placement of the
            // controller.
            base.ProcessRequest(context);
        }
    }
}
