/*
 * Serves the chatlink page as a plain-text response whose markup is an empty html document with
 * one head control. Request handling is passed to the ChatApiPage base class, so any behaviour
 * beyond this fixed markup belongs to ChatApiPage. The constructor fills three static caches once
 * per type. FrameworkInitialize then points the page at the cached string resource, builds the
 * control tree and registers the cached file dependencies, in that order.
 */
namespace ASP {
    
    /// <summary>
    /// The class is reachable as an IHttpHandler and keeps session state through
    /// IRequiresSessionState, while its processing comes from ChatApiPage.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class chatlink_aspx : global::ChatApiPage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// Static, so one value is shared by every instance. It is set after the first constructor
        /// run, and later instances then reuse the cached resource and dependency list instead of
        /// reading them again.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public chatlink_aspx() {
            base.AppRelativeVirtualPath = "~/chatlink.aspx";
            if ((global::ASP.chatlink_aspx.@__initialized == false)) {
                global::ASP.chatlink_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/chatlink.aspx";
                global::ASP.chatlink_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.chatlink_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so this allows 30000000 seconds per request. It is set
            // on every construction, not just the first.
            base.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // This is a hard cast, so it throws InvalidCastException if the context's profile
                // is of another type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.chatlink_aspx @__ctrl) {
            // ContentType is set before any markup is added, so the html literals below go out
            // labelled text/plain rather than text/html.
            this.@ContentType = "text/plain";
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser;
            @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<html>\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<body>\r\n</body>\r\n</html>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Relies on the constructor having filled the static resource and dependencies before
            // this runs.
            this.SetStringResourcePointer(global::ASP.chatlink_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.chatlink_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -153409166;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Adds nothing of its own; the request goes straight to the ChatApiPage pipeline.
            base.ProcessRequest(context);
        }
    }
}
