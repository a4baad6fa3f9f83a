/*
 * Resolves the signed-in account and its customer when the control initializes, builds a URL base,
 * and exposes both through UrlBase and HCCID for the control's markup. The constructor reads the
 * shared string resource once per type. FrameworkInitialize attaches that resource before building
 * a control tree that adds no child controls.
 */
using System;
using System.Web.Profile;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using Newtonsoft.Json;

namespace ASP
{
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public
    class dashboard_chatapi_inline_demo_ascx : global::SydeLioController
    {
        private static bool @__initialized;
        private static object @__stringResource;
        Account acc;
        Customer cust;
        private string _urlbase;
        /// <summary>
        /// Set to false here and not changed by any code in this control.
        /// </summary>
        public bool IsNetFrameworkSupport = false;
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Title = "Set Embedded Chat Button and Chat Area Theme";

            // acc and cust are set only here, so UrlBase and HCCID hold real values only after
            // OnInit has run; reading HCCID earlier dereferences a null cust.
            acc = SiteUtility.GetCurrentAccount(true);
            this.cust = acc.Customer;

            this._urlbase = SiteUtility.MakeUrlBase();
            this.Response.AppendHeader("X-XSS-Protection", "0");
        }
        public string UrlBase { get { return _urlbase; } }
        /// <summary>
        /// Formats the customer id with ToString, so an id of 42 is returned as "42".
        /// </summary>
        public string HCCID { get { return cust.CustomerId.ToString(); } }
        public string ClrVersion = "0";
        private string adminPwd = "ADMIN_PASSWORD_PLACEHOLDER";

        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_chatapi_inline_demo_ascx()
        {
            this.AppRelativeVirtualPath = "~/dashboard/chatapi_inline_demo.ascx";
            // The static flag lets only the first instance read the string resource; every later
            // instance reuses the stored object.
            if ((global::ASP.dashboard_chatapi_inline_demo_ascx.@__initialized == false))
            {
                global::ASP.dashboard_chatapi_inline_demo_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.dashboard_chatapi_inline_demo_ascx.@__initialized = true;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_chatapi_inline_demo_ascx @__ctrl)
        {
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The resource pointer is attached before the tree is built, so any render step that
            // writes resource strings can find it.
            this.SetStringResourcePointer(global::ASP.dashboard_chatapi_inline_demo_ascx.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
