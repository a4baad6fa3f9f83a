/*
 * Renders an agent dashboard panel that holds one photo uploader and writes a script block
 * carrying the customer id and the customization folder. It also exposes two Ajax-attributed
 * methods that stage an agent photo. FrameworkInitialize builds the uploader and sets the render
 * delegate. OnInit then fills _siteid and _folder, which __Render__control1 writes out later
 * between slices of the string resource. SavePhotoForAgent and CopyPhotoForAgent both write to the
 * same staging name, so whichever runs last decides the staged image. Tracing calls go through
 * reflection and do nothing when the helper type cannot be loaded.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_agents_ascx : SydeLioController {
        
        /// <summary>
        /// Set by __BuildControluploadphoto, so it refers to the same object as the rendered child;
        /// its File is null when nothing has been uploaded.
        /// </summary>
        protected CuteWebUI.UploadPersistedFile uploadphoto;
        
        /// <summary>
        /// Static state for the type: the first constructor reads the string resource into
        /// __stringResource and sets this flag, and later instances reuse that resource.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _folder;
        
        private string _siteid;
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Agents";
            SydeLio.SydeLioAjax.Register(this);
            // The account's Customer supplies both values. They are read once per instance here
            // and used only later, when __Render__control1 writes them into the script.
            Customer record = SiteUtility.GetCurrentAccount(true).Customer;
            _siteid = record.CustomerId.ToString();
            // Subsite root R and customer id X give R/Customization/Customer/X.
            _folder = (record.GetSubsiteRoot(true) + ("/Customization/Customer/" + record.CustomerId));
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public void SavePhotoForAgent(int agentid) {
            // With no uploaded file, nothing is staged and the call ends without error.
            if ((this.uploadphoto.File == null)) {
                return;
            }
            else {
                // The stream goes to a fixed staging name that CopyPhotoForAgent also writes, so a
                // later call to either method overwrites this one.
                SiteUtility.UploadCustomizationFile("AgentPhoto_uploading.png", this.uploadphoto.File.OpenStream());
                return;
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public void CopyPhotoForAgent(int agentid, int index) {
            // The relative path resolves against the current request's folder. For index 3 it
            // looks for images/AgentPhoto_3.png first, then images/AgentPhoto_3.gif.
            string serverpath = this.Server.MapPath(("images/AgentPhoto_" + (index + ".png")));
            if ((File.Exists(serverpath) == false)) {
                serverpath = this.Server.MapPath(("images/AgentPhoto_" + (index + ".gif")));
                // If neither the png nor the gif exists, the method returns without staging
                // anything.
                if ((File.Exists(serverpath) == false)) {
                    return;
                }
            }
            // FileShare.Read lets other readers keep the file open. The using block closes the
            // stream once UploadCustomizationFile returns, so the upload has to finish reading
            // inside that call.
            using (FileStream fs = new FileStream(serverpath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                SiteUtility.UploadCustomizationFile("AgentPhoto_uploading.png", fs);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_agents_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/agents.ascx";
            // Only the first instance calls ReadStringResource; every later instance skips
            // straight to the shared static result.
            if ((global::ASP.dashboard_agents_ascx.__initialized == false)) {
                global::ASP.dashboard_agents_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_agents_ascx.__initialized = true;
            }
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
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control2(CuteWebUI.UploaderValidateOption __ctrl) {
            // Limits the uploader to jpeg, jpg, gif and png files of at most 200 KB.
            __ctrl.AllowedFileExtensions = "jpeg,jpg,gif,png";
            __ctrl.MaxSizeKB = 200;
        }
        
        /// <summary>
        /// Looks up the tracing helper type by its full name with throwOnError false. If the
        /// assembly is missing, the result is null and every tracing wrapper below does nothing.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type t = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((t != null)) {
                return t.GetMethod(helperName);
            }
            else {
                return null;
            }
        }
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((dashboard_agents_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                dashboard_agents_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((dashboard_agents_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                dashboard_agents_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private CuteWebUI.UploadPersistedFile __BuildControluploadphoto() {
            CuteWebUI.UploadPersistedFile __ctrl = new CuteWebUI.UploadPersistedFile();
            // The field is assigned before any configuration, so uploadphoto and the child added
            // to the tree are the same instance.
            this.uploadphoto = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "uploadphoto";
            // Allows one file at a time, and the uploader is opened from the page element with id
            // divuploader.
            __ctrl.MultipleFilesUpload = false;
            __ctrl.InsertButtonID = "divuploader";
            this.__BuildControl__control2(__ctrl.ValidateOption);
            this.__PageInspector_SetTraceData(new object[] {
                        __ctrl,
                        null,
                        1875,
                        243,
                        false});
            return __ctrl;
        }
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((dashboard_agents_ascx.__PageInspector_SetTraceDataMethod != null)) {
                dashboard_agents_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(dashboard_agents_ascx __ctrl) {
            // The uploader is the only parsed child, which is why __Render__control1 can reach it
            // as Controls[0].
            CuteWebUI.UploadPersistedFile __ctrl1 = this.__BuildControluploadphoto();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // After this, output comes from __Render__control1, which has to render the uploader
            // itself at the right point.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/agents.ascx",
                        1272,
                        603,
                        true});
            // Writes a fixed slice of the string resource registered in FrameworkInitialize. The
            // offset and length must match that resource.
            this.WriteUTF8ResourceString(__w, 448670, 603, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            // The uploader is rendered here, between the two resource slices.
            parameterContainer.Controls[0].RenderControl(__w);
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/agents.ascx",
                        2118,
                        2303,
                        true});
            this.WriteUTF8ResourceString(__w, 449273, 2305, false);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/agents.ascx",
                        4421,
                        13,
                        false});
            // _siteid is written unescaped. The next literal starts by closing a double quote, so
            // the id sits inside a double-quoted script string.
            __w.Write(_siteid);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/agents.ascx",
                        4434,
                        29,
                        true});
            __w.Write("\";\r\n\tvar CustomizationFolder=");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/agents.ascx",
                        4463,
                        55,
                        false});
            // The value passes through EncodeJScriptString and gets no quotes of its own here, so
            // the encoder's output is used directly as the CustomizationFolder value.
            __w.Write(SydeLio.ChatWebUtility.EncodeJScriptString(_folder));
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/agents.ascx",
                        4518,
                        212,
                        true});
            // Fetches agents.ascx.xml synchronously, with the current time appended so cached
            // copies are not reused. It passes the XML to jsml.parse_xmldoc, turns on tooltips and
            // closes the script.
            __w.Write(";\r\n\r\n\tvar xh=jsml.xmlhttp();\r\n\txh.open(\"GET\",\"agents.ascx.xml?\"+new Date().getTime()" +
                    ",false);\r\n\txh.send(\"\");\r\n\tjsml.parse_xmldoc(xh.responseXML);\r\n\t" +
                    "\r\n    \r\n\t$(\'[data-toggle=\"tooltip\"]\').tooltip();\r\n\r\n</script" +
                    ">\r\n\r\n");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Has to come before rendering, because every WriteUTF8ResourceString call reads
            // through this pointer.
            this.SetStringResourcePointer(global::ASP.dashboard_agents_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }

        /// <summary>
        /// Resolved once during type initialization; each is null when the helper type or method is
        /// unavailable.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    }
}
