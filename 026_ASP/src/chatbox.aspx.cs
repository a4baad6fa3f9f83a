/*
 * Sets a plain-text content type and builds a fixed control tree after the base initialization: a
 * literal opening tag, a head control with ID Head1, then a literal empty body.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class chatbox : ChatApiPage
{
    protected HtmlHead Head1;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.ContentType = "text/plain";

        Controls.Add(new LiteralControl("\r\n\r\n<html>\r\n"));
        Head1 = new HtmlHead("head");
        Head1.ID = "Head1";
        Controls.Add(Head1);
        Controls.Add(new LiteralControl("\r\n<body>\r\n</body>\r\n</html>\r\n"));
    }
}
