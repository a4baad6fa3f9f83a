/*
 * Backs a dashboard control for the embedded chat's post-chat survey settings. OnInit resolves the
 * current account and registers the control with SydeLioAjax, so client calls can then reach
 * LoadConfig and SaveConfig. Both methods exchange the four string fields of ConfigParam through
 * SiteUtility. SaveConfig first turns each field into trimmed text or null before storing it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;

namespace ASP
{
public class dashboard_config_embedpostchat_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
		public string
			InlineChatSurveyUseEmail,
			InlineChatSurveyUseRating,
			InlineChatSurveyUseComment,
			InlineChatSurveyVisible;
	}

	private string _siteid;
	private string subsitepath;
	private Account acc;
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		this.Title = "Embedded Chat Post Chat Survey";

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
	/// Returns null for null, empty or whitespace-only input, otherwise the trimmed text; for
	/// example "  on " becomes "on".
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

		// Blank survey fields are stored as null rather than as empty or padded text.
		TrimToNull(ref param.InlineChatSurveyUseEmail, "");
		TrimToNull(ref param.InlineChatSurveyUseRating, "");
		TrimToNull(ref param.InlineChatSurveyUseComment, "");
		TrimToNull(ref param.InlineChatSurveyVisible, "");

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
