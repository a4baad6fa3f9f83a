/*
 * Outputs a bare HTML page with a doctype, a head titled template_design and an empty body, then
 * appends a script tag that loads livechat2.aspx in design API mode, passing along this request's
 * query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
	public class livechat2_design2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
	{
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();

			HtmlHead head = new HtmlHead("head");
			HtmlTitle title = new HtmlTitle();
			title.Controls.Add(new LiteralControl("template_design"));
			head.Controls.Add(title);

			Controls.Add(head);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n");
			writer.Write("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
			// Controls[0] is the head built in FrameworkInitialize, the only control added.
			Controls[0].RenderControl(writer);
			writer.Write("\r\n\r\n<body style=\"border: 1px; padding: 0px; margin: 0px;\"></body>\r\n\r\n\t\r\n");

			// The query is the text after the first '?' up to any second one, e.g. "/x?a=1?b=2"
			// gives "a=1".
			string[] urlparts = Request.RawUrl.Split(new char[]{'?'});
			string query = urlparts.Length > 1 ? urlparts[1] : "";
			// The query is HTML-encoded and appended after apimode=design&.
			Response.Write("<script src='livechat2.aspx?apimode=design&" + Server.HtmlEncode(query) + "'></script>");
		}
	}
}
