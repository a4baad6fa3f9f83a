/*
 * Serves a language item list and its settings through SydeLio Ajax calls that are registered in
 * OnInit. LoadConfig combines the SiteUtility config with the list from
 * ConfigLangItem.LoadLangList. SaveConfig rejects a null param, stores it through SiteUtility, and
 * then saves the language list if one was sent.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SydeLio;

namespace ASP
{
	public class dashboard_config_localinline_ascx : SydeLioController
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
			// The language list comes from ConfigLangItem rather than SiteUtility, and it is
			// materialized into an array.
			param.LangItems = ConfigLangItem.LoadLangList().ToArray();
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

		[SydeLioAjaxMethod]
		public ConfigResult SaveConfig(ConfigParam param)
		{
			ConfigResult result = new ConfigResult();

			if (param == null)
				throw new ArgumentNullException("param");

			SiteUtility.SaveConfig(param);

			// A null LangItems skips SaveLangList, so a request without the list only runs
			// SiteUtility.SaveConfig.
			if (param.LangItems != null)
			{
				ConfigLangItem.SaveLangList(param.LangItems);
			}

			result.Ready = true;
			result.Message = "Your configuration has been successfully saved!";
			return result;
		}


		[Serializable]
		public class ConfigParam
		{
			public ConfigLangItem[] LangItems;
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
