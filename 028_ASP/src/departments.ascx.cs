/*
 * Loads and saves department display settings over Ajax for the current account. SaveConfig trims
 * each field and clears values that match a given default before SiteUtility stores them.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Newtonsoft.Json;

using SydeLio;

public class dashboard_departments_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
		public string LS_ShowAllCustomers;
		public string SmartShowDepartments;
		public string SmartShowOfflineText;
		public string SmartClickOfflineItem;
		public string WaitingShowDepartments;
		public string WaitingShowOfflineText;
		public string WaitingOfflineDepartment;
		public string WaitingDepartmentMode;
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

		this.Title = "Departments";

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
	/// Trims to null first, so " All " with defval "All" also becomes null.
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

		// After trimming, fields that equal "True", "All", "PreChat" or "Enable" are stored as
		// null. The comparison is case-sensitive, so "all" is kept. The offline text fields are
		// only trimmed, and WaitingDepartmentMode is stored as sent.
		TrimToNull(ref param.LS_ShowAllCustomers, "True");
		TrimToNull(ref param.SmartShowDepartments, "All");
		TrimToNull(ref param.SmartShowOfflineText, "");
		TrimToNull(ref param.SmartClickOfflineItem, "PreChat");
		TrimToNull(ref param.WaitingShowDepartments, "All");
		TrimToNull(ref param.WaitingShowOfflineText, "");
		TrimToNull(ref param.WaitingOfflineDepartment, "Enable");

		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}
}
