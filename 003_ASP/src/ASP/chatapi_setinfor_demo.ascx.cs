/*
 * Backs the dashboard control titled "Set Information". During OnInit it resolves the current
 * account and its customer and builds the URL base, which the UrlBase and HCCID properties then
 * expose. HCCID reads the customer cached in OnInit, so it works only after initialization has
 * run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web.UI;

namespace ASP
{
    [CompilerGlobalScopeAttribute]
    public class dashboard_chatapi_setinfor_demo_ascx : SydeLioController
    {
        Account acc;
        Customer cust;
        private string _urlbase;
        public bool IsNetFrameworkSupport = false;
        public string UrlBase
        {
            get { return _urlbase; }
        }
        public string HCCID
        {
            get
            {
                return this.cust.CustomerId.ToString();
            }
        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Title = "Set Information";

            this.acc = SiteUtility.GetCurrentAccount();
            this.cust = acc.Customer;

            _urlbase = SiteUtility.MakeUrlBase();

            Response.AppendHeader("X-XSS-Protection", "0");
        }

        public string ClrVersion = "0";
        string adminPwd = "admin";
    }
}
