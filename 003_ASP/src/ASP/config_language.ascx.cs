/*
 * Serves the text direction and custom culture settings through SydeLio Ajax calls that are
 * registered in OnInit. LoadConfig lets SiteUtility fill a ConfigParam, and SaveConfig normalizes
 * both fields before handing the object back to SiteUtility.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SydeLio;

namespace ASP
{
	public class dashboard_config_language_ascx : SydeLioController
	{
		private string _siteid;
		private string subsitepath;
		private Account acc;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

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
		/// Trims the field through the one-argument overload, which returns null for blank text,
		/// and clears it to null when it matches defval.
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

			/*
			 * 空字符串按照null存储
			 */
			TrimToNull(ref param.TextDirection, "");
			// This runs before SaveConfig, so a field posted as spaces only reaches storage as
			// null.
			TrimToNull(ref param.CustomCulture, "");
			SiteUtility.SaveConfig(param);

			// The reply always reports success once saving returns.
			result.Ready = true;
			result.Message = "Your configuration has been successfully saved!";
			return result;
		}


		[Serializable]
		public class ConfigParam
		{
			public string TextDirection;
			public string CustomCulture;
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
