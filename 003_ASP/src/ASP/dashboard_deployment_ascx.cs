/*
 * Backs a deployment panel. OnInit fills the embed script from template_script1.txt with the URL
 * base and the upper-cased customer id. The control exposes that script, the customer and the
 * agent list as properties. Agents loads once per instance through SubsiteService and leaves out
 * login names that start with deleted_. The control adds no child controls.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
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
    public class dashboard_deployment_ascx : SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private Account acc;
        
        private Customer cust;
        
        private string _urlbase;
        
        private string _code;
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Deployment";
            acc = SiteUtility.GetCurrentAccount(true);
            cust = acc.Customer;
            _urlbase = SiteUtility.MakeUrlBase();
            string template;
            // The relative path resolves against the current request's folder, and the file is
            // read again for every instance.
            using (StreamReader reader = new StreamReader(this.Server.MapPath("template_script1.txt"))) {
                template = reader.ReadToEnd();
            }
            // Every #URLBASE# and #HCCID# is replaced, with an id of ab12 becoming AB12. Unlike
            // the chat link panel, chatbutton.aspx is not replaced, so the template's own target
            // stays.
            _code = template.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
            SydeLio.SydeLioAjax.Register(this);
        }
        
        public string UrlBase {
            get {
                return _urlbase;
            }
        }
        
        public string TemplateCode {
            get {
                return _code;
            }
        }
        
        public Customer Customer {
            get {
                return cust;
            }
        }
        
        private SydeLioAgent[] _agents;
        
        /// <summary>
        /// The first read caches the result in _agents, so the service is called at most once per
        /// instance.
        /// </summary>
        public SydeLioAgent[] Agents {
            get {
                if ((_agents == null)) {
                    SydeLioSubsite.SubsiteService ss = new SydeLioSubsite.SubsiteService();
                    string locale = null;
                    List<SydeLioAgent> list = new List<SydeLioAgent>();
                    foreach (SydeLioAgent a in ss.LoadAgents(locale)) {
                        // The match is case-sensitive: agent1 and deleted_agent2 give a one-entry
                        // array holding agent1.
                        if ((a.LoginName.StartsWith("deleted_") == false)) {
                            list.Add(a);
                        }
                    }
                    _agents = list.ToArray();
                }
                return _agents;
            }
        }
        
        public SydeLioAgent DefaultAgent {
            get {
                // Returns the first agent left after filtering. If every agent is filtered out,
                // the index throws IndexOutOfRangeException.
                return this.Agents[0];
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public int CheckInstalled() {
            // Returns the constant 1 on every call.
            return 1;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_deployment_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/deployment.ascx";
            if ((global::ASP.dashboard_deployment_ascx.__initialized == false)) {
                global::ASP.dashboard_deployment_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_deployment_ascx.__initialized = true;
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
        private void __BuildControlTree(dashboard_deployment_ascx __ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_deployment_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
