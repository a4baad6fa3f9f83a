/*
 * Handles the embedded chat offline message form settings. After OnInit registers the control with
 * SydeLioAjax, LoadConfig returns the values SiteUtility loads, with the feedback address taken
 * from the customer record. SaveConfig turns blanks into null, validates the feedback address
 * list, then saves through SiteUtility and writes the address back to the customer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Text.RegularExpressions;

using SydeLio;

public class dashboard_config_inlineoffline : SydeLioController
{
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Embedded Chat Offline Message Form";

		acc = SiteUtility.GetCurrentAccount(true);

		subsitepath = acc.Customer.GetSubsiteRoot(true);
		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);
	}

	private string _siteid;
	private string subsitepath;
	private Account acc;

	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		ConfigParam result = new ConfigParam();
		SiteUtility.LoadConfig(result);
		// Overwrites whatever SiteUtility.LoadConfig put in this field, so the form shows the
		// address held on the customer.
		result.FeedbackMailAddress = acc.Customer.FeedbackEmail;
		return result;
	}

	private static string TrimToNull(string str)
	{
		if (String.IsNullOrEmpty(str))
			return null;

		str = str.Trim();
		if (str.Length == 0)
			return null;
		else
			return str;
	}

	/// <summary>
	/// After trimming, a value equal to defval also becomes null; with defval "" only the trimming
	/// applies, because TrimToNull never returns an empty string.
	/// </summary>
	private static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval)
			str = null;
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

	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult result = new ConfigResult();

		TrimToNull(ref param.SS_STOPSAVEFEEDBACK, "");
		TrimToNull(ref param.SS_DISABLECONSOLEFEEDBACK, "");
		// "Show" is cleared to null just like a blank, so " Show " is saved as null while any
		// other value is kept trimmed.
		TrimToNull(ref param.InlineChatFeedbackBehavior, "Show");
		TrimToNull(ref param.FeedbackMailAddress, "");
		TrimToNull(ref param.InlineChatFeedbackRedirectUrl, "");

		Regex emailChecker = new Regex("^[A-Z0-9._%-]+@[A-Z0-9.-]+\\.[A-Z]{2,12}$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		if (!String.IsNullOrEmpty(param.FeedbackMailAddress))
		{
			// Checked on the whole value before splitting; any of < > & ' " rejects it, and the
			// error names the field SecondEmail rather than FeedbackMailAddress.
			if(param.FeedbackMailAddress.IndexOfAny("<>&'\"".ToCharArray()) != -1)
			{
				result.Field = "SecondEmail";
				result.ErrCode = "InvalidEmail";
				result.Message = "Email address should not contain special characters!";
				return result;
			}

			foreach (string email in param.FeedbackMailAddress.Split(','))
				if (!emailChecker.IsMatch(email.Trim()))
				{
					result.Field = "FeedbackMailAddress";
					result.ErrCode = "InvalidEmail";
					result.Message = "You have typed an incorrect email address";
					return result;
				}
		}

		// Reached only when validation passed; the config is saved before the customer, so an
		// exception from cust.Save leaves the config already written.
		SiteUtility.SaveConfig(param);

		var cust = acc.Customer;
		cust.FeedbackEmail = param.FeedbackMailAddress;
		cust.Save();

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";

		return result;
	}
}
