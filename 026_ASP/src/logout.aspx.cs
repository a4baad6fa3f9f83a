/*
 * Signs the user out of forms authentication on load, then redirects to the default page. The
 * markup built in FrameworkInitialize is a titled head and an empty form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class logout : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        FormsAuthentication.SignOut();
        // Redirect with only a URL ends the response, so the markup built below is not sent on
        // this request.
        Response.Redirect("~/default.aspx");
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();

        Controls.Add(new LiteralControl("\r\n\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n"));
        Controls.Add(new LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n"));

        HtmlHead head = new HtmlHead("head");
        HtmlTitle title = new HtmlTitle();
        title.Text = "Live Chat";
        head.Controls.Add(title);
        Controls.Add(head);

        Controls.Add(new LiteralControl("\r\n<body>\r\n    "));

        form1 = new HtmlForm();
        form1.ID = "form1";
        form1.Controls.Add(new LiteralControl("\r\n    <div>\r\n    \r\n    </div>\r\n    "));
        Controls.Add(form1);

        Controls.Add(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
    }
}
