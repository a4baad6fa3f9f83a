/*
 * Defines a dashboard control that builds no child controls, sets no render delegate and keeps no
 * fields beyond the shared string resource. Its only work is loading that resource once per type
 * and pointing the base class at it.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_integrationdemo_ascx : global::SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Only the base initialisation runs here; no account, title or Ajax registration is set
        /// up.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_integrationdemo_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_integrationdemo.ascx";
            // The resource is read by the first instance only; later instances reuse the static
            // copy.
            if ((global::ASP.dashboard_config_integrationdemo_ascx.__initialized == false)) {
                global::ASP.dashboard_config_integrationdemo_ascx.__stringResource = ((System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_integrationdemo_ascx.__initialized = true;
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
        
        /// <summary>
        /// Builds nothing: no child controls are added and no render delegate is attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(dashboard_config_integrationdemo_ascx __ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Setup runs in order: base setup first, then the resource pointer, then the empty
            // tree build.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
