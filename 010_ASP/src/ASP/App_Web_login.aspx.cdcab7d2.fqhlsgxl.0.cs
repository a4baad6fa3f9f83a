/*
 * Serves the login page: a head holding metadata, a title, stylesheet links and an inline style
 * block, then a Form1 form whose onsubmit returns false, with the rest of the body markup written
 * from the page's UTF-8 string resource. OnInit registers the page through SydeLioAjax.Register,
 * and LoginAs carries SydeLioAjaxMethodAttribute; LoginAs checks credentials through
 * MainsiteUtility and answers by the agent's IsAdmin flag. The constructor loads the static string
 * resource and file dependency once. FrameworkInitialize builds a two-child tree and hands drawing
 * to __Render__control1, and each builder and render step reports to an optional trace helper
 * found by reflection.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// login_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class login_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Form1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        /// <summary>
        /// Static and shared by every instance: the first constructor run that sees it false fills
        /// __stringResource and __fileDependencies, and every later instance skips that work.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds what ReadStringResource returned on first construction. FrameworkInitialize
        /// installs it so that WriteUTF8ResourceString in __Render__control1 has body markup to
        /// copy from.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// The wrapped dependency list for this page's own file, built once and attached on every
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Calls the base first, then registers this page so its methods marked
        /// SydeLioAjaxMethodAttribute can be called over AJAX.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            SydeLio.SydeLioAjax.Register(this);
        }

        /// <summary>
        /// MainsiteUtility.LoginAs reports failure only through errMsg, not a return value, so
        /// errMsg is the sole signal checked. Any non-null errMsg is rethrown as a plain Exception
        /// carrying just that text. Otherwise the agent for the same loginName is taken from the
        /// current portal, and the method answers "Admin" when IsAdmin is true and "OK" in every
        /// other case; for example, a successful login by an agent without IsAdmin yields "OK".
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public string LoginAs(string loginName, string password) {
            string errMsg;
            MainsiteUtility.LoginAs(loginName, password, out errMsg);
            
            // Only a null errMsg lets the method continue; any other value ends it here, before
            // the portal is read.
            if (errMsg != null) {
                throw new System.Exception(errMsg);
            }
            
            // Reached only after the credential check passed, so the agent lookup below runs for a
            // login that MainsiteUtility accepted.
            SydeLioPortal portal = SubsiteUtility.GetCurrentPortal();
            SydeLioAgent agent = portal.GetAgentWithCache(loginName, false);
            // IsAdmin alone picks between the two return strings; nothing else about the agent
            // affects the result.
            if (agent.IsAdmin) {
                return "Admin";
            } else {
                return "OK";
            }
        }
        
        /// <summary>
        /// Initialize a new instance of <see cref="login_aspx"/> class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        public login_aspx() {
            string[] dependencies;
            // The same "~/Login.aspx" string is used for the dependency below, while the render
            // tracing passes "/Login.aspx".
            this.AppRelativeVirtualPath = "~/Login.aspx";
            // The block runs only while the static flag is false, so the resource read and
            // dependency wrapping happen once for the class, not once per request.
            if ((global::ASP.login_aspx.__initialized == false)) {
                global::ASP.login_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/Login.aspx";
                global::ASP.login_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.login_aspx.__initialized = true;
            }
            // The timeout is in seconds: 30000000 / 86400 allows roughly 347 days for one request.
            Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast: a profile of another type throws InvalidCastException, and a null
                // Context.Profile returns null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Casts the running application object to global_asax, and throws
                // InvalidCastException if it is of another type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        // @@ Page.head.control3  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {

            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            // HtmlMeta has no charset property, so the next line writes charset as a raw attribute
            // through IAttributeAccessor.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("charset", "utf-8");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 657;
            parameters[3] = 22;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        /// <summary>
        /// throwOnError is false, so a missing tracing assembly yields null instead of an
        /// exception, and GetMethod yields null for a missing method name. Either way the caller
        /// stores null and tracing turns off.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers" +
                    ", " +
                    "Microsoft.VisualStudio.Web.PageInspector.Tracing" +
                    ", Version=" +
                    "15.0.0.0" +
                    ", Culture=neutral, PublicKeyToken=" +
                    "b03f5f7f11d50a3a", false, false);
            if (helperType != null) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }

        private void __PageInspector_SetTraceData(object[] parameters) {
            // Skips tracing when the helper was not found; Invoke gets a null target because the
            // helper method is static.
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        /// <summary>
        /// Called just before each literal write in __Render__control1 with five values: the
        /// writer, the page path and three values passed as they stand. It does nothing when its
        /// MethodInfo is null.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if (__PageInspector_BeginRenderTracingMethod != null) {
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }

        /// <summary>
        /// Closes the span opened by the matching BeginRenderTracing call and takes only the
        /// writer. Each Begin in __Render__control1 is followed by one End.
        /// </summary>
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if (__PageInspector_EndRenderTracingMethod != null) {
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// The three helpers are resolved independently at static initialization, so one can be
        /// null while another is not; each wrapper checks only its own field.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

        // @@ Page.head.control4  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4() {

            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 682;
            parameters[3] = 69;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control5  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control5() {

            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            // Name and Content are both set as properties here, so this meta needs no
            // IAttributeAccessor call.
            @__ctrl.Name = "viewport";
            @__ctrl.Content = "width=device-width, initial-scale=1";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 754;
            parameters[3] = 68;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.title.text!8  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control7() {

            global::System.Web.UI.LiteralControl @__ctrl;
            // The title text lives in its own literal, which __BuildControl__control6 nests inside
            // the HtmlTitle.
            @__ctrl = new global::System.Web.UI.LiteralControl("SydeLio Login");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 832;
            parameters[3] = 11;
            parameters[4] = true;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.title.{System.Web.UI.INamingContainer}  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control6() {

            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();

            global::System.Web.UI.LiteralControl @__ctrl1;

            // control6 builds the title and calls control7 for its text, so the builder numbers do
            // not follow call order.
            @__ctrl1 = this.__BuildControl__control7();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 825;
            parameters[3] = 26;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);



            return @__ctrl;
        }

        // @@ Page.head.control8  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control8() {

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            // The path begins with /, so it points at the site root rather than at a path relative
            // to this page.
            @__ctrl.Href = "/assets/plugins/bootstrap/css/bootstrap.min.css";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 854;
            parameters[3] = 80;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control9  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control9() {

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            // Here Href is set before rel, the reverse of control8; the two orders produce the
            // same pair of attributes.
            @__ctrl.Href = "/assets/css/social.core.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 937;
            parameters[3] = 58;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control10  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control10() {

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "/assets/css/social.admin.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 998;
            parameters[3] = 59;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control11  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control11() {

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "/assets/css/font-awesome/font-awesome.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1060;
            parameters[3] = 72;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control12  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control12() {

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "/assets/css/themes/admin/facebook.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1135;
            parameters[3] = 68;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control13  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control13() {

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "/assets/css/layouts/login2.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1206;
            parameters[3] = 61;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.control14  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control14() {

            global::System.Web.UI.LiteralControl @__ctrl;
            // Passed through as verbatim text and added as the last head child, after every meta
            // and link. The block holds a conditional comment with two script tags and the inline
            // style rules for .form-control, .container and body.
            @__ctrl = new global::System.Web.UI.LiteralControl(@"
	<!--[if lt IE 8]>
    <script src=""/assets/js/html5shiv/html5shiv.js""></script>
    <script src=""/assets/js/plugins/respond/respond.min.js""></script> 
    <![endif]-->
	<style type=""text/css"">
		.form-control {
			height: 50px;
		}

		.container {
			width: 900px;
		}

		body {
			padding-top: 80px;
		}
	</style>
");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1267;
            parameters[3] = 335;
            parameters[4] = true;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page.head.{System.Web.UI.HtmlControls.HtmlHead}  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2() {

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // The head receives eleven children in a fixed order: three meta tags, the title, six
            // stylesheet links and the inline style literal. Their output order follows this
            // insertion order.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");

            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl1;

            @__ctrl1 = this.__BuildControl__control3();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);

            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl2;

            @__ctrl2 = this.__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl2);

            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl3;

            @__ctrl3 = this.__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl3);

            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl4;

            @__ctrl4 = this.__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl4);

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl5;

            @__ctrl5 = this.__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl5);

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl6;

            @__ctrl6 = this.__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl6);

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl7;

            @__ctrl7 = this.__BuildControl__control10();
            @__parser.AddParsedSubObject(@__ctrl7);

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl8;

            @__ctrl8 = this.__BuildControl__control11();
            @__parser.AddParsedSubObject(@__ctrl8);

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl9;

            @__ctrl9 = this.__BuildControl__control12();
            @__parser.AddParsedSubObject(@__ctrl9);

            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl10;

            @__ctrl10 = this.__BuildControl__control13();
            @__parser.AddParsedSubObject(@__ctrl10);

            global::System.Web.UI.LiteralControl @__ctrl11;

            @__ctrl11 = this.__BuildControl__control14();
            @__parser.AddParsedSubObject(@__ctrl11);
            // The head reports itself to the trace helper only after all eleven children are
            // attached.
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 633;
            parameters[3] = 976;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);






            return @__ctrl;
        }

        // @@ Page.form1  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            // Kept in the Form1 field, so members of this page can reach the same form that is
            // added to the tree.
            this.Form1 = @__ctrl;
            // Returning false from onsubmit, set on the next line, cancels the browser's normal
            // submission, so the form does not post by an ordinary submit.
            @__ctrl.ID = "Form1";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onsubmit", "return false");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 1622;
            parameters[3] = 63;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page <!DOCTYPE html>@@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        private void __BuildControlTree(global::ASP.login_aspx @__ctrl) {
            // Culture is set before any control is created, so all controls are built under that
            // culture.
            this.InitializeCulture();

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;

            @__ctrl1 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The head becomes child 0 of the page. __Render__control1 reaches it as Controls[0],
            // so adding a child before it would change what that index draws.
            @__parser.AddParsedSubObject(@__ctrl1);

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;

            @__ctrl2 = this.__BuildControlForm1();
            // Form1 becomes child 1, reached as Controls[1] during rendering.
            @__parser.AddParsedSubObject(@__ctrl2);

            // Once this delegate is set, the page's children are no longer written by the default
            // loop. __Render__control1 draws them itself, along with the literal text between
            // them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        // @@ Page Body  @@


        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            // Output runs in this order: doctype and opening html, the head, opening body, the
            // form, a resource slice, the returl text, then a second resource slice. Each piece is
            // wrapped in a Begin/End tracing pair.
            object[] parameters = new object[5];
            parameters[0] = __w;
            parameters[1] = "/Login.aspx";
            parameters[2] = 606;
            parameters[3] = 27;
            parameters[4] = true;
            __PageInspector_BeginRenderTracing(parameters);
            __w.Write("\r\n<!DOCTYPE html>\r\n<html>\r\n");
            object[] parameters1 = new object[1];
            parameters1[0] = __w;
            __PageInspector_EndRenderTracing(parameters1);
            // Controls[0] is the head added first in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            object[] parameters2 = new object[5];
            parameters2[0] = __w;
            parameters2[1] = "/Login.aspx";
            parameters2[2] = 1609;
            parameters2[3] = 13;
            parameters2[4] = true;
            __PageInspector_BeginRenderTracing(parameters2);
            __w.Write("\r\n<body>\r\n\r\n\t");
            object[] parameters3 = new object[1];
            parameters3[0] = __w;
            __PageInspector_EndRenderTracing(parameters3);
            // Controls[1] is Form1, the second child added.
            parameterContainer.Controls[1].RenderControl(__w);
            object[] parameters4 = new object[5];
            parameters4[0] = __w;
            parameters4[1] = "/Login.aspx";
            parameters4[2] = 1685;
            parameters4[3] = 4241;
            parameters4[4] = true;
            __PageInspector_BeginRenderTracing(parameters4);
// Copies a block of body markup from the string resource installed by SetStringResourcePointer;
// the numeric arguments pick the part of that resource to write.
this.WriteUTF8ResourceString(__w, 1760, 4241, true);

;
            object[] parameters5 = new object[1];
            parameters5[0] = __w;
            __PageInspector_EndRenderTracing(parameters5);
            // This tracing pair wraps the returl output that follows, and is still given __w as
            // its writer.
            object[] parameters6 = new object[5];
            parameters6[0] = __w;
            parameters6[1] = "/Login.aspx";
            parameters6[2] = 5926;
            parameters6[3] = 93;
            parameters6[4] = false;
            __PageInspector_BeginRenderTracing(parameters6);

// Goes to Response rather than __w. ReturnUrl passes through ChatWebUtility.EncodeJScriptString before it
// reaches the page script; when the query has no ReturnUrl, QueryString gives null.
Response.Write("returl=" + SydeLio.ChatWebUtility.EncodeJScriptString(Request.QueryString["ReturnUrl"]));

;
            object[] parameters7 = new object[1];
            parameters7[0] = __w;
            __PageInspector_EndRenderTracing(parameters7);
            object[] parameters8 = new object[5];
            parameters8[0] = __w;
            parameters8[1] = "/Login.aspx";
            parameters8[2] = 6019;
            parameters8[3] = 2140;
            parameters8[4] = true;
            __PageInspector_BeginRenderTracing(parameters8);
// The second resource slice follows the returl text, again drawn from the static resource set in
// FrameworkInitialize.
this.WriteUTF8ResourceString(__w, 6001, 2140, true);

;
            object[] parameters9 = new object[1];
            parameters9[0] = __w;
            __PageInspector_EndRenderTracing(parameters9);
        }

        // @@ login_aspx  @@

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Installed before the tree and its render delegate exist, so the pointer is already
            // in place when __Render__control1 later copies from it.
            this.SetStringResourcePointer(global::ASP.login_aspx.__stringResource, 0);
            // Builds the head and form and installs the render delegate; the page draws nothing
            // before this call.
            this.__BuildControlTree(this);
            // Attached last, from the static list that the first constructor run wrapped.
            this.AddWrappedFileDependencies(global::ASP.login_aspx.__fileDependencies);
        }
        
        /// <summary>
        /// Gets the type hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed constant for this page type, different from the value both chat pages
            // return.
            return -1835000650;
        }
        
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="context">The context.</param>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // All request handling, including use of the tree built above, is left to the base
            // Page.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
