/*
 * Serves the custom CSS settings page through two methods marked for SydeLioAjax. OnInit resolves
 * the current account, its subsite root and customer id, then registers the control with
 * SydeLioAjax. LoadConfig and SaveConfig exchange a ConfigParam whose only field is StyleCode,
 * handing it to SiteUtility.LoadConfig or SiteUtility.SaveConfig.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;

using SydeLio;

public class dashboard_config_embedstyle : SydeLioController
{
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Custom CSS";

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

	private static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval)
			str = null;
	}

	[Serializable]
	public class ConfigParam
	{
		public string StyleCode;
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

		// StyleCode reaches SiteUtility.SaveConfig exactly as sent; Ready and the success message
		// are set only if that call returns, and Field and ErrCode stay null.
		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";

		return result;
	}
}
