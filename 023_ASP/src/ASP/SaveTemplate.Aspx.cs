/*
 * Turns chat HTML posted by the browser into a downloadable .htm chat log over two round trips.
 * Without an input1 field, render writes an empty message list and a hidden form with an input1
 * field. Once input1 is posted without saveas, render echoes the HTML-encoded content back in a
 * form that also carries saveas=yes and submits itself after 100 ms. That second post is caught in
 * OnLoad, which writes a complete HTML document under a timestamped attachment name and ends the
 * response before the normal render runs; postedhtml carries the state between OnLoad and render.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class livechat2_savetemplate_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Null when input1 was not posted, and that null selects the first branch in
        /// __Render__control1.
        /// </summary>
        private string postedhtml;

        protected override void OnInit(EventArgs args)
        {
            base.OnInit(args);
        }



        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);


            postedhtml = Request.Form["input1"];

            // Both checks are needed: the first POST carries input1 but no saveas, so it falls
            // through to the normal render that re-posts with saveas=yes.
            if (Request.HttpMethod == "POST" && Request.Form["saveas"] == "yes")
            {
                // The file name is the current local time as yyyyMMddHHmmss, so a save at 14:05:20
                // yields a name ending in 140520.htm.
                Response.AddHeader("Content-Disposition", "Attachment;Filename=\"" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".htm\"");
                Response.ContentType = "text/html";
                Response.Write("<html><title>Chat Log " + DateTime.Now.ToString("yyyyMMddHHmmss") + "</title>");
                Response.Write("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>");
                // The base href is the string from ShareUtility.GetUrlString cut just before its
                // last slash, e.g. a/b/page.aspx becomes a/b, so relative links in the saved log
                // resolve against that folder.
                Response.Write("<base href='" + ShareUtility.GetUrlString(Request).Substring(0, ShareUtility.GetUrlString(Request).LastIndexOf("/")) + "' />");
                Response.Write("<link rel='stylesheet' href='" + this.ResolveUrl("chatdialog2.css") + "' />");
                Response.Write("</head><body><div id=\"chat_messagelist\" style=\"padding: 8px\">");
                Response.Write(postedhtml);
                Response.Write("</div></body></html>");

                // Ending here stops the page before its render method runs, which would otherwise
                // append the form markup after the saved document.
                Response.End();
            }


        }

        private void __BuildControlTree(livechat2_savetemplate_aspx __ctrl)
        {
            this.InitializeCulture();

            HtmlHead head = new HtmlHead("head");
            HtmlTitle title = new HtmlTitle();
            // The title text comes from __RenderTitle, and the head itself is drawn as Controls[0]
            // inside the main render method.
            title.SetRenderMethodDelegate(new RenderMethod(this.__RenderTitle));
            head.Controls.Add(title);
            __ctrl.Controls.Add(head);

            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }

        private void __RenderTitle(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("Chat Log\r\n\t\t");
            __w.Write(DateTime.Now);
            __w.Write("\r\n\t");
        }

        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n\r\n<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >\r\n<html>\r\n");
            // Depends on the head added in __BuildControlTree being the page's first child
            // control.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n<base href='");
            __w.Write(ShareUtility.GetUrlString(Request).Substring(0, ShareUtility.GetUrlString(Request).LastIndexOf("/")));
            __w.Write("' />\r\n<link rel='stylesheet' href='");
            __w.Write(this.ResolveUrl("chatdialog2.css"));
            __w.Write("' />\r\n");
            if (postedhtml == null)
            {
                __w.Write("\r\n<body>\r\n\t<div id=\"chat_messagelist\" style=\"padding: 8px\">\r\n\t</div>\r\n\t<form id=\"form1\" method=\"post\" action=\"");
                __w.Write(Request.RawUrl);
                __w.Write("\">\r\n\t\t<input name=\"input1\" type=\"hidden\">\r\n\t</form>\r\n</body>\r\n");
            }
            else
            {
                __w.Write("\r\n<body>\r\n\t<form id=\"form1\" method=\"post\" action=\"");
                __w.Write(Request.RawUrl);
                __w.Write("\">\r\n\t\t<input id='input1' name=\"input1\" type=\"hidden\" value=\"");
                // Encoded so the posted markup survives as an attribute value; the browser decodes
                // it back when the form is submitted again.
                __w.Write(HttpUtility.HtmlEncode(postedhtml));
                __w.Write("\">\r\n\t\t<input name=\"saveas\" value=\"yes\" type=\"hidden\">\r\n\t</form>\r\n\t<div id=\"chat_messagelist\" style=\"padding: 8px\">\r\n\t\t");
                // The 100 ms timer re-submits form1 with saveas=yes, which OnLoad answers with the
                // attachment.
                __w.Write("\r\n\t</div>\r\n\r\n\t<script>\r\n\t\tsetTimeout(function()\r\n\t\t{\r\n\t\t\tdocument.getElementById(\"form1\").submit();\r\n\t\t},100);\r\n\t</script>\r\n\r\n</body>\r\n");
            }
            __w.Write("\r\n</html>\r\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }

        public override int GetTypeHashCode()
        {
            return -1791202722;
        }

        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

    }
}
