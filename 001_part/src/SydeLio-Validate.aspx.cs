/*
 * Answers a request with the fixed plain-text marker SydeLioOnPremiseInstalled.
 * FrameworkInitialize builds a small HTML page tree, but OnLoad then writes the marker and ends
 * the response, so that page never reaches the client.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class update_sydelio_validate : System.Web.UI.Page
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // The tree is built here, before the load stage runs.
        BuildControlTree();
    }

    private void BuildControlTree()
    {
        InitializeCulture();

        Controls.Add(new LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));

        HtmlHead head = new HtmlHead("head");
        HtmlMeta contentType = new HtmlMeta();
        contentType.HttpEquiv = "Content-Type";
        contentType.Content = "text/html; charset=utf-8";
        head.Controls.Add(contentType);
        head.Controls.Add(new HtmlTitle());
        Controls.Add(head);

        Controls.Add(new LiteralControl("\r\n<body>\r\n\r\n\tFor Validating : This Domain Has Deployed The SydeLio Code\r\n\r\n</body>\r\n\r\n</html>\r\n"));
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        Response.ContentType = "text/plain";
        Response.Write("SydeLioOnPremiseInstalled");
        // Ending the response here skips rendering, so the body holds only the marker text.
        Response.End();
    }
}
