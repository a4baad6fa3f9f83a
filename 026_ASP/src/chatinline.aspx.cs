/*
 * Builds an empty html shell served as plain text, after the base page's own initialization has
 * run first.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SydeLio;

public class chatinline : ChatApiPage
{
    protected HtmlHead Head1;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.ContentType = "text/plain";

        Controls.Add(new LiteralControl("\r\n\r\n<html>\r\n"));
        // Head1 is added between the two literals, so it renders inside the html tag and before
        // the empty body.
        Head1 = new HtmlHead("head");
        Head1.ID = "Head1";
        Controls.Add(Head1);
        Controls.Add(new LiteralControl("\r\n<body>\r\n</body>\r\n</html>\r\n"));
    }
}
