/*
 * Backs the dashboard page for mobile settings, whose only setting is MobileDisabled, loaded and
 * saved through SiteUtility by two Ajax-callable methods. SaveConfig trims the value and stores
 * null when it is blank, then reports success. OnInit caches the account, subsite root and site
 * id, and the render method writes the site id and subsite root into script variables between two
 * stored markup blocks.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_mobile_ascx : global::SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private global::Account acc;
        
        [Serializable()]
        public class ConfigParam {
            
            /// <summary>
            /// Text as sent by the page; SaveConfig stores it trimmed, or null when blank.
            /// </summary>
            public string MobileDisabled;
            
            public ConfigParam() {
            }
        }
        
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
        /// The site id and subsite path cached here are what the render method writes.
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
            // A fresh object is filled from the stored settings, and MobileDisabled stays null if
            // the loader does not set it.
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Maps null, empty and whitespace-only input to null and trims everything else; " x "
        /// gives "x".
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
        /// Called here with defval "", for which the equality test never matches, since the trimmed
        /// result is never an empty string.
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
            // This is the only normalisation before saving: " 1 " is saved as "1" and "  " as
            // null.
            TrimToNull(ref param.MobileDisabled, "");
            SiteUtility.SaveConfig(param);
            // Ready is true whenever SaveConfig returns without throwing; Field and ErrCode stay
            // null.
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_mobile_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_mobile.ascx";
            if ((global::ASP.dashboard_config_mobile_ascx.__initialized == false)) {
                global::ASP.dashboard_config_mobile_ascx.__stringResource = ((System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_mobile_ascx.__initialized = true;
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
        private void __BuildControlTree(dashboard_config_mobile_ascx __ctrl) {
            // No child controls exist; this delegate writes all of the output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 1 "~/dashboard/config_mobile.ascx"
 // Writes a block of stored UTF-8 markup, taken from the string resource by offset and length.
 WriteUTF8ResourceString(__w,558219,1528,true); 

#line default
#line hidden
#line 27 "~/dashboard/config_mobile.ascx"
// The site id is written directly after the first block; the next literal closes its quote and
// opens subsitepath.
__w.Write(_siteid);

#line default
#line hidden
#line 28 "~/dashboard/config_mobile.ascx"
__w.Write("\";\r\nvar subsitepath=\"");
#line default
#line hidden
#line 28 "~/dashboard/config_mobile.ascx"
__w.Write(subsitepath);

#line default
#line hidden
#line 1 "~/dashboard/config_mobile.ascx"
 // The second stored block continues directly after the subsite path.
 WriteUTF8ResourceString(__w,559747,980,true); 

#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the resource-string writer at the copy the constructor loaded before the
            // render delegate is attached.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
