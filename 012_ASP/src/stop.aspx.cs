using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class install_stop : System.Web.UI.Page
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // On GET, the page redirects to init.aspx when no connection string is configured.
        // POST requests are not redirected and stay on this page.
        if (Request.HttpMethod == "GET")
        {
            string connstr = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];

            // Both a missing key and an empty value count as unconfigured, so clearing the value
            // in web.config re-enables setup just like removing the key.
            if (string.IsNullOrEmpty(connstr))
            {
                // Response.Redirect ends the response here.
                Response.Redirect("init.aspx");
            }
        }
    }
}
