/*
 * Drives the settings panel for an embedded chat invitation, with one photo uploader and
 * Ajax-attributed methods to load, save and upload. The invitation photo is staged in two steps.
 * UploadFile stores the uploaded file as InvitePhoto.uploading.gif and returns the marker
 * "uploading". When SaveConfig later receives that marker, it commits the staged file to
 * InvitePhoto.gif and stores "upload". SaveConfig also trims most fields, stores blanks and
 * defaults as null, and rejects non-integer offsets before anything is saved. FrameworkInitialize
 * builds the uploader before OnInit sets its limits.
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
    public class dashboard_config_embedinvitation_ascx : SydeLioController {
        
        /// <summary>
        /// Created in __BuildControlupload_photo. UploadFile reads its File, which is null when
        /// nothing has been uploaded.
        /// </summary>
        protected CuteWebUI.UploadPersistedFile upload_photo;
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private Account acc;
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
            // upload_photo already exists here because FrameworkInitialize builds the tree before
            // OnInit. It accepts jpg, gif and png files of at most 200 KB.
            this.upload_photo.ValidateOption.MaxSizeKB = 200;
            this.upload_photo.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            // Returns a new ConfigParam that SiteUtility.LoadConfig fills in place.
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Null or empty input gives null. Otherwise the value is trimmed, and input that is all
        /// whitespace gives null: "  7 " becomes "7".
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
        /// A trimmed value equal to defval is also cleared. With defval "" this never matches,
        /// since an empty result is already null.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult ret = new ConfigResult();
            // "0" is cleared for the template, offset, agent-photo and template flags, and "1" is
            // cleared for InvitePhoto. The fields with "" are only trimmed.
            TrimToNull(ref param.InviteTemplate, "0");
            TrimToNull(ref param.InviteStartPos, "");
            TrimToNull(ref param.InvitePosition, "");
            TrimToNull(ref param.InviteOffsetX, "0");
            TrimToNull(ref param.InviteOffsetY, "0");
            TrimToNull(ref param.InvitePhoto, "1");
            TrimToNull(ref param.InviteHeadline, "");
            TrimToNull(ref param.InviteMessage, "");
            TrimToNull(ref param.InviteUseAgentPhoto, "0");
            TrimToNull(ref param.InviteUseTemplate, "0");
            TrimToNull(ref param.TriggerUseTemplate, "0");
            // The parsed number is discarded; TryParse is used only to check that the text is an
            // int.
            int intOffsetY;
            // A null offset, from a blank or "0", skips the check. "-15" passes, while "1.5" or
            // "abc" stops here with Field set, Ready left false and nothing saved.
            if ((!string.IsNullOrEmpty(param.InviteOffsetX) 
                        && (int.TryParse(param.InviteOffsetX, out intOffsetY) == false))) {
                ret.Field = "InviteOffsetX";
                ret.Message = "Invalid offsetx value. Please enter an integer value.";
                return ret;
            }
            // Same rule for the vertical offset: a failure here also returns before SaveConfig, so
            // no setting is stored.
            if ((!string.IsNullOrEmpty(param.InviteOffsetY) 
                        && (int.TryParse(param.InviteOffsetY, out intOffsetY) == false))) {
                ret.Field = "InviteOffsetY";
                ret.Message = "Invalid InviteOffsetY value. Please enter an integer value.";
                return ret;
            }
            // This is the marker UploadFile returns. The staged image is committed under its final
            // name, and the setting becomes "upload" before it is stored.
            if ((param.InvitePhoto == "uploading")) {
                SiteUtility.CommitCustomizationFile("InvitePhoto.uploading.gif", "InvitePhoto.gif");
                param.InvitePhoto = "upload";
            }
            // The six fields not trimmed above, such as InviteSoundFile and the two timeouts, are
            // stored as received.
            SiteUtility.SaveConfig(param);
            ret.Ready = true;
            ret.Message = "Your configuration has been successfully saved!";
            return ret;
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam UploadFile() {
            ConfigParam ret = new ConfigParam();
            // With no uploaded file, the returned ConfigParam has every field null.
            if ((this.upload_photo.File != null)) {
                this.ProcessFile(this.upload_photo.File, "InvitePhoto");
                ret.InvitePhoto = "uploading";
                // The uploader's own copy is deleted after ProcessFile has passed its stream to
                // UploadCustomizationFile, so staging has to be complete by this point.
                this.upload_photo.File.Delete();
            }
            return ret;
        }
        
        private void ProcessFile(CuteWebUI.PersistedFile file, string name) {
            // The name "InvitePhoto" becomes "InvitePhoto.uploading.gif", the name SaveConfig
            // commits. The .gif suffix is added for every accepted extension.
            SiteUtility.UploadCustomizationFile((name + ".uploading.gif"), file.OpenStream());
        }
        
        /// <summary>
        /// Every invitation setting is a string, numbers and flags included, which is why
        /// SaveConfig parses the offsets itself.
        /// </summary>
        [System.Serializable()]
        public class ConfigParam {
            
            public string InviteTemplate;
            
            public string InviteStartPos;
            
            public string InvitePosition;
            
            public string InviteOffsetX;
            
            public string InviteOffsetY;
            
            public string InvitePhoto;
            
            public string InviteHeadline;
            
            public string InviteMessage;
            
            public string InviteSoundFile;
            
            public string InvitePlaySound;
            
            public string InviteShowTimeout;
            
            public string InviteHideTimeout;
            
            public string InviteAcceptTooltip;
            
            public string InviteRejectTooltip;
            
            public string InviteUseAgentPhoto;
            
            public string InviteUseTemplate;
            
            public string TriggerUseTemplate;
        }
        
        /// <summary>
        /// Ready is true only after a save. On an offset error, Field names the input, Message
        /// explains it, and ErrCode stays null.
        /// </summary>
        [System.Serializable()]
        public class ConfigResult {
            
            public bool Ready;
            
            public string Field;
            
            public string ErrCode;
            
            public string Message;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_config_embedinvitation_ascx() {
            // Only the first instance reads the string resource; later instances reuse the static
            // copy.
            this.AppRelativeVirtualPath = "~/dashboard/config_embedinvitation.ascx";
            if ((global::ASP.dashboard_config_embedinvitation_ascx.__initialized == false)) {
                global::ASP.dashboard_config_embedinvitation_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_embedinvitation_ascx.__initialized = true;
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
        private CuteWebUI.UploadPersistedFile __BuildControlupload_photo() {
            CuteWebUI.UploadPersistedFile __ctrl = new CuteWebUI.UploadPersistedFile();
            // The field is assigned first, so upload_photo and the child added to the tree are the
            // same instance.
            this.upload_photo = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "upload_photo";
            // Sets the button text to Upload and opens the uploader from the element with id
            // upload_ctl_photo. Size and type limits come later, in OnInit.
            __ctrl.InsertText = "Upload";
            __ctrl.InsertButtonID = "upload_ctl_photo";
            this.__PageInspector_SetTraceData(new object[] {
                        __ctrl,
                        null,
                        9884,
                        130,
                        false});
            return __ctrl;
        }
        
        /// <summary>
        /// The helper type is looked up without throwing, so a missing assembly gives null and the
        /// three tracing wrappers skip their calls.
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
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((dashboard_config_embedinvitation_ascx.__PageInspector_SetTraceDataMethod != null)) {
                dashboard_config_embedinvitation_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((dashboard_config_embedinvitation_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                dashboard_config_embedinvitation_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }

        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((dashboard_config_embedinvitation_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                dashboard_config_embedinvitation_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(dashboard_config_embedinvitation_ascx __ctrl) {
            // The uploader is the only parsed child, so __Render__control1 reaches it as
            // Controls[0].
            CuteWebUI.UploadPersistedFile __ctrl1 = this.__BuildControlupload_photo();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // After this, output comes from __Render__control1, which renders the uploader itself
            // between resource slices.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_embedinvitation.ascx",
                        3954,
                        5930,
                        true});
            // Writes a fixed slice of the string resource registered in FrameworkInitialize; the
            // offsets must match that resource.
            this.WriteUTF8ResourceString(__w, 142930, 5930, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            // The uploader is rendered between the two resource slices.
            parameterContainer.Controls[0].RenderControl(__w);
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_embedinvitation.ascx",
                        10014,
                        11057,
                        true});
            this.WriteUTF8ResourceString(__w, 148860, 11057, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_embedinvitation.ascx",
                        21071,
                        13,
                        false});
            // Written unescaped inside a double-quoted script string. The next literal closes it
            // and opens the string for subsitepath.
            __w.Write(_siteid);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_embedinvitation.ascx",
                        21084,
                        24,
                        true});
            __w.Write("\";\r\n\tvar subsitepath = \"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_embedinvitation.ascx",
                        21108,
                        17,
                        false});
            // subsitepath is written unescaped inside its script string.
            __w.Write(subsitepath);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_embedinvitation.ascx",
                        21125,
                        10141,
                        true});
            this.WriteUTF8ResourceString(__w, 159917, 10141, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Has to come before rendering, because every resource slice in the delegate is read
            // through this pointer.
            this.SetStringResourcePointer(global::ASP.dashboard_config_embedinvitation_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }

        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    }
}
