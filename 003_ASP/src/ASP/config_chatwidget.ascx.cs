/*
 * Serves a dashboard user control that lets the current customer set up a chat widget and shows
 * the embed script for it. OnInit loads the current account, its subsite root and customer id.
 * OnPreRender reads a script template from disk and fills in the site url base and the upper-cased
 * customer id. The render method then writes stored markup interleaved with these values, so it
 * relies on both OnInit and OnPreRender having run first. LoadConfig and SaveConfig are ajax
 * callbacks that move a ConfigParam between the page and SiteUtility, and SaveConfig normalises
 * the text fields before saving.
 */
using System;
using SydeLio;

namespace ASP {
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_chatwidget_ascx : global::SydeLioController {
        
        /// <summary>
        /// Set by the first constructor call, so the string resource is read once and then shared
        /// by every instance through __stringResource.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Holds the filled-in embed script built in OnPreRender and is null until that runs.
        /// </summary>
        public string TemplateCode {
            get {
                return _code;
            }
        }
        
        /// <summary>
        /// Resolved once when the class loads. It is null when the tracing helper type cannot be
        /// found, which turns the begin and end tracing calls into no-ops.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
        
        private string _siteid;
        
        private string subsitepath;
        
        private global::Account acc;
        
        private string _urlbase;
        
        private string _code;
        
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            this.Title = "Chat Widget";
            // acc.Customer is dereferenced here and again in OnPreRender.
            this.acc = global::SiteUtility.GetCurrentAccount(true);
            this.subsitepath = this.acc.Customer.GetSubsiteRoot(true);
            // _siteid and subsitepath are written into the page script by the render method.
            this._siteid = acc.Customer.CustomerId.ToString();
            // Registers this control so that the methods marked SydeLioAjaxMethod (LoadConfig,
            // SaveConfig, UploadFile) can be called back from the page.
            SydeLioAjax.Register(this);
        }
        
        protected override void OnPreRender(EventArgs e) {
            global::Customer c = this.acc.Customer;
            this._urlbase = global::SiteUtility.MakeUrlBase();
            string templatefile;
            // MapPath resolves this relative file name against the current request's directory.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(this.Server.MapPath("template_script1.txt"))) {
                templatefile = reader.ReadToEnd();
            }
            // This swap runs before placeholder substitution and replaces every occurrence of the
            // old page name in the template.
            templatefile = templatefile.Replace("chatbutton.aspx", "chatwidget.aspx");
            // For example, with a url base of U and a customer id text of abc, #URLBASE# becomes U
            // and #HCCID# becomes ABC.
            this._code = templatefile.Replace("#URLBASE#", this._urlbase).Replace("#HCCID#", c.CustomerId.ToString().ToUpper());
        }
        
        [SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam r = new ConfigParam();
            global::SiteUtility.LoadConfig(r);
            return r;
        }
        
        /// <summary>
        /// Returns null for null, empty or whitespace-only input, and otherwise the trimmed text.
        /// For example, "  5 " gives "5" and "   " gives null.
        /// </summary>
        private static string TrimToNull(string str) {
            if (string.IsNullOrEmpty(str)) {
                return null;
            }
            str = str.Trim();
            if ((str.Length == 0)) {
                return null;
            }
            return str;
        }
        
        /// <summary>
        /// Normalises a field in place and also clears it when it equals the default value, so a
        /// default is stored as null rather than as text. For example, " 0 " with default "0"
        /// becomes null.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        [SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult r = new ConfigResult();
            TrimToNull(ref param.WidgetStartPos, "");
            TrimToNull(ref param.WidgetPosition, "");
            // Offsets and padding treat "0" as unset, so an entered 0 is saved as null.
            TrimToNull(ref param.WidgetOffsetX, "0");
            TrimToNull(ref param.WidgetOffsetY, "0");
            TrimToNull(ref param.WidgetHoverOffsetX, "0");
            TrimToNull(ref param.WidgetHoverOffsetY, "0");
            TrimToNull(ref param.WidgetBodyPadding, "0");
            TrimToNull(ref param.WidgetOnlineImage, "");
            TrimToNull(ref param.WidgetOfflineImage, "");
            TrimToNull(ref param.WidgetOnlineImageUrl, "");
            TrimToNull(ref param.WidgetOfflineImageUrl, "");
            TrimToNull(ref param.WidgetHoverOnlineImage, "");
            TrimToNull(ref param.WidgetHoverOfflineImage, "");
            TrimToNull(ref param.WidgetHoverOnlineImageUrl, "");
            TrimToNull(ref param.WidgetHoverOfflineImageUrl, "");
            global::SiteUtility.SaveConfig(param);
            r.Ready = true;
            r.Message = "Your configuration has been successfully saved!";
            return r;
        }
        
        [SydeLioAjaxMethodAttribute()]
        public ConfigParam UploadFile() {
            ConfigParam r = new ConfigParam();
            return r;
        }
        
        private void ProcessFile(CuteWebUI.PersistedFile file, string name) {
            global::SiteUtility.UploadCustomizationFile((name + ".uploading.gif"), file.OpenStream());
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_chatwidget_ascx() {
            // On the first instance only, this loads the shared string resource that
            // FrameworkInitialize later points at.
            this.AppRelativeVirtualPath = "~/dashboard/config_chatwidget.ascx";
            if ((global::ASP.dashboard_config_chatwidget_ascx.__initialized == false)) {
                global::ASP.dashboard_config_chatwidget_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_chatwidget_ascx.__initialized = true;
            }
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(dashboard_config_chatwidget_ascx @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        #region ConfigParam
        /// <summary>
        /// Every widget setting is kept as a string, including offsets and flags. SaveConfig may
        /// turn blank or default ones into null before saving.
        /// </summary>
        [Serializable]
        public class ConfigParam {
            
            public string WidgetStartPos;
            
            public string WidgetPosition;
            
            public string WidgetOffsetX;
            
            public string WidgetOffsetY;
            
            public string WidgetHoverOffsetX;
            
            public string WidgetHoverOffsetY;
            
            public string WidgetBodyPadding;
            
            public string WidgetOnlineImage;
            
            public string WidgetOfflineImage;
            
            public string WidgetOnlineImageUrl;
            
            public string WidgetOfflineImageUrl;
            
            public string WidgetHoverOnlineImage;
            
            public string WidgetHoverOfflineImage;
            
            public string WidgetHoverOnlineImageUrl;
            
            public string WidgetHoverOfflineImageUrl;
            
            public string WidgetFixedMode;

            public string WidgetHideInline;
            public string WidgetHideWidget;

            public string WidgetOpenNewWindow;
            
            public ConfigParam() {
            }

        }
        #endregion
        
        #region ConfigResult
        /// <summary>
        /// Reply to SaveConfig, which sets only Ready and Message and leaves Field and ErrCode
        /// null.
        /// </summary>
        [Serializable]
        public class ConfigResult {

            public bool Ready;

            public string Field;

            public string ErrCode;

            public string Message;
            
            public ConfigResult() {
            }
        }
        #endregion

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the control at the shared resource from offset 0. The WriteUTF8ResourceString
            // calls in the render method then read slices of it by offset and length.
            this.SetStringResourcePointer(dashboard_config_chatwidget_ascx.__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        /// <summary>
        /// Writes the output by alternating slices of the stored resource with values set in OnInit
        /// and OnPreRender. Each piece is wrapped in begin and end tracing calls.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(3865)),
                        ((int)(2537)),
                        ((bool)(true))});
            this.WriteUTF8ResourceString(@__w, 451578, 2537, true);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(6402)),
                        ((int)(13)),
                        ((bool)(false))});
            // The url base is written without encoding.
            @__w.Write(this._urlbase);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(6415)),
                        ((int)(408)),
                        ((bool)(true))});
            this.WriteUTF8ResourceString(@__w, 454115, 408, true);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(6823)),
                        ((int)(37)),
                        ((bool)(false))});
            // The embed script is HTML-encoded so it appears as text instead of being parsed as
            // markup or run.
            @__w.Write(this.Server.HtmlEncode(this.TemplateCode));
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(6860)),
                        ((int)(28425)),
                        ((bool)(true))});
            this.WriteUTF8ResourceString(@__w, 454523, 28425, true);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(35285)),
                        ((int)(13)),
                        ((bool)(false))});
            // _siteid and subsitepath are written unencoded between the quotes of script string
            // literals. The closing quote and the next variable declaration come from the literal
            // written between them.
            @__w.Write(this._siteid);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(35298)),
                        ((int)(24)),
                        ((bool)(true))});
            @__w.Write("\";\r\n\tvar subsitepath = \"");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(35322)),
                        ((int)(17)),
                        ((bool)(false))});
            @__w.Write(this.subsitepath);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatwidget.ascx",
                        ((int)(35339)),
                        ((int)(18164)),
                        ((bool)(true))});
            this.WriteUTF8ResourceString(@__w, 482948, 18164, true);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        
        #region Enhanced Request Tracing
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // Looks the helper type up by assembly-qualified name without throwing. A missing type
            // yields a null MethodInfo.
            System.Type helperClass = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperClass != null)) {
                return helperClass.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Invokes the static helper with the given argument array only when it was found.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((__PageInspector_BeginRenderTracingMethod != null)) {
                __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            // Each begin call above is paired with this end call on the same writer.
            if ((__PageInspector_EndRenderTracingMethod != null)) {
                __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        #endregion
    }
}
