/*
 * Sets up a query-string documentation panel. OnInit loads the current account and its customer
 * and computes the URL base, which the markup reads through UrlBase and HCCID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;

namespace ASP
{
[System.Runtime.CompilerServices.CompilerGlobalScope]
public class dashboard_chatapi_querystring_ascx : SydeLioController
{
	private Account acc;
	private Customer cust;
	private string _urlbase;

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Query String Document";
		// The result is dereferenced on the next line, so this code relies on
		// GetCurrentAccount(true) returning an account.
		acc = SiteUtility.GetCurrentAccount(true);
		cust = acc.Customer;
		_urlbase = SiteUtility.MakeUrlBase();
	}
	
	public string UrlBase { get { return _urlbase; } }
	/// <summary>
	/// Reads cust, which OnInit sets; reading it before OnInit throws NullReferenceException.
	/// </summary>
	public string HCCID { get { return cust.CustomerId.ToString(); } }

	/// <summary>
	/// Public fields with defaults; nothing in this class changes them.
	/// </summary>
	public string ClrVersion = "0";
	public bool IsNetFrameworkSupport=false;

#region Controls
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)Context.Profile;
		}
	}
	protected global_asax ApplicationInstance
	{
		get
		{
			return (global_asax)Context.ApplicationInstance;
		}
	}
	private static bool __initialized;
	[System.Diagnostics.DebuggerNonUserCode()]
	public dashboard_chatapi_querystring_ascx()
	{
		this.AppRelativeVirtualPath = "~/dashboard/chatapi_querystring.ascx";
		if ((__initialized == false))
		{
			__stringResource = this.ReadStringResource();
			__initialized = true;
		}
	}
	private static object __stringResource;
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void FrameworkInitialize()
	{
		base.FrameworkInitialize();
		this.SetStringResourcePointer(__stringResource, 0);
		this.__BuildControlTree(this);
	}

	/// <summary>
	/// Sets no render delegate, so the control keeps default rendering.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	private void __BuildControlTree(dashboard_chatapi_querystring_ascx __ctrl)
		{
	}
#endregion
}
}
