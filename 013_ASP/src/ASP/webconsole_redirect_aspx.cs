using System;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using SydeLio;
namespace ASP
{
    /// <summary>
    /// A page that only forwards requests: those with an agent go to the console folder, all others
    /// go to the login page. Its markup is never sent, because OnInit always redirects.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class webconsole_redirect_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// This is the helper method that sets the trace data in the helper
        /// assemblies using reflection
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // With throwOnError false, a missing tracing assembly yields null, and SetTraceData
            // then does nothing.
            Type helperType = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// These are debugger helper method calls. When the debugger runs it will
        /// execute these methods to send information to the debugger.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            // The method is null when the tracing assembly is absent, which makes this call a
            // no-op.
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control2() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 291;
            ps[3] = 68;
            ps[4] = true;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 383;
            ps[3] = 69;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 455;
            ps[3] = 15;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl1;
            __ctrl1 = this.__BuildControl__control4();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl2;
            __ctrl2 = this.__BuildControl__control5();
            @__parser.AddParsedSubObject(__ctrl2);
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 359;
            ps[3] = 120;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control6() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n<body>\r\n\r\n\t");
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 479;
            ps[3] = 13;
            ps[4] = true;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControl__control7() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onsubmit", "return false");
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 492;
            ps[3] = 52;
            ps[4] = false;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control8() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\t\r\n\r\n\r\n</body>\r\n\r\n</html>\r\n");
            object[] ps = new object[5];
            ps[0] = @__ctrl;
            ps[2] = 544;
            ps[3] = 31;
            ps[4] = true;
            __PageInspector_SetTraceData(ps);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build an object tree from the HTML and server-side controls in
        /// webconsole\Redirect.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(webconsole_redirect_aspx __ctrl) {
            // The tree is built during FrameworkInitialize, which runs before OnInit. It therefore
            // exists on every request even though the redirect keeps it from rendering.
            this.InitializeCulture();
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl2;
            __ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control6();
            @__parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl4;
            __ctrl4 = this.__BuildControl__control7();
            @__parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.LiteralControl __ctrl5;
            __ctrl5 = this.__BuildControl__control8();
            @__parser.AddParsedSubObject(__ctrl5);
        }
        
        /// <summary>
        /// FrameworkInitialize method. This method is emitted instead of a
        /// constructor to minimize the static constructor size per page class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The string resource is attached before the tree is built, the same order the console
            // page relies on.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value, so every instance of this page type reports the same hash.
            return 999360878;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// This is the constructor that was emitted because this page contains
        /// HTML and server-side controls that required tree construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public webconsole_redirect_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/webconsole/Redirect.aspx";
            // Only the first instance loads the string resource and file dependencies; later
            // instances reuse the static copies.
            if ((global::ASP.webconsole_redirect_aspx.__initialized == false)) {
                global::ASP.webconsole_redirect_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = @"~/webconsole/Redirect.aspx";
                global::ASP.webconsole_redirect_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.webconsole_redirect_aspx.__initialized = true;
            }
            // ScriptTimeout is in seconds: 30,000,000 s is about 347 days.
            Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                // A direct cast, so a profile of any other type throws InvalidCastException.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        private static MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        /// <summary>
        /// Every path through this method redirects, so the request stops before Load and Render
        /// run.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // Response.Redirect(string) ends the response, so a request with an agent never
            // reaches the login redirect. "./" resolves to the webconsole folder itself.
            if (SubsiteUtility.GetCurrentAgent() != null) { Response.Redirect("./"); return; }
            // "../" climbs out of webconsole, so this targets Login.aspx in the folder above it.
            // The console page sends requests without an agent to login.aspx inside webconsole
            // instead.
            Response.Redirect("../Login.aspx");
        }

        /// <summary>
        /// Class static constructor method used to initialize static objects
        /// when the class is loaded.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        static webconsole_redirect_aspx() {
            global::ASP.webconsole_redirect_aspx.__initialized = false;
        }
    }
}
