/*
 * Backs the dashboard control for editing localized text for one culture, taken from the query
 * string. OnInit builds the globalstrings.aspx script URL for that culture and registers for
 * SydeLioAjax calls. LoadConfig lists that culture's items, and SaveConfig stores one item per
 * call.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;


using SydeLio;

namespace ASP
{
public class dashboard_config_langtext_ascx : SydeLioController
{
	/// <summary>
	/// Accepts letters with at most one hyphen between them and at least two letters in all: "fr"
	/// and "en-US" match, while "en_us" does not and falls back to en-us.
	/// </summary>
	private static Regex culturepattern = new Regex("^[a-z]+\\-?[a-z]+$", RegexOptions.IgnoreCase);

	string GetCurrentCulture()
	{
		string c = this.Context.Request.QueryString["culture"];
		if (string.IsNullOrEmpty(c))
		{
			return "en-us";
		}

		if (culturepattern.IsMatch(c))
		{
			return c;
		}
		return "en-us";
	}

	private string _siteid;
	private string subsitepath;
	private Account acc;

	private string langscripturl;
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		acc = SiteUtility.GetCurrentAccount(true);

		subsitepath = acc.Customer.GetSubsiteRoot(true);

		_siteid = acc.Customer.CustomerId.ToString();
		// Trailing slashes are trimmed first, so a root of "/site/" gives
		// "/site/globalstrings.aspx?culture=fr".
		langscripturl = subsitepath.TrimEnd(new char[]{'/'}) + "/globalstrings.aspx?culture=" + GetCurrentCulture();

		SydeLioAjax.Register(this);
	}

	[SydeLioAjaxMethod]
	public List<ConfigLangItem> LoadConfig()
	{
		string c = GetCurrentCulture();
		return ConfigLangItem.LoadLangList(c);
	}
	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigLangItem param)
	{
		// The single item is wrapped in a one-element array for SaveLangList.
		ConfigLangItem.SaveLangList(new ConfigLangItem[]{
			param
		});
		ConfigResult r = new ConfigResult();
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
