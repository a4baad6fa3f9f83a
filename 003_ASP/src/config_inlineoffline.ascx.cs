/*
 * Backs the embedded-chat offline message form settings page, whose feedback address is read from
 * and written to the Customer record. LoadConfig reads config through SiteUtility and then
 * overwrites FeedbackMailAddress with the customer's FeedbackEmail. SaveConfig normalizes the
 * fields, validates the address list, saves the config and then copies the address onto the
 * customer. On a validation failure it returns a ConfigResult with Field, ErrCode and Message set
 * and Ready left false, and nothing is saved.
 */
using System;
using System.Web;
using System.Linq.Expressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SydeLio;

public class dashboard_config_inlineoffline : SydeLioController
{
	protected string _siteid;
	protected string subsitepath;
	protected Account acc;

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Embedded Chat Offline Message Form";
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

		ret.FeedbackMailAddress = acc.Customer.FeedbackEmail;
		return ret;
	}

	#region TrimToNull and Other Helpers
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

		TrimToNull(ref param.SS_STOPSAVEFEEDBACK, "");
		TrimToNull(ref param.SS_DISABLECONSOLEFEEDBACK, "");
		// Unlike the other fields, a value of "Show" is cleared to null before saving. Because the
		// check runs after trimming, " Show " is cleared too.
		TrimToNull(ref param.InlineChatFeedbackBehavior, "Show");
		TrimToNull(ref param.FeedbackMailAddress, "");
		TrimToNull(ref param.InlineChatFeedbackRedirectUrl, "");

		if (!String.IsNullOrEmpty(param.FeedbackMailAddress))
		{
			Regex regexEmail = new Regex(@"^[A-Z0-9._%-]+@[A-Z0-9.-]+\.[A-Z]{2,12}$",
				RegexOptions.Singleline | RegexOptions.IgnoreCase);
			// Any of < > & ' " anywhere in the whole list rejects it before the per-address check
			// runs.
			if (param.FeedbackMailAddress.IndexOfAny("<>&'\"".ToCharArray()) != -1)
			{
				ret.Field = "SecondEmail";
				ret.ErrCode = "InvalidEmail";
				ret.Message = "Email address should not contain special characters!";
				return ret;
			}
			foreach (string mail in param.FeedbackMailAddress.Split(','))
				if (!regexEmail.IsMatch(mail.Trim()))
				{
					ret.Field = "FeedbackMailAddress";
					ret.ErrCode = "InvalidEmail";
					ret.Message = "You have typed an incorrect email address";
					return ret;
				}
		}

		SiteUtility.SaveConfig(param);

		// This runs after SiteUtility.SaveConfig, so an exception here leaves the config already
		// saved. A blank address reaches this point as null and is stored as FeedbackEmail.
		Customer cust = acc.Customer;
		cust.FeedbackEmail = param.FeedbackMailAddress;
		cust.Save();

		ret.Ready = true;
		ret.Message = "Your configuration has been successfully saved!";

		return ret;
	}

	[Serializable]
	public class ConfigParam
	{
		public string SS_STOPSAVEFEEDBACK;
		public string SS_DISABLECONSOLEFEEDBACK;
		public string InlineChatFeedbackBehavior;
		public string InlineChatHideSubject;
		public string FeedbackMailAddress;
		public string InlineChatFeedbackRedirectUrl;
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
