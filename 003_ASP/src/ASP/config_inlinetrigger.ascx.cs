/*
 * Serves the embedded chat trigger settings through two SydeLio Ajax calls. OnInit sets the title,
 * resolves the current account's customer and registers the instance for those calls. LoadConfig
 * lets SiteUtility fill a ConfigParam, and SaveConfig normalizes its five string fields before
 * passing it back to SiteUtility.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SydeLio;

namespace ASP
{
	public class dashboard_config_inlinetrigger_ascx : SydeLioController
	{
		private string _siteid;
		private string subsitepath;
		private Account acc;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			Title = "Embedded Chat Triggers";

			acc = SiteUtility.GetCurrentAccount(true);
			subsitepath = acc.Customer.GetSubsiteRoot(true);
			_siteid = acc.Customer.CustomerId.ToString();
			SydeLioAjax.Register(this);
		}

		[SydeLioAjaxMethod]
		public ConfigParam LoadConfig()
		{
			ConfigParam param = new ConfigParam();
			SiteUtility.LoadConfig(param);
			return param;
		}

		/// <summary>
		/// Gives null for null, empty or whitespace-only input, else the trimmed text: "  30 "
		/// becomes "30" and "   " becomes null.
		/// </summary>
		static string TrimToNull(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return null;
			}

			str = str.Trim();
			return str.Length == 0 ? null : str;
		}

		/// <summary>
		/// Normalizes a field in place, then also sets it to null when the result equals defval.
		/// </summary>
		static void TrimToNull(ref string str, string defval)
		{
			str = TrimToNull(str);

			if (str == defval)
				str = null;
		}

		[SydeLioAjaxMethod]
		public ConfigResult SaveConfig(ConfigParam param)
		{
			ConfigResult result = new ConfigResult();

			TrimToNull(ref param.InlineTriggerDefinition, "");
			TrimToNull(ref param.InviteHideTimeout, "");
			TrimToNull(ref param.InviteShowTimeout, "");
			TrimToNull(ref param.InlineTriggerCIPA, "");
			TrimToNull(ref param.InlineTriggerMCPA, "");


			/*
			 * 空字符串按照null存储
			 */
			SiteUtility.SaveConfig(param);

			// Success is reported whenever SiteUtility.SaveConfig returns, and Field and ErrCode
			// stay null.
			result.Ready = true;
			result.Message = "Your configuration has been successfully saved!";
			return result;
		}

		[Serializable]
		public class ConfigParam
		{
			public string InviteShowTimeout;
			public string InviteHideTimeout;
			public string InlineTriggerCIPA;
			public string InlineTriggerMCPA;
			public string InlineTriggerDefinition;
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
