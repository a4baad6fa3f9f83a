/*
 * Defines three web pages that each build a fixed tree of markup, head, title and form controls,
 * then render that tree on request. The first time each page type is constructed, it stores its
 * string resource and wrapped file-dependency list in static fields. On every request,
 * FrameworkInitialize calls the per-control builder methods in markup order and attaches those
 * dependencies. Every builder passes its new control to an optional trace helper found by
 * reflection, and skips that step when the helper type cannot be loaded. The visitor-list-empty
 * page disables caching and reads an "hccid" query value, the chat button page sets a plain-text
 * content type, and the logout page signs the user out and redirects.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using ASP;
    using System.Web.Routing;
    /// <summary>
    /// Serves a static page telling the user that the online visitor list is empty, with links to a
    /// demo page and an integration page. The IRequiresSessionState marker makes ASP.NET give the
    /// request read/write session state.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class mlcempty_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Assigned inside __BuildControlform1, so it stays null until FrameworkInitialize has
        /// built the control tree for this instance.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Static, so it is shared by every instance of this page type. Once it is true, later
        /// constructors skip reading the string resource and rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        /// <summary>
        /// Filled once in the constructor and handed to SetStringResourcePointer in
        /// FrameworkInitialize for every request.
        /// </summary>
        private static object @__stringResource;
        /// <summary>
        /// Filled once in the constructor from the page's own virtual path and attached to each
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        /// <summary>
        /// Per-request copy of the "hccid" query string value. It is null when the key is absent,
        /// and it is taken as given without any checking.
        /// </summary>
        private string _hccid;
        /// <summary>
        /// Runs once when the type is initialized. A null result makes every later
        /// __PageInspector_SetTraceData call do nothing.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = mlcempty_aspx.@__PageInspector_LoadHelper("SetTraceData");
        /// <summary>
        /// Calls base.OnLoad first so that Load event handlers still run. It then marks the
        /// response NoCache, so the empty-list notice is not served from a browser or proxy cache.
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            this.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            this._hccid = this.Request.QueryString["hccid"];
        }
        /// <summary>
        /// On the first construction it caches the page's string resource and its file dependencies
        /// in the static fields. Every construction sets the app-relative path and the script
        /// timeout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public mlcempty_aspx() {
            this.AppRelativeVirtualPath = "~/mlcempty.aspx";
            if ((mlcempty_aspx.@__initialized == false)) {
                mlcempty_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies = new string[1];
                dependencies[0] = "~/mlcempty.aspx";
                mlcempty_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                mlcempty_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30,000,000 gives roughly 347 days (30,000,000 /
            // 86,400). This is set on every instance, not only on the first one.
            this.Server.ScriptTimeout = 30000000;
        }
        /// <summary>
        /// Explicit cast of Context.Profile. It throws InvalidCastException if the profile in use
        /// is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Explicit cast of the current HttpApplication to global_asax. It throws if the
        /// application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Type.GetType is called with throwOnError false, so a missing assembly or type yields
        /// null instead of an exception. GetMethod likewise yields null when no public method of
        /// that name exists, so callers must handle a null result.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        /// <summary>
        /// Invokes the helper as a static method (null target) and spreads the array over its
        /// parameters. When no helper was found, nothing happens.
        /// </summary>
        private void @__PageInspector_SetTraceData(object[] parameters) {
            if ((@__PageInspector_SetTraceDataMethod != null)) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        /// <summary>
        /// Builds the literal that opens the html element. It is added first to the page, so it
        /// renders before the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 267;
            @__parameterArray[3] = 49;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal text that becomes the content of the title element.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control5() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("SydeLio Visitor");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 347;
            @__parameterArray[3] = 13;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Creates the title element and adds the text literal as its only child through
        /// IParserAccessor, the same path the page uses for its own children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control5();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 340;
            @__parameterArray[3] = 28;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal placed in the head after the title. Its CSS hides body scrollbars and
        /// sets fonts, link colours and the header and button-bar styles. Its script returns false
        /// from oncontextmenu, which suppresses the browser's right-click menu on this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control6() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl(@"
	<style type=""text/css"">
        body
        {
		    margin: 0px; border: 0px; padding: 0px; overflow: hidden;
        }
        form
        {
            margin: 0px; border: 0px; padding: 0px;
        }
		body,table
		{
			cursor:default;
		}
		body, table, select
		{
		    font-family:""Lucida Grande"", Tahoma, Verdana, Arial, sans-serif;
			font-size: 9pt;
		}
		.break-word
		{
		    font-family:""Lucida Grande"", Tahoma, Verdana, Arial, sans-serif;
			font-size: 9pt;
			color:#666;
		}
		a, a:visited, a:link
		{
			color: #0000ff;
			text-decoration: underline;
		}
		a:hover
		{
			color: #FF3300;
			text-decoration: underline;
		}
		.dialogPageHeader
		{
			margin: 0px;
			border-bottom: #CFD6E0 1px solid;
			background-color: #f9fafa;
		}
		.dialogPageButtons
		{
			border-top: #CFD6E0 1px solid;
			margin: 0px;
			padding-top:10px;
			background-color: #f9fafa;
		}
    </style>

	<script type=""text/javascript"">
    document.oncontextmenu=function()
    {
		return false;
    }
	</script>

");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 368;
            @__parameterArray[3] = 1067;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the head element. The title is added before the style literal, so the head
        /// renders the title first and then the styles and script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control4();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl2);
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 316;
            @__parameterArray[3] = 1126;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal that opens the body tag. It sits between the head and the form in the
        /// page's children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control7() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl(@"
<body style="""">
    ");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 1442;
            @__parameterArray[3] = 23;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the visible notice: a header with an alert image and a fieldset explaining the
        /// empty list. Its links to mlclinkdemo.aspx and customer/deployment.ascx are relative, so
        /// they resolve against this page's URL and open in a new window.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control8() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl(@"
        <div class=""dialogPageHeader"">
            <table width=""100%"" cellpadding=""4"" cellspacing=""0"" border=""0"">
                <tr>
                    <td align=""center"" valign=""middle"" style=""width: 50px; height: 60px;"">
                        <img src='images/alert.png' alt=""SydeLio License"" />
                    </td>
                    <td valign=""middle"">
                        <div style=""font-size: 10pt; font-weight: bold; margin-bottom: 8px"">
                            Your online visitor list is empty.</div>
                        <div>
                            Website currently has no visitors</div>
                    </td>
                </tr>
            </table>
        </div>
        <div style=""margin-bottom: 8px; padding: 5px; background-color: White;"">
            <fieldset style=""border: 1px solid #CFD6E0; padding: 10px"">
                <legend>Visitor List Empty </legend>
                <br />
                <div>
                    Probably you have not installed the chat button or monitor code on your web sites
                    yet.
                    <br />
                    <br />
                    If you want to test the visitor list now, please visit <a target=""_blank"" href=""mlclinkdemo.aspx"">this demo page</a>. (Also see <a target=""_blank"" href=""customer/deployment.ascx"">website integration</a> )
                </div>
            </fieldset>
        </div>
    ");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 1497;
            @__parameterArray[3] = 1466;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Assigns the form to the form1 field before adding children, so the field and the tree
        /// refer to the same instance. The ID "form1" becomes the form's id in the rendered markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control8();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 1465;
            @__parameterArray[3] = 1505;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal that closes the body and html elements. It must stay the last child,
        /// or markup added after it would fall outside the document.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control9() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 2970;
            @__parameterArray[3] = 20;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// InitializeCulture runs before any control is created, so culture settings are in place
        /// for the whole build. The five top-level children render in the order they are added
        /// here, so moving a call reorders the HTML output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(mlcempty_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl5);
        }
        /// <summary>
        /// Runs once per request, before the page lifecycle. The base call comes first, then the
        /// string resource pointer is set so that literal content can use it, then the tree is
        /// built, and finally the cached file dependencies are attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(mlcempty_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(mlcempty_aspx.@__fileDependencies);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 783430533;
        }
        /// <summary>
        /// Delegates entirely to the base page, which calls FrameworkInitialize and then runs the
        /// lifecycle and rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }

    /// <summary>
    /// Renders a bare html skeleton with an empty head and an empty body. Any request handling
    /// beyond that comes from the ChatApiPage base type, and the page uses session state like the
    /// other pages.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class chatbutton_aspx : global::ChatApiPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Assigned in __BuildControlHead1, so it is null until the control tree is built.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        /// <summary>
        /// Shared across all instances. It guards the one-time resource and dependency setup in the
        /// constructor, in the same way as in the visitor-list page.
        /// </summary>
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;
        /// <summary>
        /// Null when the trace helper type cannot be loaded, in which case the trace calls below do
        /// nothing.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = chatbutton_aspx.@__PageInspector_LoadHelper("SetTraceData");
        /// <summary>
        /// Caches the string resource and dependency list on the first construction only. Every
        /// instance sets its path and a 30,000,000-second script timeout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public chatbutton_aspx() {
            this.AppRelativeVirtualPath = "~/chatbutton.aspx";
            if ((chatbutton_aspx.@__initialized == false)) {
                chatbutton_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies = new string[1];
                dependencies[0] = "~/chatbutton.aspx";
                chatbutton_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                chatbutton_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        /// <summary>
        /// Throws InvalidCastException if Context.Profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Throws if the running application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Returns null instead of throwing when the helper type or the named method cannot be
        /// found.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        /// <summary>
        /// A static invoke with a null target, skipped when no method was resolved.
        /// </summary>
        private void @__PageInspector_SetTraceData(object[] parameters) {
            if ((@__PageInspector_SetTraceDataMethod != null)) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        /// <summary>
        /// Builds the literal that opens the html element, with no namespace attribute.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n<html>\r\n");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 73;
            @__parameterArray[3] = 12;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Creates the head element, stores it in Head1 and gives it the ID "Head1". It has no
        /// title child, so the head renders with no title.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 85;
            @__parameterArray[3] = 41;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the single literal that renders an empty body and closes the document.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control3() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n<body>\r\n</body>\r\n</html>\r\n");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 126;
            @__parameterArray[3] = 28;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Sets ContentType to text/plain before any controls are built, so responses from this
        /// page carry that type. InitializeCulture follows, and then the three children are added
        /// in render order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(chatbutton_aspx @__ctrl) {
            @__ctrl.ContentType = "text/plain";
            this.InitializeCulture();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl3);
        }
        /// <summary>
        /// Follows the same order as the other pages: the base call, the string resource pointer,
        /// the control tree, and then the cached dependencies.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(chatbutton_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(chatbutton_aspx.@__fileDependencies);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -153409166;
        }
        /// <summary>
        /// Passes the request straight to the ChatApiPage base.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }

    /// <summary>
    /// Handles logout: on load it clears the forms authentication ticket and sends the browser to
    /// the default page.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class logout_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;
        /// <summary>
        /// Null when the trace helper is unavailable, which turns every trace call on this page
        /// into a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = logout_aspx.@__PageInspector_LoadHelper("SetTraceData");
        /// <summary>
        /// SignOut must come before Redirect so that the cookie-clearing header goes out with the
        /// redirect response. The single-argument Redirect ends the response, so the markup in the
        /// control tree is never sent to the client.
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            System.Web.Security.FormsAuthentication.SignOut();
            this.Response.Redirect("~/default.aspx");
        }
        /// <summary>
        /// Performs the one-time static setup on the first construction. Each instance sets the
        /// logout path and the script timeout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public logout_aspx() {
            this.AppRelativeVirtualPath = "~/logout.aspx";
            if ((logout_aspx.@__initialized == false)) {
                logout_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies = new string[1];
                dependencies[0] = "~/logout.aspx";
                logout_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                logout_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        /// <summary>
        /// Throws InvalidCastException if Context.Profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Throws if the application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Yields null, not an exception, when the helper type or method is missing.
        /// </summary>
        private static System.Reflection.MethodInfo @__PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        /// <summary>
        /// Does nothing when no trace method was resolved.
        /// </summary>
        private void @__PageInspector_SetTraceData(object[] parameters) {
            if ((@__PageInspector_SetTraceDataMethod != null)) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        /// <summary>
        /// Builds the DOCTYPE literal from a regular string joined to a verbatim one. The joined
        /// text is one continuous DOCTYPE declaration followed by blank lines.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"ht" +
                    @"tp://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">

");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 25;
            @__parameterArray[3] = 131;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal that opens the html element with the XHTML namespace. It renders
        /// after the DOCTYPE.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control3() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 343;
            @__parameterArray[3] = 50;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the "Live Chat" text used as the title's content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control6() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("Live Chat");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 427;
            @__parameterArray[3] = 9;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Creates the title element and adds the text literal as its only child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control6();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 420;
            @__parameterArray[3] = 24;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Creates the head element holding only the title.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control5();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 393;
            @__parameterArray[3] = 60;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal that opens the body tag, placed before the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control7() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n<body>\r\n    ");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 453;
            @__parameterArray[3] = 14;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal that becomes the form's only content: an empty div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control8() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n    <div>\r\n    \r\n    </div>\r\n    ");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 499;
            @__parameterArray[3] = 35;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Stores the form in form1 before adding its child, and gives it the ID "form1".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control8();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 467;
            @__parameterArray[3] = 74;
            @__parameterArray[4] = false;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Builds the literal that closes the body and html elements, which must stay the last
        /// child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl @__BuildControl__control9() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n");
            object[] @__parameterArray = new object[5];
            @__parameterArray[0] = @__ctrl;
            @__parameterArray[2] = 541;
            @__parameterArray[3] = 20;
            @__parameterArray[4] = true;
            this.@__PageInspector_SetTraceData(@__parameterArray);
            return @__ctrl;
        }
        /// <summary>
        /// Adds six top-level children in render order, starting with the DOCTYPE literal. Because
        /// OnLoad redirects, this tree is built but its output is never delivered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(logout_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlHead @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.LiteralControl @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.LiteralControl @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl6);
        }
        /// <summary>
        /// The base call comes first, then the string resource pointer, the tree build, and the
        /// dependency attachment, in the same order as the other pages.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(logout_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(logout_aspx.@__fileDependencies);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1513722427;
        }
        /// <summary>
        /// Delegates to the base page, whose lifecycle runs OnLoad and so performs the sign-out and
        /// redirect.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
