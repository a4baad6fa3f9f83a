/*
 * Initializes a page that answers with JavaScript content, installs the gzip helper on the
 * response and loads the current portal's string table for the request culture.
 */
using System;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Microsoft.Win32;
using SydeLio;

partial class webconsole_settings_aspx : SubsitePageBase, System.Web.SessionState.IRequiresSessionState
{
	private SydeLio.Strings strinlist;

	protected override void OnInit(EventArgs args)
	{
		base.OnInit(args);
        Response.ContentType = "text/javascript";
        
        ChatWebUtility.InstallGzipForResponse();

		SydeLioPortal portal=(SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();

		// Filled once per request in OnInit, after base initialization.
		strinlist=portal.GetStrings(SubsiteUtility.CurrentCulture);
	}
}
