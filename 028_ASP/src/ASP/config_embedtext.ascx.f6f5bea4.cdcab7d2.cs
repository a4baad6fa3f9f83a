/*
 * Backs the dashboard page for custom text in embedded chat through two Ajax-callable methods that
 * load and save a ConfigParam whose LangItems array holds language entries. LoadConfig fills the
 * object through SiteUtility and then replaces LangItems with the list from
 * ConfigLangItem.LoadLangList. SaveConfig hands the object to SiteUtility and writes LangItems
 * separately when the array is present. OnInit caches the account, subsite root and site id, which
 * the render method writes into script tags and variables between stored markup blocks.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_embedtext_ascx : global::SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private global::Account acc;
        
        [Serializable()]
        public class ConfigParam {
            
            /// <summary>
            /// Language entries; when this is null, SaveConfig leaves the saved language list
            /// unchanged.
            /// </summary>
            public ConfigLangItem[] LangItems;
            
            public ConfigParam() {
            }
        }
        
        /// <summary>
        /// Reply to SaveConfig, which sets Ready and Message; Field and ErrCode are not set in this
        /// class.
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
        /// The cached subsitepath and _siteid are read by the render method, so they must be set
        /// here before rendering.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Embedded Chat Custom Text";
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            // Settings load first, and the language list then overwrites whatever LangItems held.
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
            // A null argument throws before anything is stored.
            if ((param == null)) {
                throw new System.ArgumentNullException("param");
            }
            // General settings are saved before the language list, so if SaveLangList throws, this
            // first save has already taken effect.
            SiteUtility.SaveConfig(param);
            // A missing array leaves the stored language list untouched instead of clearing it.
            if ((param.LangItems != null)) {
                ConfigLangItem.SaveLangList(param.LangItems);
            }
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_embedtext_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_embedtext.ascx";
            if ((global::ASP.dashboard_config_embedtext_ascx.__initialized == false)) {
                global::ASP.dashboard_config_embedtext_ascx.__stringResource = ((System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_embedtext_ascx.__initialized = true;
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
        private void __BuildControlTree(dashboard_config_embedtext_ascx __ctrl) {
            // This control has no child controls; the delegate produces all of its output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 1 "~/dashboard/config_embedtext.ascx"
 // Writes a block of stored UTF-8 markup, taken from the string resource by offset and length.
 WriteUTF8ResourceString(__w,484401,20354,true); 

#line default
#line hidden
#line 27 "~/dashboard/config_embedtext.ascx"
// The subsite path is the prefix of a script URL ending in /globalstringtable.aspx?forconfig=1,
// and config_lang.js is included after it.
__w.Write(subsitepath);

#line default
#line hidden
__w.Write("/globalstringtable.aspx?forconfig=1\"></script>\r\n\r\n<script type=\"text/javascript\" src=\"config_lang.js\"></script>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$('[data-toggle=\"tooltip\"]').tooltip();\r\n\r\n\tvar siteid = \"");
#line 41 "~/dashboard/config_embedtext.ascx"
// Site id and subsite path become quoted script variables; the literal between them closes one
// quote and opens the next.
__w.Write(_siteid);

#line default
#line hidden
#line 42 "~/dashboard/config_embedtext.ascx"
__w.Write("\";\r\n\tvar subsitepath = \"");
#line default
#line hidden
#line 42 "~/dashboard/config_embedtext.ascx"
__w.Write(subsitepath);

#line default
#line hidden
#line 1 "~/dashboard/config_embedtext.ascx"
 // The final stored block continues the output directly after the subsite path.
 WriteUTF8ResourceString(__w,504755,1509,true); 

#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the resource-string writer at the copy loaded in the constructor before the
            // render delegate is attached.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
