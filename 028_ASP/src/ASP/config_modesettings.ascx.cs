/*
 * Backs the dashboard control for the chat mode settings held in ConfigParam. OnInit resolves the
 * current account and registers the control for SydeLioAjax calls. LoadConfig and SaveConfig then
 * exchange the six string fields of ConfigParam through SiteUtility.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;

namespace ASP
{
public class dashboard_config_modesettings_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
		public string
			ButtonOpenNewWindow,
			WidgetOpenNewWindow,
			UIPopupMode,
			UIDialogMode,
			UIMobileMode,
			InPageTemplateMobile
			;
	}

	private string _siteid;
	private string subsitepath;
	private Account acc;
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		this.Title = "Popup Chat Window Theme";

		acc = SiteUtility.GetCurrentAccount(true);

		subsitepath = acc.Customer.GetSubsiteRoot(true);

		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);
	}
	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		ConfigParam configParam = new ConfigParam();

		SiteUtility.LoadConfig(configParam);

		return configParam;
	}
	/// <summary>
	/// Null, empty or whitespace-only input yields null; anything else comes back trimmed.
	/// </summary>
	private static String TrimToNull(String str)
	{
		if(String.IsNullOrEmpty(str))return null;
		str = str.Trim();
		if(str.Length == 0) return null;
		return str;
	}
	private static void TrimToNull(ref String str, String defval)
	{
		str = TrimToNull(str);
		if(str == defval) str = null;
	}
	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult r = new ConfigResult();

		// Only the dialog and mobile modes are trimmed and blanked to null; the other four fields
		// are saved exactly as sent.
		TrimToNull(ref param.UIDialogMode, "");
		TrimToNull(ref param.UIMobileMode, "");

		SiteUtility.SaveConfig(param);

		r.Ready = true;
		r.Message = "Your configuration has been successfully saved!";

		return r;
	}
	[Serializable]
	public class ConfigResult
	{
		public bool Ready;
		public string Field;
		public string ErrCode;
		public string Message;
	}
}
}
