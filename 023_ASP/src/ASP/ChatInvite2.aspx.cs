/*
 * Returns JavaScript rather than HTML: the response type is set to text/javascript, and Render
 * writes script text directly instead of rendering the control tree. OnPreRender picks the invite
 * template number and loads the invite script file from disk, and Render then wraps that file
 * between a block that sets the accept and reject button texts and an init function that applies
 * the chosen template.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using SydeLio;

namespace ASP
{
    public class livechat2_chatinvite2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected HtmlHead headc;
        protected HtmlGenericControl htmlc;

        private SydeLioPortal _portal;

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            ContentType = "text/javascript";
            headc = new HtmlHead("head");
            headc.ID = "headc";
            htmlc = new HtmlGenericControl("html");
            htmlc.Visible = false;
            htmlc.ID = "htmlc";
            htmlc.Controls.Add(headc);
            Controls.Add(htmlc);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            _portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
        }

        /// <summary>
        /// A non-empty query-string value takes priority over the portal's stored property with the
        /// same name.
        /// </summary>
        public string GetSetting(string name)
        {
            string s = Request.QueryString[name];
            if (!string.IsNullOrEmpty(s))
            {
                return s;
            }

            return _portal.GetProperty(name);
        }

        private int tindex;
        private string invitescriptcode;

        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);

            // A missing or non-numeric InviteTemplate setting falls back to template 1.
            if (!int.TryParse(GetSetting("InviteTemplate"), out tindex))
            {
                tindex = 1;//default
            }
            string fn = "invite.js";
            // Reads the script file on every request, from the script folder under this page's
            // path.
            invitescriptcode = System.IO.File.ReadAllText(Server.MapPath("script/" + fn));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Each button text falls back in order: the invite-specific text, then the UI text,
            // then a fixed English default.
            writer.Write("\r\n\r\n   \t(function(){\t\t\r\n"
                + "   \t\tSydeLio.InviteAcceptText = SydeLio.TEXT_ACCEPTINVITE || SydeLio.TEXT_UI_ACCEPTINVITE || \"Chat Now\";\r\n"
                + "   \t\tSydeLio.InviteRejectText = SydeLio.TEXT_REJECTINVITE || SydeLio.TEXT_UI_REJECTINVITE || \"No Thanks\";\r\n"
                + "   \t})();\r\n\r\n\t");
            writer.Write(invitescriptcode);
            writer.Write("\r\n\r\n   \tSydeLio.InviteTemplateInit=function()\r\n"
                + "   \t{\r\n"
                + "   \t\tvar div=SydeLio.InviteTemplateDiv;\r\n"
                + "   \t\tif(!div||div.InviteTemplateInit)\r\n"
                + "   \t\t\treturn;\r\n\r\n"
                + "   \t\tdiv.InviteTemplateInit=true;\r\n"
                + "   \t\tdiv.style.display='';\r\n\r\n"
                + "   \t\tvar tindex=");
            writer.Write(tindex);
            writer.Write(";\r\n   \t\t\r\n"
                + "   \t\tSydeLio_InviteTemplate_Init(tindex,div);\r\n"
                + "   \t}\r\n"
                + "   \tSydeLio.InviteTemplateInit();\r\n\r\n   \t");
        }
    }
}
