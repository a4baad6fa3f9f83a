/*
 * Three dashboard pages, each built in code as a page that draws its layout from Dashboard.master,
 * plus an internal factory that creates the dashboard pages. Every page fills a per-type static
 * cache once, in its constructor: the string resource and the wrapped file dependencies.
 * FrameworkInitialize then uses those cached values around building the control tree. The tree
 * registers named content templates; ASP.NET instantiates each template into the master page's
 * placeholder of the same name. dashboard_masterpage_aspx also implements IMVCMasterPage: it turns
 * away callers with no account or customer, and otherwise hosts a supplied Controller inside its
 * MPH placeholder.
 */
namespace ASP {
    
    
    /// <summary>
    /// Page for ~/dashboard/config_inlinelayout.aspx with no behaviour of its own: its three
    /// content templates each hold only a whitespace literal, so whatever it shows comes from
    /// Dashboard.master.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_inlinelayout_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this page type; false until the first constructor run has
        /// filled __stringResource and __fileDependencies.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Filled from ReadStringResource on first construction and handed to
        /// SetStringResourcePointer in FrameworkInitialize on every request.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped form of the two virtual paths listed in the constructor, reused by each instance
        /// in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path before the one-time static setup, because the setup calls
        /// ReadStringResource and GetWrappedFileDependencies, which run against this instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_inlinelayout_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/dashboard/config_inlinelayout.aspx";
            // Only the first instance fills the statics; later instances skip the block and reuse
            // the cached values.
            if ((global::ASP.dashboard_config_inlinelayout_aspx.__initialized == false)) {
                global::ASP.dashboard_config_inlinelayout_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/config_inlinelayout.aspx";
                // The master file is a dependency as well as the page itself, so a change to
                // either one is tracked.
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_config_inlinelayout_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_config_inlinelayout_aspx.__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 is about 347 days (30000000 / 86400), which
            // in practice removes the request time limit for this page.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Casts the context's profile; the cast throws InvalidCastException if the configured
        /// profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so it relies on the application
        /// class being global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the whitespace literal placed into HeadContent and passes it to the trace hook;
        /// slot 1 of the array stays null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control2() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 189;
            build_control_parameters[3] = 4;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        /// <summary>
        /// Looks up the tracing helper type by its full assembly-qualified name without throwing.
        /// If that assembly is absent, both the type and the returned MethodInfo are null.
        /// GetMethod also yields null when no method of that name exists.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type _type = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=14.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((_type != null)) {
                return _type.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        
        /// <summary>
        /// Calls the static tracing method with the given array when it was found, and does nothing
        /// otherwise, so page building never depends on the tracing assembly.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Template body for HeadContent: adds one literal child through IParserAccessor, the same
        /// path the parser uses for markup children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control3() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 288;
            build_control_parameters[3] = 4;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        /// <summary>
        /// Template body for MainContent; same shape as the HeadContent body but uses the literal
        /// from __BuildControl__control3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control3();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control4() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 389;
            build_control_parameters[3] = 4;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        /// <summary>
        /// Template body for FootContent, adding the literal from __BuildControl__control4.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control4();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        /// <summary>
        /// Sets page properties, then registers one template per content region, then adds
        /// top-level literals. The template names must match placeholder IDs in Dashboard.master
        /// for their content to appear.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(dashboard_config_inlinelayout_aspx __ctrl) {
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "Dashboard.master";
            // InitializeCulture runs before any template is registered or built.
            this.InitializeCulture();
            // Each CompiledTemplateBuilder wraps a build method that is not called here; it runs
            // later, when the template is instantiated into the master's matching placeholder.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("FootContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            // The remaining literals are whitespace sitting between the content regions and go
            // onto the page itself, not into a region.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Order matters: the base sets up the page, the string resource pointer must be in place
        /// before controls are built, and file dependencies are attached after the tree exists.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the page at the string resource read once in the constructor, starting at
            // offset 0.
            this.SetStringResourcePointer(global::ASP.dashboard_config_inlinelayout_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_config_inlinelayout_aspx.__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing a value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 432454603;
        }
        
        /// <summary>
        /// Passes straight to the Page pipeline; the override adds nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Resolved once at type initialization. A null result turns every
        /// __PageInspector_SetTraceData call in this class into a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    }
}
namespace ASP {
    using LorriVexFrameworks.MVC;
    
    
    /// <summary>
    /// Dashboard page that sits on Dashboard.master. It checks the caller's account in PreInit,
    /// then hosts a Controller supplied through IMVCMasterPage.Initialize inside its MPH
    /// placeholder.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_masterpage_aspx : System.Web.UI.Page, IMVCMasterPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by __BuildControlMPH when the MainContent template is built; OnInit adds the
        /// controller to it.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder MPH;
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        /// <summary>
        /// Controller handed in through IMVCMasterPage.Initialize. It stays null, and nothing is
        /// added to MPH, if Initialize is not called before OnInit.
        /// </summary>
        private Controller _handler;
        
        /// <summary>
        /// Keeps only the controller; the HttpContext argument is ignored.
        /// </summary>
        void IMVCMasterPage.Initialize(Controller control, System.Web.HttpContext context) {
            this._handler = control;
        }
        
        /// <summary>
        /// Runs the base PreInit first, then the SSL redirect check, then the account check, so no
        /// content is hosted for a caller who fails the check.
        /// </summary>
        protected override void OnPreInit(System.EventArgs e) {
            base.OnPreInit(e);
            // TryRedirectSSL gets the current context so it can act on this request before
            // anything else happens.
            SiteUtility.TryRedirectSSL(this.Context);
            // Passes false to GetCurrentAccount; a null result counts as not signed in.
            Account account = SiteUtility.GetCurrentAccount(false);
            // An account with no Customer is treated the same as no account at all.
            if (((account == null) || (account.Customer == null))) {
                System.Web.Security.FormsAuthentication.RedirectToLoginPage();
                // Response.End stops the current request once the login redirect is set, so the
                // rest of the page lifecycle does not run for this caller.
                this.Response.End();
            }
        }
        
        /// <summary>
        /// Adds the controller before base.OnInit raises Init, so it joins the tree under MPH early
        /// in the lifecycle. This relies on MPH already being assigned by the time OnInit runs.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            if ((this._handler != null)) {
                this.MPH.Controls.Add(this._handler);
            }
            base.OnInit(e);
        }
        
        /// <summary>
        /// Same one-time static setup as the other pages, keyed to ~/dashboard/MasterPage.aspx and
        /// Dashboard.master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_masterpage_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/dashboard/MasterPage.aspx";
            if ((global::ASP.dashboard_masterpage_aspx.__initialized == false)) {
                global::ASP.dashboard_masterpage_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/MasterPage.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_masterpage_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_masterpage_aspx.__initialized = true;
            }
            // 30000000 seconds, roughly 347 days, so requests to this page are not cut short by
            // the script timeout.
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
        
        /// <summary>
        /// Literal that makes up the whole HeadContent region; built and traced like the other
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control2() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 1079;
            build_control_parameters[3] = 6;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type _type = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=14.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((_type != null)) {
                return _type.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Template body for HeadContent, adding the single literal built by
        /// __BuildControl__control2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlHeadContent(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        /// <summary>
        /// Whitespace literal placed before the MPH placeholder in MainContent.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control3() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n    ");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 1181;
            build_control_parameters[3] = 6;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        /// <summary>
        /// Creates the placeholder, stores it in the MPH field, and gives it ID "MPH". The field
        /// assignment is what lets OnInit find it later.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControlMPH() {
            System.Web.UI.WebControls.PlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.PlaceHolder();
            this.MPH = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "MPH";
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 1187;
            build_control_parameters[3] = 43;
            build_control_parameters[4] = false;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        /// <summary>
        /// Trailing whitespace literal placed after MPH in MainContent.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control4() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 1230;
            build_control_parameters[3] = 2;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        /// <summary>
        /// Builds MainContent as literal, then placeholder, then literal. Children render in the
        /// order they are added, so the controller shows between the two whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlMainContent(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            System.Web.UI.WebControls.PlaceHolder child2;
            System.Web.UI.LiteralControl child3;
            child1 = this.__BuildControl__control3();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
            child2 = this.__BuildControlMPH();
            __parser.AddParsedSubObject(child2);
            child3 = this.__BuildControl__control4();
            __parser.AddParsedSubObject(child3);
        }
        
        /// <summary>
        /// Sets the master file and a fixed title, then registers HeadContent and MainContent; this
        /// page registers no FootContent template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(dashboard_masterpage_aspx __ctrl) {
            __ctrl.MasterPageFile = "Dashboard.master";
            __ctrl.Title = "SydeLio Dashboard";
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlHeadContent)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlMainContent)));
            // Two whitespace literals added to the page outside any content region.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Same order as the other pages: string resource pointer, control tree, then file
        /// dependencies.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_masterpage_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_masterpage_aspx.__fileDependencies);
        }
        
        /// <summary>
        /// Fixed constant for this page type, not computed from state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 56564563;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Looked up once per type at load time; null when the tracing assembly cannot be loaded.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    }
}
namespace ASP {
    
    
    /// <summary>
    /// Page for ~/dashboard/Default.aspx whose only behaviour is to send the browser on to
    /// Home.aspx during Load.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_default_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        /// <summary>
        /// Runs base.OnLoad first so Load handlers fire, then redirects.
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            // Response.Redirect with one argument also ends the response, so nothing after this
            // line runs. The relative URL resolves against the current request path, so a request
            // for /dashboard/Default.aspx is sent to /dashboard/Home.aspx.
            this.Response.Redirect("Home.aspx");
        }
        
        /// <summary>
        /// One-time static setup for this page type; the virtual path is set first because the
        /// setup reads through this instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/dashboard/Default.aspx";
            if ((global::ASP.dashboard_default_aspx.__initialized == false)) {
                global::ASP.dashboard_default_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/dashboard/Default.aspx";
                dependencies[1] = "~/dashboard/Dashboard.master";
                global::ASP.dashboard_default_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.dashboard_default_aspx.__initialized = true;
            }
            // About 347 days expressed in seconds.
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
        
        /// <summary>
        /// Whitespace literal for HeadContent, passed to the trace hook like the others.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control2() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 301;
            build_control_parameters[3] = 4;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type _type = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=14.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((_type != null)) {
                return _type.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        /// <summary>
        /// Literal made only of line breaks and a tab, used as the entire MainContent region.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control3() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n\t\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 400;
            build_control_parameters[3] = 9;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control3();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        /// <summary>
        /// Same whitespace text as the MainContent literal, built as a separate instance for
        /// FootContent.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control4() {
            System.Web.UI.LiteralControl __ctrl;
            __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n\t\r\n\r\n");
            __ctrl.TemplateControl = this;
            object[] build_control_parameters = new object[5];
            build_control_parameters[0] = __ctrl;
            build_control_parameters[2] = 504;
            build_control_parameters[3] = 9;
            build_control_parameters[4] = true;
            __PageInspector_SetTraceData(build_control_parameters);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl child1;
            child1 = this.__BuildControl__control4();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(child1);
        }
        
        /// <summary>
        /// Registers all three content regions and three top-level literals. The redirect in OnLoad
        /// means this tree is built on each request but normally never rendered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(dashboard_default_aspx __ctrl) {
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "Dashboard.master";
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("FootContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// String resource pointer, control tree, then file dependencies, in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_default_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.dashboard_default_aspx.__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 432454603;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    }
}
namespace __ASP {
    using System;
    
    
    /// <summary>
    /// Holds one static creation method per dashboard page. Each method returns a fresh instance
    /// boxed as object, so a caller can create a page without reflection over its constructor.
    /// </summary>
    internal class FastObjectFactory_app_web_hgmdq0r1 {
        
        /// <summary>
        /// The private constructor means no instance of the factory is ever made; only its static
        /// methods are meant to be used.
        /// </summary>
        private FastObjectFactory_app_web_hgmdq0r1() {
        }
        
        /// <summary>
        /// Each Create_ method does nothing but call the parameterless constructor of its page. The
        /// first call per page type therefore also triggers that type's one-time static setup.
        /// </summary>
        private static object Create_ASP_dashboard_config_misc_idlepolicy_aspx() {
            return new ASP.dashboard_config_misc_idlepolicy_aspx();
        }
        
        private static object Create_ASP_dashboard_home_aspx() {
            return new ASP.dashboard_home_aspx();
        }
        
        private static object Create_ASP_dashboard_config_inlinelayout_aspx() {
            return new ASP.dashboard_config_inlinelayout_aspx();
        }
        
        private static object Create_ASP_dashboard_masterpage_aspx() {
            return new ASP.dashboard_masterpage_aspx();
        }
        
        private static object Create_ASP_dashboard_default_aspx() {
            return new ASP.dashboard_default_aspx();
        }
    }
}
