/*
 * Backs the embedded-chat post-chat survey settings page. OnInit resolves the current account and
 * its customer, then registers the control with SydeLioAjax. The browser then calls LoadConfig to
 * read the four survey settings and SaveConfig to write them back. SaveConfig trims each incoming
 * value and turns blank ones into null before passing the whole ConfigParam to
 * SiteUtility.SaveConfig.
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

public class dashboard_config_embedpostchat : SydeLioController
{
	protected string _siteid;
	protected string subsitepath;
	protected Account acc;

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Embedded Chat Post Chat Survey";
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
	/// Returns null for null, empty or whitespace-only input, and otherwise the trimmed text. For
	/// example, "  yes " gives "yes" and "   " gives null.
	/// </summary>
	static string TrimToNull(string str)
	{
		if (String.IsNullOrEmpty(str)) return null;
		str = str.Trim();
		if (str.Length == 0) return null;
		return str;
	}

	/// <summary>
	/// Normalizes a field in place and also sets it to null when the trimmed value equals defval.
	/// With defval "" that second test cannot match, because blank input is already null by then.
	/// </summary>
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

		TrimToNull(ref param.InlineChatSurveyUseEmail, "");
		TrimToNull(ref param.InlineChatSurveyUseRating, "");
		TrimToNull(ref param.InlineChatSurveyUseComment, "");
		TrimToNull(ref param.InlineChatSurveyVisible, "");

		SiteUtility.SaveConfig(param);

		ret.Ready = true;
		ret.Message = "Your configuration has been successfully saved!";

		return ret;
	}

	[Serializable]
	public class ConfigParam
	{
		public string InlineChatSurveyUseEmail;
		public string InlineChatSurveyUseRating;
		public string InlineChatSurveyUseComment;
		public string InlineChatSurveyVisible;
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
