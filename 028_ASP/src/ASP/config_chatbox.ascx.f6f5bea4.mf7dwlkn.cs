/*
 * Backs the dashboard chat-box settings page, where two upload controls take the online and
 * offline box images. Three Ajax-callable methods load, upload and save a ConfigParam of settings
 * through SiteUtility. Images take two steps: UploadFile stores each one under a .uploading.gif
 * name and returns "uploading" for it, and a later SaveConfig that carries that marker commits the
 * staged file to its final name and stores "upload" instead. OnInit caches the account, subsite
 * root and site id and sets the upload limits, and OnPreRender builds the embed snippet from
 * template_script1.txt. The render method mixes stored markup, both upload controls and the cached
 * values.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_chatbox_ascx : global::SydeLioController {
        
        /// <summary>
        /// Child 0 of this control, drawn through Controls[0]; UploadFile reads the online image
        /// from it.
        /// </summary>
        protected global::CuteWebUI.UploadPersistedFile upload_online;
        
        /// <summary>
        /// Child 1, drawn through Controls[1]; UploadFile reads the offline image from it.
        /// </summary>
        protected global::CuteWebUI.UploadPersistedFile upload_offline;
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private global::Account acc;
        
        private string _urlbase;
        
        /// <summary>
        /// Embed snippet filled in OnPreRender and returned by TemplateCode; it stays null until
        /// that step runs.
        /// </summary>
        private string _code;
        
        /// <summary>
        /// Settings passed between browser and server as a whole object through SiteUtility. In
        /// SaveConfig the three switches are stored as null when they equal "1", and the photo
        /// fields carry the markers "uploading" and "upload".
        /// </summary>
        [Serializable()]
        public class ConfigParam {
            
            public string BoxVisible;
            
            public string MonitorShowOffline;
            
            public string BoxTemplate;
            
            public string BoxOnlineCode;
            
            public string BoxOfflineCode;
            
            public string BoxOnlinePhoto;
            
            public string BoxOfflinePhoto;
            
            public string BoxOnlineTooltip;
            
            public string BoxOfflineTooltip;
            
            public string BoxMessage;
            
            public string ButtonOpenNewWindow;
            
            public ConfigParam() {
            }
        }
        
        /// <summary>
        /// Reply to SaveConfig, which sets only Ready and Message; Field and ErrCode stay null in
        /// this class.
        /// </summary>
        [Serializable()]
        public class ConfigResult {
            
            public bool Ready;
            
            public string Field;
            
            public string ErrCode;
            
            public string Message;
            
            public ConfigResult() {
            }
        }
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Chat Box";
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
            // Both controls get the same 200 KB limit and jpg, gif and png extensions. The
            // controls already exist at this point because FrameworkInitialize builds the tree
            // before OnInit runs.
            this.upload_online.ValidateOption.MaxSizeKB = 200;
            this.upload_online.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
            this.upload_offline.ValidateOption.MaxSizeKB = 200;
            this.upload_offline.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
        }
        
        protected override void OnPreRender(System.EventArgs e) {
            Customer customer = acc.Customer;
            // The render method writes _urlbase, so it depends on this step having run first.
            _urlbase = SiteUtility.MakeUrlBase();
            string v = null;
            // The template file next to this page is read again on every request that reaches
            // pre-render.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(Server.MapPath("template_script1.txt"))) {
                v = reader.ReadToEnd();
            }
            // The template targets chatbutton.aspx; this page points the same snippet at
            // chatbox.aspx instead.
            v = v.Replace("chatbutton.aspx", "chatbox.aspx");
            // #URLBASE# is replaced with the URL base and #HCCID# with the upper-cased customer
            // id; for example, an id whose text is "ab-12" is inserted as "AB-12".
            _code = v.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", customer.CustomerId.ToString().ToUpper());
        }
        
        public string TemplateCode {
            get {
                return _code;
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            // A fresh object is filled from the stored settings; any field the loader leaves alone
            // stays null.
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Returns null for null, empty or whitespace-only input and the trimmed text otherwise; "
        /// a " gives "a" and "   " gives null.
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
        /// Normalises in place and also drops a value equal to defval. With defval "1", " 1 "
        /// becomes null while "0" stays "0". With defval "" the comparison never matches, because
        /// the trimmed result is never empty.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult result = new ConfigResult();
            // The three switches become null when they hold their default "1"; the photo, code,
            // tooltip and message fields only lose blanks.
            TrimToNull(ref param.BoxVisible, "1");
            TrimToNull(ref param.MonitorShowOffline, "1");
            TrimToNull(ref param.BoxTemplate, "1");
            TrimToNull(ref param.BoxOnlinePhoto, "");
            TrimToNull(ref param.BoxOfflinePhoto, "");
            TrimToNull(ref param.BoxOnlineCode, "");
            TrimToNull(ref param.BoxOfflineCode, "");
            TrimToNull(ref param.BoxOnlineTooltip, "");
            TrimToNull(ref param.BoxOfflineTooltip, "");
            TrimToNull(ref param.BoxMessage, "");
            // This is the marker set by UploadFile: the staged image is moved to its final name
            // and the setting is changed to "upload".
            if ((param.BoxOnlinePhoto == "uploading")) {
                SiteUtility.CommitCustomizationFile("BoxOnlinePhoto.uploading.gif", "BoxOnlinePhoto.gif");
                param.BoxOnlinePhoto = "upload";
            }
            if ((param.BoxOfflinePhoto == "uploading")) {
                SiteUtility.CommitCustomizationFile("BoxOfflinePhoto.uploading.gif", "BoxOfflinePhoto.gif");
                param.BoxOfflinePhoto = "upload";
            }
            // Saving happens after the commits, so the stored photo settings already read "upload"
            // rather than "uploading".
            SiteUtility.SaveConfig(param);
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam UploadFile() {
            // Only the photo fields of the result are set, and only for controls holding a file;
            // "uploading" is the marker SaveConfig checks for.
            ConfigParam result = new ConfigParam();
            if ((this.upload_online.File != null)) {
                ProcessFile(this.upload_online.File, "BoxOnlinePhoto");
                result.BoxOnlinePhoto = "uploading";
                // The control's temporary copy is deleted after its content has been staged
                // through ProcessFile.
                this.upload_online.File.Delete();
            }
            if ((this.upload_offline.File != null)) {
                ProcessFile(this.upload_offline.File, "BoxOfflinePhoto");
                result.BoxOfflinePhoto = "uploading";
                this.upload_offline.File.Delete();
            }
            return result;
        }
        
        private void ProcessFile(CuteWebUI.PersistedFile file, string name) {
            // Stages the file under name + ".uploading.gif", for example
            // BoxOnlinePhoto.uploading.gif, which is the source name SaveConfig commits; the .gif
            // suffix is fixed whatever type was uploaded.
            SiteUtility.UploadCustomizationFile((name + ".uploading.gif"), file.OpenStream());
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_chatbox_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_chatbox.ascx";
            // The resource is read once for the type; later instances reuse the static copy.
            if ((global::ASP.dashboard_config_chatbox_ascx.__initialized == false)) {
                global::ASP.dashboard_config_chatbox_ascx.__stringResource = ((System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_chatbox_ascx.__initialized = true;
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
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::CuteWebUI.UploadPersistedFile __BuildControlupload_online() {
            global::CuteWebUI.UploadPersistedFile @__ctrl;
            
            #line 52 "~/dashboard/config_chatbox.ascx"
            @__ctrl = new global::CuteWebUI.UploadPersistedFile();
            
            #line default
            #line hidden
            
            #line 52 "~/dashboard/config_chatbox.ascx"
            this.upload_online = @__ctrl;
            
            #line default
            #line hidden
            
            #line 52 "~/dashboard/config_chatbox.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 52 "~/dashboard/config_chatbox.ascx"
            @__ctrl.ID = "upload_online";
            
            #line default
            #line hidden
            
            #line 52 "~/dashboard/config_chatbox.ascx"
            @__ctrl.InsertText = "Upload your own image";
            
            #line default
            #line hidden
            
            #line 52 "~/dashboard/config_chatbox.ascx"
            @__ctrl.InsertButtonID = "upload_ctl_online";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::CuteWebUI.UploadPersistedFile __BuildControlupload_offline() {
            global::CuteWebUI.UploadPersistedFile @__ctrl;
            
            #line 53 "~/dashboard/config_chatbox.ascx"
            @__ctrl = new global::CuteWebUI.UploadPersistedFile();
            
            #line default
            #line hidden
            
            #line 53 "~/dashboard/config_chatbox.ascx"
            this.upload_offline = @__ctrl;
            
            #line default
            #line hidden
            
            #line 53 "~/dashboard/config_chatbox.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 53 "~/dashboard/config_chatbox.ascx"
            @__ctrl.ID = "upload_offline";
            
            #line default
            #line hidden
            
            #line 53 "~/dashboard/config_chatbox.ascx"
            @__ctrl.InsertText = "Upload your own image";
            
            #line default
            #line hidden
            
            #line 53 "~/dashboard/config_chatbox.ascx"
            @__ctrl.InsertButtonID = "upload_ctl_offline";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(dashboard_config_chatbox_ascx __ctrl) {
            global::CuteWebUI.UploadPersistedFile @__ctrl1 = this.__BuildControlupload_online();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "~/dashboard/config_chatbox.ascx"
            // The add order makes upload_online Controls[0] and upload_offline Controls[1], and
            // the render method reads them by those indexes.
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            global::CuteWebUI.UploadPersistedFile @__ctrl2 = this.__BuildControlupload_offline();
            
            #line 1 "~/dashboard/config_chatbox.ascx"
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 1 "~/dashboard/config_chatbox.ascx"
 // Writes a block of stored UTF-8 markup, taken from the string resource by offset and length.
 WriteUTF8ResourceString(__w,118604,2522,true); 

#line default
#line hidden
#line 145 "~/dashboard/config_chatbox.ascx"
// The URL base computed in OnPreRender is written as it is, between stored markup blocks.
__w.Write(_urlbase);

#line default
#line hidden
#line 1 "~/dashboard/config_chatbox.ascx"
 WriteUTF8ResourceString(__w,121126,5649,true); 

#line default
#line hidden
            
            #line 215 "~/dashboard/config_chatbox.ascx"
            // The online upload control is drawn at this point inside the markup.
            parameterContainer.Controls[0].RenderControl(__w);
            
#line default
#line hidden
#line 1 "~/dashboard/config_chatbox.ascx"
 WriteUTF8ResourceString(__w,126775,2818,true); 

#line default
#line hidden
            
            #line 233 "~/dashboard/config_chatbox.ascx"
            // The offline upload control is drawn after the next markup block.
            parameterContainer.Controls[1].RenderControl(__w);
            
#line default
#line hidden
#line 1 "~/dashboard/config_chatbox.ascx"
 WriteUTF8ResourceString(__w,129593,16949,true); 

#line default
#line hidden
#line 422 "~/dashboard/config_chatbox.ascx"
// Site id and subsite path fill two quoted script variables; the literal between them closes the
// first quote and opens the second.
__w.Write(_siteid);

#line default
#line hidden
#line 423 "~/dashboard/config_chatbox.ascx"
__w.Write("\";\r\nvar subsitepath=\"");
#line default
#line hidden
#line 423 "~/dashboard/config_chatbox.ascx"
__w.Write(subsitepath);

#line default
#line hidden
#line 1 "~/dashboard/config_chatbox.ascx"
 // The last stored block continues the output directly after the subsite path.
 WriteUTF8ResourceString(__w,146542,13900,true); 

#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the resource-string writer at the copy loaded in the constructor, then builds
            // both upload controls and the render delegate.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
