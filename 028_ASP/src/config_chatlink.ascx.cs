/*
 * Backs the chat text link settings panel. OnInit resolves the current account and registers the
 * control for Ajax, and OnPreRender builds the embed snippet that TemplateCode exposes. LoadConfig
 * and SaveConfig read and store the link settings through SiteUtility.
 */
using System;

using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Newtonsoft.Json;

using SydeLio;

public class dashboard_config_chatlink_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
		public string LinkVisible;
		public string MonitorShowOffline;
		public string LinkOnlineCode;
		public string LinkOfflineCode;
		public string LinkOnlineTooltip;
		public string LinkOfflineTooltip;
		public string ButtonOpenNewWindow;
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
	private string _urlbase;
	private string _code;


	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		this.Title = "Chat Text Link";

		acc = SiteUtility.GetCurrentAccount(true);
		subsitepath = acc.Customer.GetSubsiteRoot(true);
		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);
	}

  protected override void OnPreRender(EventArgs e)
  {
    //generate template code
    Customer cust = acc.Customer;
    
    _urlbase = SiteUtility.MakeUrlBase();

		//read template
    string code;
    using (StreamReader sr = new StreamReader(this.Server.MapPath("template_script1.txt")))
    {
			code = sr.ReadToEnd();
		}
		// Reuses the chat button's template and points it at chatlink.aspx. This runs on the raw
		// template text, before the placeholder swap.
		code = code.Replace("chatbutton.aspx", "chatlink.aspx");
		_code = code.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
	}

	public string TemplateCode
	{
		get { return _code; }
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
	/// Trims to null, then nulls a value equal to defval, so "1 " with defval "1" ends as null.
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

		// Visibility and offline-display values of "1" are stored as null. The code and tooltip
		// fields only lose surrounding blanks, and ButtonOpenNewWindow is saved as sent.
		TrimToNull(ref param.LinkVisible, "1");
		TrimToNull(ref param.MonitorShowOffline, "1");
		TrimToNull(ref param.LinkOnlineCode, "");
		TrimToNull(ref param.LinkOfflineCode, "");
		TrimToNull(ref param.LinkOnlineTooltip, "");
		TrimToNull(ref param.LinkOfflineTooltip, "");

		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}
}
