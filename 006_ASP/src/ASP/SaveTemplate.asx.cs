/*
 * Turns chat HTML into a downloadable .htm file over up to three requests to this page. A request
 * without an input1 field renders an empty page with a hidden form. A post carrying input1 renders
 * that text HTML-encoded inside chat_messagelist, and a script posts the div's textContent back
 * with saveas=yes after 100 ms. That last post is answered in OnLoad as an attachment named by the
 * current time, and Response.End stops the page before Render runs.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Security.Cryptography;


namespace ASP
{
    public class livechat2_savetemplate_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Raw input1 form value, read in OnLoad and used by Render; null when the field is absent,
        /// which selects the empty page.
        /// </summary>
        string postedhtml;

        

        protected override void OnInit(EventArgs args)
        {
            base.OnInit(args);
        }
        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);

            postedhtml = Request.Form["input1"];

            // Needs both a POST and saveas=yes; a post without saveas falls through to Render.
            if (Request.HttpMethod == "POST" && Request.Form["saveas"] == "yes")
            {
                // SaveAs
                Response.AddHeader("Content-Disposition", "Attachment;Filename=\"" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".htm\"");
                Response.ContentType = "text/html";

                Response.Write("<html><title>Chat Log " + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "</title>");
                Response.Write("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>");

                Response.Write("<base href='" + global::ShareUtility.GetUrlString(Request).Substring(0, global::ShareUtility.GetUrlString(Request).LastIndexOf("/")) + "' />");
                
                Response.Write("<link rel='stylesheet' href='" + ResolveUrl("chatdialog2.css") + "' />");
                Response.Write("</head><body><div id=\"chat_messagelist\" style=\"padding: 8px\">");

                // Written as posted, so the file holds the chat as markup rather than as encoded
                // text.
                Response.Write(postedhtml);

                Response.Write("</div></body></html>");
                // Ends the response here so the page markup from Render is not appended to the
                // file.
                Response.End();
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("\r\n\r\n<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >\r\n<html>\r\n");
            writer.Write("<head><title>Chat Log\r\n\t\t");
            writer.Write(System.DateTime.Now);
            writer.Write("\r\n\t</title></head>");

            writer.Write("\r\n<base href='");
            writer.Write(global::ShareUtility.GetUrlString(Request).Substring(0, global::ShareUtility.GetUrlString(Request).LastIndexOf("/")));
            writer.Write("' />\r\n<link rel='stylesheet' href='");
            writer.Write(ResolveUrl("chatdialog2.css"));
            writer.Write("' />\r\n");

            if (postedhtml == null)
            {
                // Empty page, waiting for the chat html to be posted
                writer.Write("\r\n<body>\r\n\t<div id=\"chat_messagelist\" style=\"padding: 8px\">\r\n\t</div>\r\n\t<form id=\"form1\" method=\"post\" action=\"");
                writer.Write(HttpUtility.HtmlAttributeEncode(Request.RawUrl));
                writer.Write("\">\r\n\t\t<input name=\"input1\" type=\"hidden\">\r\n\t</form>\r\n</body>\r\n");
            }
            else
            {
                // Show the posted chat and post it back to be saved as a file
                writer.Write("\r\n<body>\r\n\t<form id=\"form1\" method=\"post\" action=\"");
                writer.Write(HttpUtility.HtmlAttributeEncode(Request.RawUrl));
                writer.Write("\">\r\n\t\t<input id='input1' name=\"input1\" type=\"hidden\">\r\n\t\t<input name=\"saveas\" value=\"yes\" type=\"hidden\">\r\n\t</form>\r\n\t<div id=\"chat_messagelist\" style=\"padding: 8px\">\r\n\t\t");
                // Encoding shows the markup as text, and the div's textContent then reads back the
                // original string, plus surrounding whitespace, for the save post.
                writer.Write(HttpUtility.HtmlEncode(postedhtml));
                writer.Write("\r\n\t</div>\r\n\r\n\t<script>\r\n\t\tsetTimeout(function()\r\n\t\t{\r\n\t\t\tdocument.getElementById(\"input1\").value=document.getElementById(\"chat_messagelist\").textContent;\r\n\t\t\tdocument.getElementById(\"form1\").submit();\r\n\t\t},100);\r\n\t</script>\r\n\r\n</body>\r\n");
            }

            writer.Write("\r\n</html>\r\n");
        }
    }
}
