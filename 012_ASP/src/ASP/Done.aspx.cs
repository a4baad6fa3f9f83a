/*
 * Renders the page shown after setup finishes, and sends visitors back to the setup page while no
 * connection string is configured. FrameworkInitialize builds the whole page from two fixed HTML
 * strings placed around an empty server form. On GET requests, OnInit reads the ConnectionString
 * app setting before anything renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Configuration;

namespace ASP
{
    public class install_done_aspx : System.Web.UI.Page
    {
        /// <summary>
        /// Server form created in FrameworkInitialize rather than from markup, so it is null until
        /// that method runs.
        /// </summary>
        protected HtmlForm Form1;

        /// <summary>
        /// Ends with an open body tag, so the form added right after it becomes the first element
        /// inside the body.
        /// </summary>
        private const string HeadHtml = @"
<!DOCTYPE html>
<html>
<head>
    <meta charset=""utf-8"" />
    <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
    <meta name=""viewport"" content=""width=device-width, initial-scale=1"" />
    <title>SydeLio Enterprise</title>
    <link rel=""stylesheet"" href=""/assets/plugins/bootstrap/css/bootstrap.min.css"" />
    <link rel=""stylesheet"" href=""/jscss/jumbotron-narrow.css"" />
</head>
<body>
    ";

        /// <summary>
        /// Closes the body and html elements that HeadHtml opens, so it must be the last control
        /// added.
        /// </summary>
        private const string BodyHtml = @"
    <div class=""container"">
        <div class=""header clearfix"">
            <nav>
                <ul class=""nav nav-pills pull-right"">
                    <li role=""presentation"" class=""active""><a href=""#"">Home</a></li>
                    <li role=""presentation""><a href=""/mlclinkdemo.aspx"">Examples</a></li>
                    <li role=""presentation""><a href=""/dashboard"">Dashboard</a></li>
                    <li role=""presentation""><a href=""http://vendor.example/pricing.aspx"" target=""_blank"">Pricing</a></li>
                </ul>
            </nav>
            <h3 class=""text-muted"">SydeLio Enterprise</h3>
        </div>
        <div class=""jumbotron"">
            <h2>Installation Completed!</h2>
            <p>&nbsp;</p>
            <div class=""text-left"">
                <p>You're all done! Please delete the /install/ folder.</p>
                <p>If you want to run the installer again, please modify web.config and remove the tag for key='ConnectionString'. Run SydeLio installer by accessing the URL (<a href=""/install/init.aspx"">/install/init.aspx</a>) in a web browser.</p>
            </div>
            <p>
                <a href=""/"" class=""btn btn-md btn-primary"">Back To Home Page </a>
            </p>
        </div>
        <footer class=""footer"">
            <p>
                Need help with the Installation? <a href=""http://vendor.example/submit-a-ticket.aspx"" target=""_blank"" style=""text-decoration: none"">Contact SydeLio Team for Help</a>
            </p>
        </footer>
    </div>
</body>
</html>
";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            Controls.Add(new LiteralControl(HeadHtml));

            Form1 = new HtmlForm();
            Form1.ID = "Form1";
            // Stops the browser from posting the page back if a submit is triggered.
            Form1.Attributes["onsubmit"] = "return false";
            Controls.Add(Form1);

            Controls.Add(new LiteralControl(BodyHtml));
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Only GET requests are checked. A missing or empty setting means setup never
            // completed, so the visitor goes to init.aspx, which the browser resolves relative to
            // this page's folder.
            if (Request.HttpMethod == "GET")
            {
                string connstr = ConfigurationManager.AppSettings["ConnectionString"];

                if (string.IsNullOrEmpty(connstr))
                {
                    Response.Redirect("init.aspx");
                    return;
                }
            }


        }
    }
}
