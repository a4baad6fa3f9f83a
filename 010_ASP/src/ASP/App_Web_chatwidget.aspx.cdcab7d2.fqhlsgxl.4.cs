/*
 * Produces the chatwidget.aspx response as three children added in a set order: an opening html
 * literal, an HtmlHead also stored in Head1, and a literal with an empty body and closing tag. The
 * first constructor run reads the string resource and the page's own file dependency into static
 * fields that every later instance reuses. FrameworkInitialize applies those fields on either side
 * of the tree build, and ProcessRequest only calls the base class. A reflection-loaded trace
 * helper receives each built control when it is available and is skipped otherwise.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// chatwidget_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class chatwidget_aspx : global::ChatApiPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Head1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        /// <summary>
        /// Shared across all instances because it is static. Only the first constructor run to find
        /// it false fills the two fields below, and later instances reuse their values.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Filled from ReadStringResource once, then handed to SetStringResourcePointer on every
        /// FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        /// <summary>
        /// Initialize a new instance of <see cref="chatwidget_aspx"/> class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        public chatwidget_aspx() {
            string[] dependencies;
            // Each page object needs its own virtual path, so this line runs for every instance,
            // unlike the static setup below it.
            this.AppRelativeVirtualPath = "~/chatwidget.aspx";
            if ((global::ASP.chatwidget_aspx.__initialized == false)) {
                global::ASP.chatwidget_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/chatwidget.aspx";
                // One dependency, this page's own file, wrapped here once and attached per request
                // in FrameworkInitialize.
                global::ASP.chatwidget_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.chatwidget_aspx.__initialized = true;
            }
            // The value is in seconds: 30000000 / 86400 comes to roughly 347 days per request.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Cast, not converted: any other profile type throws InvalidCastException, and
                // null passes through as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        // @@ Page   @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control2() {

            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl(@"

<html>
");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            // Slot 1 is never set and stays null; the numeric slots go to the helper without
            // interpretation.
            parameters[2] = 73;
            parameters[3] = 12;
            parameters[4] = true;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        /// <summary>
        /// Both lookups fail quietly: GetType with throwOnError false returns null for a missing
        /// assembly, and GetMethod returns null for an unknown name.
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
            // With no helper the call is skipped, so building the page never depends on the trace
            // assembly being present. Invoke receives a null target because the method is static.
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Looked up once, when the type is initialized; all builders here share this MethodInfo.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        // @@ Page.head.@  @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            // The field is set to the same instance that is added to the tree, so Head1 and the
            // page's first HtmlHead child stay one object.
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 85;
            parameters[3] = 41;
            parameters[4] = false;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page <html>@@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control3() {

            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl(@"
<body>
</body>
</html>
");
            object[] parameters = new object[5];
            parameters[0] = @__ctrl;
            parameters[2] = 126;
            parameters[3] = 28;
            parameters[4] = true;
            __PageInspector_SetTraceData(parameters);

            return @__ctrl;
        }

        // @@ Page <!DOCTYPE   @@


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        private void __BuildControlTree(global::ASP.chatwidget_aspx @__ctrl) {
            // The content type is fixed before culture setup and before any child control is
            // created.
            @__ctrl.ContentType = "text/plain";
            this.InitializeCulture();

            global::System.Web.UI.LiteralControl @__ctrl1;

            @__ctrl1 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Order of insertion is the order of output here, because no render delegate replaces
            // the default child rendering.
            @__parser.AddParsedSubObject(@__ctrl1);

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl2;

            @__ctrl2 = this.__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl2);

            global::System.Web.UI.LiteralControl @__ctrl3;

            @__ctrl3 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl3);
        }

        // @@ chatwidget_aspx  @@

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource from the first constructor run goes in at offset 0 before any control
            // is built.
            this.SetStringResourcePointer(global::ASP.chatwidget_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            // Called after the tree is complete, using the static list from the constructor.
            this.AddWrappedFileDependencies(global::ASP.chatwidget_aspx.__fileDependencies);
        }
        
        /// <summary>
        /// Gets the type hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns one fixed constant for every instance; chatinline_aspx returns the same
            // number.
            return -153409166;
        }
        
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="context">The context.</param>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
