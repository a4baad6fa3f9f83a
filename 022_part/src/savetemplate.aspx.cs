/*
 * Turns a posted chat transcript into a downloadable HTML file. When a POST carries saveas=yes,
 * the HTML from input1 is wrapped in a standalone page, sent as an attachment named by the current
 * timestamp, and the response ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class livechat2_savetemplate_aspx : System.Web.UI.Page
{
    /// <summary>
    /// Set from input1 on every load, not only when a save is requested.
    /// </summary>
    protected string postedhtml = null;
    
    protected override void OnInit(EventArgs args)
    {
        base.OnInit(args);
    }
    protected override void OnLoad(EventArgs args)
    {
        base.OnLoad(args);
        postedhtml = Request.Form["input1"];
        if (Request.HttpMethod == "POST" && Request.Form["saveas"] == "yes") {
            Response.AddHeader("Content-Disposition", "Attachment;Filename=\"" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".htm\"");
            Response.ContentType = "text/html";
            Response.Write("<html><title>Chat Log " + DateTime.Now.ToString("yyyyMMddHHmmss") + "</title>");
            Response.Write("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>");
            // Example: a request URL ending in /chat/savetemplate.aspx gives a base ending in
            // /chat, with no trailing slash. Links in the saved file resolve against this base
            // instead of the file's own location.
            Response.Write("<base href='" + ShareUtility.GetUrlString(Request).Substring(0, ShareUtility.GetUrlString(Request).LastIndexOf("/")) + "' />");
            Response.Write("<link rel='stylesheet' href='" + ResolveUrl("chatdialog2.css") + "' />");
            Response.Write("</head><body><div id=\"chat_messagelist\" style=\"padding: 8px\">");
            Response.Write(postedhtml);
            Response.Write("</div></body></html>");
            // Response.End stops the page here, so none of the page's own markup follows the
            // generated document.
            Response.End();
        }
    }
}
