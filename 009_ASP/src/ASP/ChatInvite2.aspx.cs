/*
 * Serves a JavaScript response rather than HTML: the page sets its content type to script, loads
 * the portal in OnInit, works out an invite template index and reads script/invite.js in
 * OnPreRender, then Render writes a fixed prefix, the file text and an init function with the
 * index embedded. Because GetSetting falls back to _portal, OnInit has to run before OnPreRender,
 * which the page lifecycle gives.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using SydeLio;

namespace ASP
{
	public class livechat2_chatinvite2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
	{
		protected HtmlHead headc;
		protected HtmlGenericControl htmlc;

		global::SydeLioPortal _portal;

		private int tindex;
		private string invitescriptcode;

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			// The response is run by the browser as script, so Render writes only JavaScript.
			ContentType = "text/javascript";

			htmlc = new HtmlGenericControl("html");
			// The html wrapper is hidden and Render never renders child controls, so none of this
			// markup reaches the output.
			htmlc.Visible = false;
			htmlc.ID = "htmlc";

			headc = new HtmlHead("head");
			headc.ID = "headc";
			htmlc.Controls.Add(headc);

			Controls.Add(htmlc);
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			_portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
		}

		public string GetSetting(string name)
		{
			// A non-empty query-string value overrides the portal property, e.g. ?InviteTemplate=3
			// yields "3" whatever the portal holds.
			string v = Request.QueryString[name];
			if(!string.IsNullOrEmpty(v))
				return v;
			return _portal.GetProperty(name);
		}
		protected override void OnPreRender(EventArgs args)
		{
			base.OnPreRender(args);
			// A missing or non-numeric setting such as "abc" leaves tindex at 1.
			if(!int.TryParse(GetSetting("InviteTemplate"),out this.tindex))
				this.tindex =1;
			
			
		    string fn = "invite.js";
		  	 
			// The path is resolved relative to this page and the file is read on every request; a
			// missing file throws.
			invitescriptcode =System.IO.File.ReadAllText(Server.MapPath("script/"+fn));
	
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("\r\n\r\n   \t(function(){\t\t\r\n   \t\tSydeLio.InviteAcceptText = SydeLio.TEXT_ACCEPTINVITE || SydeLio.TEXT_UI_ACCEPTINVITE || \"Chat Now\";\r\n   \t\tSydeLio.InviteRejectText = SydeLio.TEXT_REJECTINVITE || SydeLio.TEXT_UI_REJECTINVITE || \"No Thanks\";\r\n   \t})();\r\n\r\n\t");
			writer.Write(invitescriptcode);
			writer.Write("\r\n\r\n   \tSydeLio.InviteTemplateInit=function()\r\n   \t{\r\n   \t\tvar div=SydeLio.InviteTemplateDiv;\r\n   \t\tif(!div||div.InviteTemplateInit)\r\n   \t\t\treturn;\r\n\r\n   \t\tdiv.InviteTemplateInit=true;\r\n   \t\tdiv.style.display='';\r\n\r\n   \t\tvar tindex=");
			// tindex is written as a bare integer literal into the script's var tindex assignment.
			writer.Write(tindex);
			writer.Write(";\r\n   \t\t\r\n   \t\tSydeLio_InviteTemplate_Init(tindex,div);\r\n   \t}\r\n   \tSydeLio.InviteTemplateInit();\r\n\r\n   \t");
		}
		
	}
}
