/*
 * Backs an agent-list demo panel. OnInit records the current account, its customer and the site
 * URL base, and UrlBase and HCCID expose these values. The control adds no child controls and sets
 * no render delegate of its own.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using System.Xml.XPath;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_chatapi_agent_demo_ascx : SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private Account acc;
        
        private Customer cust;
        
        private string _urlbase;
        
        public string UrlBase {
            get {
                return _urlbase;
            }
        }
        
        /// <summary>
        /// Reads cust directly, so OnInit must have run first; before that, cust is null and the
        /// getter throws NullReferenceException.
        /// </summary>
        public string HCCID {
            get {
                return cust.CustomerId.ToString();
            }
        }
        
        /// <summary>
        /// Fills every field that UrlBase and HCCID depend on, after the framework has initialized
        /// the control.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Agent List Demo";
            acc = SiteUtility.GetCurrentAccount(true);
            cust = acc.Customer;
            _urlbase = SiteUtility.MakeUrlBase();
            this.Response.AppendHeader("X-XSS-Protection", "0");
        }
        
        public string ClrVersion = "0";
        
        public bool IsNetFrameworkSupport;
        
        private string adminPwd = "admin";
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_chatapi_agent_demo_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/chatapi_agent_demo.ascx";
            // Only the first instance loads the string resource, here through the static overload
            // that takes the type; later instances reuse it.
            if ((global::ASP.dashboard_chatapi_agent_demo_ascx.__initialized == false)) {
                global::ASP.dashboard_chatapi_agent_demo_ascx.__stringResource = ReadStringResource(typeof(global::ASP.dashboard_chatapi_agent_demo_ascx));
                global::ASP.dashboard_chatapi_agent_demo_ascx.__initialized = true;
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
        private void __BuildControlTree(dashboard_chatapi_agent_demo_ascx __ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer is set even though this control writes no resource slices
            // itself.
            this.SetStringResourcePointer(global::ASP.dashboard_chatapi_agent_demo_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
