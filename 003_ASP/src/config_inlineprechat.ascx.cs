/*
 * Backs the embedded-chat pre-chat form settings page. OnInit resolves the current account and
 * registers the control with SydeLioAjax. LoadConfig fills a ConfigParam through
 * SiteUtility.LoadConfig, and SaveConfig writes one back through SiteUtility.SaveConfig. Before
 * saving, six of the eight fields are trimmed and blank ones set to null, while
 * InlineChatWaitingLockPreset and InlineChatWaitingShowForClick are passed on as received.
 */
using System;
using System.Web;
using System.Linq.Expressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SydeLio;

public class dashboard_config_inlineprechat : SydeLioController
{
	protected string _siteid;
	protected string subsitepath;
	protected Account acc;

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Embedded Chat Pre-Chat Form";
		acc = SiteUtility.GetCurrentAccount(true);
		subsitepath = acc.Customer.GetSubsiteRoot(true);
		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);
	}

	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		ConfigParam ret = new ConfigParam();
		SiteUtility.LoadConfig(ret);

		return ret;
	}

	#region TrimToNull and Other Helpers
	/// <summary>
	/// Null, empty or whitespace-only input gives null, and anything else gives the trimmed text.
	/// </summary>
	static string TrimToNull(string str)
	{
		if (String.IsNullOrEmpty(str)) return null;
		str = str.Trim();
		if (str.Length == 0) return null;
		return str;
	}

	static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval) str = null;
	}
	#endregion

	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult ret = new ConfigResult();

		TrimToNull(ref param.InlineChatWaitingFieldEmail, "");
		TrimToNull(ref param.InlineChatWaitingFieldQuestion, "");
		TrimToNull(ref param.InlineChatWaitingFieldDepartment, "");
		// The wait times arrive as strings and are only trimmed here, not checked as numbers. So "
		// 30 " is saved as "30", and "abc" is saved unchanged.
		TrimToNull(ref param.InlineChatmaxWaitTime, "");
		TrimToNull(ref param.InlineChatOnholdWaitTime, "");
		TrimToNull(ref param.SmartNotificationMails, "");

		SiteUtility.SaveConfig(param);

		ret.Ready = true;
		ret.Message = "Your configuration has been successfully saved!";

		return ret;
	}

	[Serializable]
	public class ConfigParam
	{
		public string InlineChatWaitingLockPreset;
		public string InlineChatWaitingFieldEmail;
		public string InlineChatWaitingFieldQuestion;
		public string InlineChatWaitingFieldDepartment;
		public string InlineChatWaitingShowForClick;
		public string InlineChatmaxWaitTime;
		public string InlineChatOnholdWaitTime;
		public string SmartNotificationMails;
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
