/*
 * Backs a custom-fields settings panel. OnInit resolves the current account, its subsite root and
 * customer id, and registers the Ajax methods. LoadConfig and SaveConfig move a single custom-data
 * definition between the client and SiteUtility. Render writes the site id and subsite path into a
 * script block, so both must be set in OnInit before rendering.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;
using SydeLioSubsite;

namespace ASP
{
[System.Runtime.CompilerServices.CompilerGlobalScope]
public class dashboard_config_customdata_ascx : SydeLioController
{
	string _siteid;
	string subsitepath;
	Account acc;

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Custom Fields";
		acc = SiteUtility.GetCurrentAccount(true);
		subsitepath = acc.Customer.GetSubsiteRoot(true);
		_siteid = acc.Customer.CustomerId.ToString();
		SydeLioAjax.Register(this);
	}

	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		// A fresh param is handed to SiteUtility.LoadConfig, and that same instance is returned to
		// the client.
		ConfigParam param = new ConfigParam();
		SiteUtility.LoadConfig(param);
		return param;
	}

	/// <summary>
	/// Returns null for null, empty or whitespace-only text, otherwise the trimmed text: " x "
	/// becomes "x".
	/// </summary>
	private static string TrimToNull(string str)
	{
		if (String.IsNullOrEmpty(str)) return null;
		str = str.Trim();
		if (str.Length == 0) return null;
		return str;
	}

	/// <summary>
	/// Trims, then turns a value equal to defval into null.
	/// </summary>
	private static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval) str = null;
	}

	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		ConfigResult result = new ConfigResult();
		// A blank or whitespace-only definition becomes null before saving, and other values are
		// saved trimmed; a null param throws NullReferenceException here.
		TrimToNull(ref param.CustomDataDefinition, "");
		// Ready and Message are set only after this call returns, so an exception here means no
		// success result is built.
		SiteUtility.SaveConfig(param);

		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}

	[Serializable]
	public class ConfigParam
	{
		/// <summary>
		/// A public field rather than a property, which lets SaveConfig pass it by ref to
		/// TrimToNull.
		/// </summary>
		public string CustomDataDefinition;
	}
	[Serializable]
	public class ConfigResult
	{
		public bool Ready;
		public string Field;
		public string ErrCode;
		public string Message;
	}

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
	public dashboard_config_customdata_ascx()
	{
		this.AppRelativeVirtualPath = "~/dashboard/config_customdata.ascx";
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

	[System.Diagnostics.DebuggerNonUserCode()]
	private void __BuildControlTree(dashboard_config_customdata_ascx __ctrl)
		{
		__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
	}
	/// <summary>
	/// Writes resource text, _siteid, a literal that closes that value and starts a subsitepath
	/// variable, subsitepath, then the remaining resource text.
	/// </summary>
	private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
	{
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_customdata.ascx", 1635, 2760, true});
	base.WriteUTF8ResourceString(__w, 34875, 2760, true);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_customdata.ascx", 4395, 13, false});
	__w.Write(_siteid);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_customdata.ascx", 4408, 24, true});
	__w.Write("\";\r\n\tvar subsitepath = \"");
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_customdata.ascx", 4432, 17, false});
	__w.Write(subsitepath);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_customdata.ascx", 4449, 2916, true});
	base.WriteUTF8ResourceString(__w, 37635, 2916, true);
	__PageInspector_EndRenderTracing(new object[]{__w});
	}
	
    private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
        var type = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
        return type != null ? type.GetMethod(helperName) : null;
    }
    
    private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
    
    private void __PageInspector_BeginRenderTracing(object[] parameters) {
        if (__PageInspector_BeginRenderTracingMethod != null) {
            __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
        }
    }
    
    private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    
    private void __PageInspector_EndRenderTracing(object[] parameters) {
        if (__PageInspector_EndRenderTracingMethod != null) {
            __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
        }
    }
#endregion
}
}
