/*
 * Handles Ajax load and save for the operating hours settings, with no embed snippet and no page
 * title. OnInit resolves the current account and registers the control. LoadConfig fills a
 * ConfigParam through SiteUtility, and SaveConfig trims every field before storing it.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Newtonsoft.Json;

using SydeLio;

public class dashboard_config_operatinghours_ascx : SydeLioController
{
	/// <summary>
	/// Holds a pair of Check and Val fields for weekends, for weekdays and for each of Day0 to
	/// Day6, besides the enable, force-offline and schedule switches. All values are strings as
	/// sent by the client.
	/// </summary>
	[Serializable]
	public class ConfigParam
	{
		public string OperatingHoursEnable;
		public string OperatingHoursForceOffline;
		public string OperatingHoursSchedule;
		public string OperatingHoursCheckWeekend;
		public string OperatingHoursValWeekend;
		public string OperatingHoursCheckWeekday;
		public string OperatingHoursValWeekday;
		public string OperatingHoursCheckDay0;
		public string OperatingHoursValDay0;
		public string OperatingHoursCheckDay1;
		public string OperatingHoursValDay1;
		public string OperatingHoursCheckDay2;
		public string OperatingHoursValDay2;
		public string OperatingHoursCheckDay3;
		public string OperatingHoursValDay3;
		public string OperatingHoursCheckDay4;
		public string OperatingHoursValDay4;
		public string OperatingHoursCheckDay5;
		public string OperatingHoursValDay5;
		public string OperatingHoursCheckDay6;
		public string OperatingHoursValDay6;
	}

	[Serializable]
	public class ConfigResult
	{
		public bool Ready;
		public string Field;
		public string ErrCode;
		public string Message;
	}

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
			return null;

		str = str.Trim();

		if (str.Length == 0)
			return null;
		else
			return str;
	}

	/// <summary>
	/// Trims to null, then nulls a value equal to defval. Every call in this file passes "", which
	/// never matches, because the first step never returns an empty string.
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

		// Every field is only trimmed: null, "" and blank values such as "   " become null, and "
		// abc " becomes "abc".
		TrimToNull(ref param.OperatingHoursEnable, "");
		TrimToNull(ref param.OperatingHoursForceOffline, "");
		TrimToNull(ref param.OperatingHoursSchedule, "");
		TrimToNull(ref param.OperatingHoursCheckDay0, "");
		TrimToNull(ref param.OperatingHoursCheckDay1, "");
		TrimToNull(ref param.OperatingHoursCheckDay2, "");
		TrimToNull(ref param.OperatingHoursCheckDay3, "");
		TrimToNull(ref param.OperatingHoursCheckDay4, "");
		TrimToNull(ref param.OperatingHoursCheckDay5, "");
		TrimToNull(ref param.OperatingHoursCheckDay6, "");
		TrimToNull(ref param.OperatingHoursCheckWeekday, "");
		TrimToNull(ref param.OperatingHoursCheckWeekend, "");
		TrimToNull(ref param.OperatingHoursValDay0, "");
		TrimToNull(ref param.OperatingHoursValDay1, "");
		TrimToNull(ref param.OperatingHoursValDay2, "");
		TrimToNull(ref param.OperatingHoursValDay3, "");
		TrimToNull(ref param.OperatingHoursValDay4, "");
		TrimToNull(ref param.OperatingHoursValDay5, "");
		TrimToNull(ref param.OperatingHoursValDay6, "");
		TrimToNull(ref param.OperatingHoursValWeekday, "");
		TrimToNull(ref param.OperatingHoursValWeekend, "");

		// The result is always marked ready with a success message; no field is checked for
		// content first.
		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}
}
