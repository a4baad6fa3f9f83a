/*
 * Produces the hidden monitoring snippet. OnPreRender turns the shared chat button template into a
 * script for chatapi.aspx and fills in the site URL base and customer id, which TemplateCode
 * exposes. LoadConfig and SaveConfig work on a ConfigParam that has no fields.
 */
using System;

using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Newtonsoft.Json;

using SydeLio;

public class dashboard_config_monitorcode_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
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

    this.Title = "Hidden Code for Visitor Monitoring";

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
		// Every "src=" in the template gets async, defer and data-cfasync="false" attributes
		// placed in front of it, so the script loads without blocking the page.
		code = code.Replace("chatbutton.aspx", "chatapi.aspx").Replace("src=", "async=\"async\" defer=\"defer\" data-cfasync=\"false\" src=");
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

	static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval)
			str = null;
	}

	/// <summary>
	/// With no fields to clean, the empty settings object goes straight to SiteUtility.SaveConfig,
	/// and the result always reports success.
	/// </summary>
	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult result = new ConfigResult();

		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}
}
