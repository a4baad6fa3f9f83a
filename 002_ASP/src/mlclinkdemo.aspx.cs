/*
 * Serves a fixed HTML page of links to seven chat embedding examples, as a Web Forms page with
 * session state access. The first instance stores the page's own markup file as a dependency in
 * static fields. Each instance then builds a control tree in FrameworkInitialize: a doctype
 * literal, a head element with meta tags, a title and two stylesheet links, and one large literal
 * that holds the whole body. Every builder method reports its new control to an optional tracing
 * helper, which is looked up by reflection once per type and does nothing when absent. No
 * server-side event handlers are wired, so the markup sent is the same on every request.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Implementing IRequiresSessionState gives each request read-write session access, though
    /// nothing in this class reads the session.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class mlclinkdemo_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public mlclinkdemo_aspx() {
            // Binds every instance to its markup path; it is set on each construction, before the
            // shared dependency list is built from that same path.
            this.AppRelativeVirtualPath = "~/mlclinkdemo.aspx";
            // Only the first instance builds the dependency list, and later instances reuse the
            // static value. The flag is set after the field is assigned, so the list is already
            // stored when the flag reads true.
            if ((global::ASP.mlclinkdemo_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[1];
                fileDependencies[0] = "~/mlclinkdemo.aspx";
                // Wraps the one-element path array into the object form that
                // AddWrappedFileDependencies accepts later in FrameworkInitialize.
                global::ASP.mlclinkdemo_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.mlclinkdemo_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 allows about 347 days per request
            // (30000000 / 86400 ≈ 347.2). It is assigned again on every construction.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile, so a profile of an incompatible type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the framework from wiring handlers such as Page_Load by name, so
        /// only explicitly attached handlers would run.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running application instance to global_asax, so this getter throws if the
        /// application object has any other type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Shared by all instances; it stays null until the first constructor call stores the
        /// wrapped list.
        /// </summary>
        private static object @__fileDependencies;
        
        private static bool @__initialized;

        /// <summary>
        /// Resolved once when the type is initialised; a null result turns tracing off for the
        /// whole lifetime of the type.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        /// <summary>
        /// Creates the literal that opens the document with the doctype and the html start tag.
        /// Like the other builders, it makes a new control on every call and reports it to the
        /// tracer before returning it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl __BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("<!DOCTYPE html>\r\n<html>\r\n");
            // Each trace call passes the control, a null, two integers and a flag, all forwarded
            // unchanged. Builders of literal text pass true and builders of HTML elements pass
            // false.
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        0,
                        25,
                        true});
            return @__ctrl;
        }

        /// <summary>
        /// Looks up the helper type by its assembly-qualified name with throwOnError false, so a
        /// missing assembly yields null instead of an exception. GetMethod also returns null when
        /// no public method has that name, and in either case tracing is skipped.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type pageInspectorHelpersType = System.Type.GetType("Microsoft.WebTools.BrowserLink.Runtime.WebForms.TraceHelpers, Microsoft.WebTools.BrowserLink.Tracing, Version=16.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", throwOnError: false, ignoreCase: false);
            return (pageInspectorHelpersType == null) ? null : pageInspectorHelpersType.GetMethod(helperName);
        }

        /// <summary>
        /// Invokes the helper with a null target, so it must be static, and passes the argument
        /// array as is. When no helper was found the call does nothing, so building the page never
        /// depends on it.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Builds the charset meta tag; the attribute goes through the Attributes bag and is
        /// written out exactly as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Attributes.Add("charset", "utf-8");
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        52,
                        22,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Content-Type meta tag, with http-equiv set through the attribute bag and the
        /// value set through the Content property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Attributes.Add("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        80,
                        69,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the viewport meta tag from its Name and Content properties.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Name = "viewport";
            @__ctrl.Content = "width=device-width, initial-scale=1";
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        155,
                        68,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Supplies the page title text, which __BuildControl__control7 nests inside the title
        /// element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl __BuildControl__control8() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("SydeLio Enterprise");
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        236,
                        16,
                        true});
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the title element and adds the text literal as its only child through
        /// IParserAccessor, the same route used for children parsed from markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control8();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        229,
                        31,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// The href is root-relative, so the stylesheet resolves from the site root whatever folder
        /// the request path names.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control9() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Attributes.Add("rel", "stylesheet");
            
            @__ctrl.Href = "/assets/plugins/bootstrap/css/bootstrap.min.css";
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        266,
                        80,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Second stylesheet, also root-relative; it is added after the first, so its rules come
        /// later in the cascade.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control10() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Attributes.Add("rel", "stylesheet");
            
            @__ctrl.Href = "/jscss/jumbotron-narrow.css";
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        352,
                        60,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head element and attaches six children in a fixed order: charset meta,
        /// content-type meta, viewport meta, title, then the two stylesheets. Children render in
        /// the order they are added, so reordering these calls reorders the output head.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlMeta __ctrl1;
            System.Web.UI.HtmlControls.HtmlMeta __ctrl2;
            System.Web.UI.HtmlControls.HtmlMeta __ctrl3;
            System.Web.UI.HtmlControls.HtmlTitle __ctrl4;
            System.Web.UI.HtmlControls.HtmlLink __ctrl5;
            System.Web.UI.HtmlControls.HtmlLink __ctrl6;
            __ctrl1 = this.__BuildControl__control4();
            // One parser accessor is reused for all six additions to the head.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            __ctrl2 = this.__BuildControl__control5();
            @__parser.AddParsedSubObject(__ctrl2);
            __ctrl3 = this.__BuildControl__control6();
            @__parser.AddParsedSubObject(__ctrl3);
            __ctrl4 = this.__BuildControl__control7();
            @__parser.AddParsedSubObject(__ctrl4);
            __ctrl5 = this.__BuildControl__control9();
            @__parser.AddParsedSubObject(__ctrl5);
            __ctrl6 = this.__BuildControl__control10();
            @__parser.AddParsedSubObject(__ctrl6);
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        25,
                        396,
                        false});
            return @__ctrl;
        }
        
        /// <summary>
        /// Emits the whole body as one literal string. It holds the navigation, a header, two
        /// columns of example links that open in new tabs, a footer, a script block made only of
        /// comments, and two async, deferred script tags loading /chatinline.aspx and
        /// /chatwidget.aspx. Because it is plain text, nothing inside it can be reached from code
        /// as a control. The example links are relative and resolve against the page's folder.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl __BuildControl__control11() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n <body>" +
                    "\r\n    <div class=\"container\">" +
                    "\r\n        <div class=\"header clearfix\">" +
                    "\r\n            <nav>" +
                    "\r\n                <ul class=\"nav nav-pills pull-right\">" +
                    "\r\n                    <li role=\"presentation\"><a href=\"/default.aspx\">Home</a></li>" +
                    "\r\n                    <li role=\"presentation\" class=\"active\"><a href=\"/mlclinkdemo.aspx\">Examples</a></li>" +
                    "\r\n                    <li role=\"presentation\"><a href=\"/dashboard\">Dashboard</a></li>" +
                    "\r\n                    <li role=\"presentation\"><a href=\"http://vendor.example/pricing.aspx\" target=\"_blank\">Pricing</a></li>" +
                    "\r\n                </ul>" +
                    "\r\n            </nav>" +
                    "\r\n            <h3 class=\"text-muted\">SydeLio Enterprise</h3>" +
                    "\r\n        </div>" +
                    "\r\n        <div class=\"jumbotron\">" +
                    "\r\n            <h1>Examples</h1>" +
                    "\r\n            <p>Start with the basic examples that show you how to add chat script into your website. " +
                    "\r\n            </p>" +
                    "\r\n        </div>" +
                    "\r\n        <div class=\"row marketing\">" +
                    "\r\n            <div class=\"col-lg-6\">" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo1.htm\">Embedded Chat</a></h4>" +
                    "\r\n                <p>A chat session happens on the same webpage instead of a separate browser window.</p>" +
                    "\r\n" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo2.htm\">Chat Button</a></h4>" +
                    "\r\n                <p>A Chat Button is suitable for most websites. It appears as a graphic button with online or offline images.</p>" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo3.htm\">Chat Widget</a></h4>" +
                    "\r\n                <p>A Chat Widget appears as an Image Chat button and it floats in a specified position.</p>" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo4.htm\">Embedded Chat + Chat Button</a></h4>" +
                    "\r\n                <p>An example demonstrates how to add Embedded Chat and Chat Button into one page.</p>" +
                    "\r\n            </div>" +
                    "\r\n            <div class=\"col-lg-6\">" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo5.htm\">Embedded Chat + Chat Widget</a></h4>" +
                    "\r\n                <p>An example demonstrates how to add Embedded Chat and Chat Widget into one page.</p>" +
                    "\r\n" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo6.htm\">Chat Button + Chat Widget</a></h4>" +
                    "\r\n                <p>An example demonstrates how to add Chat Widget and Chat Button into one page.</p>" +
                    "\r\n                <h4><a target=\"_blank\" href=\"demo/demo7.htm\">Embedded Chat + Chat Button + Chat Widget</a>" +
                    "\r\n                </h4>" +
                    "\r\n                <p>An example demonstrates how to add Embedded Chat, Chat Widget and Chat Button into one page.</p>" +
                    "\r\n            </div>" +
                    "\r\n        </div>" +
                    "\r\n        <footer class=\"footer\">" +
                    "\r\n            <p>" +
                    "\r\n                Need help with the Installation? <a href=\"http://vendor.example/submit-a-ticket.aspx\" target=\"_blank\" style=\"text-decoration: none\">Contact SydeLio Team for Help</a>" +
                    "\r\n            </p>" +
                    "\r\n        </footer>" +
                    "\r\n    </div>" +
                    "\r\n" +
                    "\r\n\t <script>" +
                    "\r\n" +
                    "\r\n\t\t//check the api section in dashboard for more" +
                    "\r\n\t \t//function SydeLio_OnInit()" +
                    "\r\n\t \t//{" +
                    "\r\n\t \t//\tSydeLio_SetUserName(\"myname\", \"userid123\");" +
                    "\r\n\t\t//\tSydeLio_SetEmail(\"myname@mail.example\");" +
                    "\r\n\t \t//\tSydeLio.LockPreset = true;" +
                    "\r\n\t \t//}" +
                    "\r\n" +
                    "\r\n\t </script>" +
                    "\r\n" +
                    "\r\n    <!-- change to src=\"http://yourappsitedomain/chatinline.aspx\" -->" +
                    "\r\n    <script defer=\"defer\" async=\"async\" src=\"/chatinline.aspx\"></script>" +
                    "\r\n" +
                    "\r\n    <!-- change to src=\"http://yourappsitedomain/chatwidget.aspx\" -->" +
                    "\r\n    <script defer=\"defer\" async=\"async\" src=\"/chatwidget.aspx\"></script>" +
                    "\r\n</body>" +
                    "\r\n</html>" +
                    "\r\n");
            this.__PageInspector_SetTraceData(new Object[] {
                        @__ctrl,
                        null,
                        421,
                        3320,
                        true});
            return @__ctrl;
        }

        /// <summary>
        /// Fills the page's own control collection in document order: doctype literal, head, then
        /// body literal. InitializeCulture runs first, so culture settings are in place before any
        /// control is created.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(mlclinkdemo_aspx __ctrl) {
            this.InitializeCulture();
            System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            // The page itself is the parent here, so the three top-level controls become its
            // direct children.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(this));
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlHead __ctrl2;
            __ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control11();
            @__parser.AddParsedSubObject(__ctrl3);
        }
        
        /// <summary>
        /// Runs as the page is being set up. The base call comes first, then the control tree is
        /// built, and finally the dependency list stored by the constructor is attached to this
        /// instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mlclinkdemo_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a constant rather than computing one, so every instance reports the same value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1638474039;
        }
        
        /// <summary>
        /// Only forwards to the base class, which runs the page lifecycle for the request,
        /// FrameworkInitialize included.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
