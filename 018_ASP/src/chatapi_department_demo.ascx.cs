/*
 * Web user control that, during initialization, loads the current account and its customer and
 * builds a base URL, exposing the customer id and that URL as read-only strings for the markup.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    public class dashboard_chatapi_department_demo_ascx : SydeLioController
    {
        private Account acc;
        private Customer cust;
        private string _urlbase;
        public bool IsNetFrameworkSupport;
        public string ClrVersion = "0";
        private string adminPwd = "<admin-password>";

        public string UrlBase
        {
            get { return _urlbase; }
        }

        public string HCCID
        {
            // Reads cust, which OnInit sets; read before OnInit runs, cust is null and this
            // throws.
            get { return cust.CustomerId.ToString(); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Title = "Department List Demo";
            acc = SiteUtility.GetCurrentAccount(true);
            cust = acc.Customer;
            _urlbase = SiteUtility.MakeUrlBase();
            Response.AppendHeader("X-XSS-Protection", "0");
        }
    }
}
