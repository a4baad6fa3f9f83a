/*
 * Declares an integration-demo dashboard control with no logic of its own. OnInit only calls the
 * base class, and the control tree builder sets no render delegate, so output comes from default
 * control rendering.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;

namespace ASP
{
[System.Runtime.CompilerServices.CompilerGlobalScope]
public class dashboard_config_integrationdemo_ascx : SydeLioController
{
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
	}

	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			// Casts the request's profile; if the profile is another type, reading this throws
			// InvalidCastException.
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
	public dashboard_config_integrationdemo_ascx()
	{
		this.AppRelativeVirtualPath = "~/dashboard/config_integrationdemo.ascx";
		if ((__initialized == false))
		{
			// Uses the static ReadStringResource overload with this type; the static flag means it
			// runs once for the type.
			__stringResource = ReadStringResource(typeof(dashboard_config_integrationdemo_ascx));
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

	[System.Diagnostics.DebuggerNonUserCode()]
	private void __BuildControlTree(dashboard_config_integrationdemo_ascx __ctrl)
		{
	}
}
}
