/*
 * Serves a login page and a LoginAs method that Page_Init registers for ajax calls. LoginAs signs
 * in through MainsiteUtility and turns any reported error into an exception. After a successful
 * sign-in it answers Admin or OK, based on the agent's admin flag. FrameworkInitialize builds the
 * head and the form, and Render writes them in that order, then appends the encoded ReturnUrl
 * value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SydeLio;

public class login : System.Web.UI.Page
{
    protected HtmlForm Form1;

    protected void Page_Init(object sender, EventArgs e)
    {
        // Must run at init so the SydeLioAjax call for LoginAs can be dispatched to this page.
        SydeLioAjax.Register(this);
    }

    [SydeLioAjaxMethodAttribute()]
    public string LoginAs(string loginName, string password)
    {
        string error;
        MainsiteUtility.LoginAs(loginName, password, out error);
        // A non-null error means the sign-in failed; throwing stops here, so no agent lookup
        // happens for a rejected login.
        if (error != null)
        {
            throw new Exception(error);
        }

        SydeLioPortal Portal = SubsiteUtility.GetCurrentPortal();
        // The agent is looked up under the login name just accepted, and its IsAdmin flag picks
        // which of the two replies is returned.
        var agent = Portal.GetAgentWithCache(loginName, false);
        if (agent.IsAdmin)
        {
            return "Admin";
        }
        return "OK";
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();

        HtmlHead head = new HtmlHead("head");

        HtmlMeta charset = new HtmlMeta();
        charset.Attributes["charset"] = "utf-8";
        head.Controls.Add(charset);

        HtmlMeta contentType = new HtmlMeta();
        contentType.Attributes["http-equiv"] = "Content-Type";
        contentType.Content = "text/html; charset=utf-8";
        head.Controls.Add(contentType);

        HtmlMeta viewport = new HtmlMeta();
        viewport.Name = "viewport";
        viewport.Content = "width=device-width, initial-scale=1";
        head.Controls.Add(viewport);

        HtmlTitle title = new HtmlTitle();
        title.Text = "SydeLio Login";
        head.Controls.Add(title);

        // Stylesheets are linked in this order, so a later sheet wins over an earlier one on rules
        // of equal specificity.
        head.Controls.Add(CreateStylesheet("/assets/plugins/bootstrap/css/bootstrap.min.css"));
        head.Controls.Add(CreateStylesheet("/assets/css/social.core.css"));
        head.Controls.Add(CreateStylesheet("/assets/css/social.admin.css"));
        head.Controls.Add(CreateStylesheet("/assets/css/font-awesome/font-awesome.css"));
        head.Controls.Add(CreateStylesheet("/assets/css/themes/admin/facebook.css"));
        head.Controls.Add(CreateStylesheet("/assets/css/layouts/login2.css"));
        Controls.Add(head);

        Form1 = new HtmlForm();
        Form1.ID = "Form1";
        // Returning false from onsubmit blocks the browser's own submit, so this form never makes
        // a normal postback.
        Form1.Attributes["onsubmit"] = "return false";
        Controls.Add(Form1);
    }

    HtmlLink CreateStylesheet(string href)
    {
        HtmlLink link = new HtmlLink();
        link.Href = href;
        link.Attributes["rel"] = "stylesheet";
        return link;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        writer.Write("\r\n<!DOCTYPE html>\r\n<html>\r\n");
        // Controls[0] is the head and Controls[1] the form, by the order FrameworkInitialize added
        // them; changing those adds changes what is rendered here.
        Controls[0].RenderControl(writer);
        writer.Write("\r\n<body>\r\n\r\n\t");
        Controls[1].RenderControl(writer);
        // ReturnUrl is passed through EncodeJScriptString before being written out after the form; it may
        // be null when absent.
        Response.Write("returl=" + SydeLio.ChatWebUtility.EncodeJScriptString(Request.QueryString["ReturnUrl"]));
    }
}
