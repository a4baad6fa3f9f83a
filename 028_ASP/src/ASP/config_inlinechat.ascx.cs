/*
 * Backs the dashboard control that shows the embed code for inline chat. OnInit resolves the
 * current account and registers the control for SydeLioAjax calls. OnPreRender then builds the
 * snippet from a template file, and the page reads it through TemplateCode. LoadConfig and
 * SaveConfig pass a field-less ConfigParam through SiteUtility and report success.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;

namespace ASP
{
public class dashboard_config_inlinechat_ascx : SydeLioController
{
	[Serializable]
	public class ConfigParam
	{
		public ConfigParam() { }
	}

	private string _siteid;
	private string subsitepath;
	private Account acc;
	private string _urlbase;
	private string _code;
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		this.Title = "Embedded Chat Code";

		acc = SiteUtility.GetCurrentAccount(true);

		subsitepath = acc.Customer.GetSubsiteRoot(true);

		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);
	}

	protected override void OnPreRender(EventArgs e)
	{
		Customer customer = acc.Customer;

		_urlbase = SiteUtility.MakeUrlBase();

		string code;


		// Server.MapPath resolves the template name relative to the current request's path, and
		// the using block closes the file once it has been read.
		using(StreamReader sr = new StreamReader(Server.MapPath("template_script1.txt")))
		{
			code = sr.ReadToEnd();
		}


		// Points the snippet at chatinline.aspx instead of chatbutton.aspx. This runs before
		// placeholder substitution, so text inserted from the URL base is not rewritten.
		code = code.Replace("chatbutton.aspx", "chatinline.aspx");

		_code = code.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", customer.CustomerId.ToString().ToUpper());
	}

	/// <summary>
	/// Holds null until OnPreRender has run.
	/// </summary>
	public string TemplateCode
	{
		get
		{
			return _code;
		}
	}

	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		ConfigParam configParam = new ConfigParam();

		SiteUtility.LoadConfig(configParam);

		return configParam;
	}
	private static String TrimToNull(String str)
	{
		if(String.IsNullOrEmpty(str))return null;
		str = str.Trim();
		if(str.Length == 0) return null;
		return str;
	}
	private static void TrimToNull(ref String str, String defval)
	{
		str = TrimToNull(str);
		if(str == defval) str = null;
	}
	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult r = new ConfigResult();

		SiteUtility.SaveConfig(param);

		r.Ready = true;
		r.Message = "Your configuration has been successfully saved!";

		return r;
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
