/*
 * Backs the dashboard localization page through two Ajax-callable methods that load and save a
 * ConfigParam carrying an array of ConfigLangItem entries. Loading fills the object through
 * SiteUtility and then takes LangItems from ConfigLangItem.LoadLangList. Saving rejects a null
 * argument, stores the object and then stores the language list when present. OnInit caches the
 * account, subsite root and site id without setting a title, and the render method places those
 * values into a script URL and variables.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_localization_ascx : global::SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private global::Account acc;
        
        [Serializable()]
        public class ConfigParam {
            
            /// <summary>
            /// Language entries; a null array means SaveConfig does not touch the stored list.
            /// </summary>
            public ConfigLangItem[] LangItems;
            
            public ConfigParam() {
            }
        }
        
        /// <summary>
        /// Reply to SaveConfig, which fills Ready and Message and leaves Field and ErrCode null in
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
        
        /// <summary>
        /// The subsitepath and _siteid fields set here feed the render method.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            // LangItems set by the settings load is replaced by the list ConfigLangItem returns.
            SiteUtility.LoadConfig(param);
            param.LangItems = ConfigLangItem.LoadLangList().ToArray();
            return param;
        }
        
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
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult result = new ConfigResult();
            // The method throws on null before anything is saved.
            if ((param == null)) {
                throw new System.ArgumentNullException("param");
            }
            // Settings are stored before the language list, so a failure in SaveLangList comes
            // after this save has taken effect.
            SiteUtility.SaveConfig(param);
            // Without an array the language list is not rewritten.
            if ((param.LangItems != null)) {
                ConfigLangItem.SaveLangList(param.LangItems);
            }
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_localization_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_localization.ascx";
            if ((global::ASP.dashboard_config_localization_ascx.__initialized == false)) {
                global::ASP.dashboard_config_localization_ascx.__stringResource = ((System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_localization_ascx.__initialized = true;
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
        private void __BuildControlTree(dashboard_config_localization_ascx __ctrl) {
            // No child controls exist, so this delegate writes the whole output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 1 "~/dashboard/config_localization.ascx"
 // Writes a block of stored UTF-8 markup, taken from the string resource by offset and length.
 WriteUTF8ResourceString(__w,435414,20408,true); 

#line default
#line hidden
#line 27 "~/dashboard/config_localization.ascx"
// The subsite path prefixes the globalstringtable.aspx script URL, and config_lang.js is included
// after it.
__w.Write(subsitepath);

#line default
#line hidden
__w.Write("/globalstringtable.aspx?forconfig=1\"></script>\r\n\r\n<script type=\"text/javascript\" src=\"config_lang.js\"></script>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n$('[data-toggle=\"tooltip\"]').tooltip();\r\n\r\nvar siteid=\"");
#line 40 "~/dashboard/config_localization.ascx"
// The site id fills the quoted siteid variable; the next literal closes it and opens subsitepath.
__w.Write(_siteid);

#line default
#line hidden
#line 41 "~/dashboard/config_localization.ascx"
__w.Write("\";\r\nvar subsitepath=\"");
#line default
#line hidden
#line 41 "~/dashboard/config_localization.ascx"
__w.Write(subsitepath);

#line default
#line hidden
#line 1 "~/dashboard/config_localization.ascx"
 // The closing stored block follows the subsite path directly.
 WriteUTF8ResourceString(__w,455822,1405,true); 

#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer must be in place for the WriteUTF8ResourceString calls made by
            // the render delegate attached here.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
