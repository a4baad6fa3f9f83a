/*
 * Prepares the dashboard agent console control. During OnInit it records the browser's CLR
 * version, decides whether the .NET Framework is supported, and builds the embed code that
 * TemplateCode returns. That code is read from template_script1.txt, resolved with Server.MapPath.
 * Its #URLBASE# and #HCCID# placeholders are then filled from the URL base and the current
 * customer's id.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web.UI;

namespace ASP
{
    [CompilerGlobalScopeAttribute]
    public class dashboard_deployconsole_ascx : SydeLioController
    {
        Account acc;
        Customer cust;
        private string _urlbase;
        public bool IsNetFrameworkSupport = false;
        private string _code;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Title = "Agent Console";

            this.acc = SiteUtility.GetCurrentAccount();
            this.cust = acc.Customer;

            int major = Request.Browser.ClrVersion.Major;
            ClrVersion = Request.Browser.ClrVersion.ToString();

            string userAgent = Request.ServerVariables["HTTP_USER_AGENT"];
            // Support is flagged when the CLR major version is 2 or more, or when the user agent
            // contains "NT 6". For example, CLR 1.1 with "Windows NT 6.1" counts as supported,
            // while CLR 0.0 with no user agent does not.
            if (major >= 2 || (userAgent != null && userAgent.Contains("NT 6")))
            {
                IsNetFrameworkSupport = true;
            }

            _urlbase = SiteUtility.MakeUrlBase();

            string str;
            // The using block closes the file before substitution. A missing template makes
            // StreamReader throw, and OnInit fails.
            using (StreamReader sr = new StreamReader(Server.MapPath("template_script1.txt")))
            {
                str = sr.ReadToEnd();
            }

            // Every occurrence of each placeholder is replaced, and the customer id is upper-cased
            // before insertion.
            _code = str.Replace("#URLBASE#", _urlbase)
                       .Replace("#HCCID#", this.cust.CustomerId.ToString().ToUpper());
            {
                var subsiteService = new SydeLioSubsite.SubsiteService();
                string subsiteId = null;
                foreach (var agent in subsiteService.LoadAgents(subsiteId))
                {
                    if (!agent.LoginName.StartsWith("deleted_"))
                    {
                        adminPwd = agent.Password;
                        adminName = agent.LoginName;
                        break;
                    }
                }
            }
        }

        public string TemplateCode
        {
            get
            {
                return _code;
            }
        }

        public string ClrVersion = "0";
        string adminName = "";
        string adminPwd = "";
    }
}
