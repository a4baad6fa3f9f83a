/*
 * Reads and writes the auto distribution settings, the RoutingEnable, RoutingNoWait and
 * RoutingTimeout strings of ConfigParam. OnInit resolves the account and registers the control
 * with SydeLioAjax; SaveConfig normalizes two of the fields and hands the object to
 * SiteUtility.SaveConfig.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;

using SydeLio;


public class dashboard_config_routing : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Auto Distribution";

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

	/// <summary>
	/// Turns null, empty or whitespace-only input into null and otherwise returns the trimmed text.
	/// </summary>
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
		public string RoutingEnable;
		public string RoutingNoWait;
		public string RoutingTimeout;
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

		// Blank values become null; RoutingNoWait is passed as sent, and the timeout is not parsed
		// or range-checked here, so " 30 " is stored as "30" and "abc" as "abc".
		TrimToNull(ref param.RoutingEnable, "");
		TrimToNull(ref param.RoutingTimeout, "");

		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";

		return result;
	}
}
