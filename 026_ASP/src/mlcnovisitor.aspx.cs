/*
 * Serves a page that is never cached, with a titled head and an empty form, and reads the hccid
 * query value on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SydeLio;

public class mlcnovisitor : System.Web.UI.Page
{
	string _hccid;

    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // NoCache tells browsers and proxies to fetch the page fresh on each visit instead of
        // reusing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

		// _hccid is null when the query string has no hccid key.
		_hccid = Request.QueryString["hccid"];
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();

        Controls.Add(new LiteralControl("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));

        HtmlHead head = new HtmlHead("head");
        HtmlTitle title = new HtmlTitle();
        title.Text = "SydeLio Visitor";
        head.Controls.Add(title);
        Controls.Add(head);

        Controls.Add(new LiteralControl("\r\n<body style=\"\">\r\n    "));

        // form1 is added between the body literals, so it renders inside the body.
        form1 = new HtmlForm();
        form1.ID = "form1";
        Controls.Add(form1);

        Controls.Add(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
    }
}
