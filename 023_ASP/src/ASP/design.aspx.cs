/*
 * Emits a bare HTML page for design mode: a doctype, the head built in FrameworkInitialize, an
 * empty body, and a script tag that loads livechat2.aspx with apimode=design plus this page's own
 * query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using SydeLio;

namespace ASP
{
    public class livechat2_design2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            var head = new HtmlHead("head");
            var title = new HtmlTitle();
            title.Controls.Add(new LiteralControl("template_design"));
            head.Controls.Add(title);
            Controls.Add(head);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            // Controls[0] is the head added in FrameworkInitialize; it is the only control added
            // there.
            Controls[0].RenderControl(writer);
            writer.Write("\r\n\r\n<body style=\"border: 1px; padding: 0px; margin: 0px;\"></body>\r\n\r\n\t\r\n");

            // Everything after the first '?' in the raw URL is passed on, or an empty string when
            // there is no query, and it is HTML-encoded before being placed in the src attribute.
            string[] urlParts = Request.RawUrl.Split('?');
            string query = urlParts.Length > 1 ? urlParts[1] : "";
            Response.Write("<script src='livechat2.aspx?apimode=design&" + Server.HtmlEncode(query) + "'></" + "script>");
        }
    }
}
