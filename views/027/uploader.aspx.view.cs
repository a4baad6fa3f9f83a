using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The view of /webconsole/uploader.aspx (its markup is missing; the class is internal, so no markup
/// could inherit it): the fields the class names, in a form that the uploader posts when a file is chosen;
/// the page's path, which a markup page has, for the download link it makes (ResolveUrl).
/// </summary>
partial class webconsole_uploader_aspx
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        AppRelativeVirtualPath = "~/webconsole/uploader.aspx";
        Form1 = new HtmlForm { ID = "Form1" };
        Label_PictureUpload = new Label { ID = "Label_PictureUpload", Text = "Send a file to the visitor:" };
        uploader1 = new CuteWebUI.Uploader { ID = "uploader1" };
        result = new Label { ID = "result" };
        Controls.Add(new LiteralControl("<!DOCTYPE html>\r\n<html>\r\n<head><title>Send a file</title></head>\r\n<body>\r\n"));
        Controls.Add(Form1);
        Form1.Controls.Add(Label_PictureUpload);
        Form1.Controls.Add(new LiteralControl("<br />\r\n"));
        Form1.Controls.Add(uploader1);
        Form1.Controls.Add(new LiteralControl("<br />\r\n"));
        Form1.Controls.Add(result);
        Controls.Add(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
    }

    /// <summary>A file that was sent (filesendok) shows its result in the class "sent": the desktop client reads it.</summary>
    protected override void OnPreRender(System.EventArgs e)
    {
        base.OnPreRender(e);
        if (filesendok) result.CssClass = "sent";
    }
}
