/*
 * Shows a chat-button snippet that works without JavaScript, plus settings around it. OnInit
 * resolves the current account, its subsite root and customer id, and registers the Ajax methods.
 * OnPreRender loads a template file, rewrites its link target, fills placeholders and exposes the
 * result as TemplateCode. Render writes the site id and URL base into a script block, and
 * LoadConfig and SaveConfig serve the client's Ajax calls.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;

namespace ASP
{
[System.Runtime.CompilerServices.CompilerGlobalScope]
public class dashboard_config_chatnoscriptlink_ascx : SydeLioController
{
	string _siteid;
	string subsitepath;
	Account acc;

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		acc = SiteUtility.GetCurrentAccount(true);
		subsitepath = acc.Customer.GetSubsiteRoot(true);
		_siteid = acc.Customer.CustomerId.ToString();

		SydeLioAjax.Register(this);
		Title = "Creating Chat Buttons Without JavaScript";
	}

	string _urlbase;
	string _code;
    /// <summary>
    /// OnPreRender runs before rendering, so _urlbase and _code are set by the time
    /// __Render__control1 and TemplateCode read them.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
		Customer cust = acc.Customer;
		_urlbase = SiteUtility.MakeUrlBase();
		string code = null;
		// Server.MapPath resolves this relative name against the current request's directory; a
		// missing file makes the reader throw.
		using (StreamReader sr = new StreamReader(Server.MapPath("template_script1.txt")))
		{
			code = sr.ReadToEnd();
		}
		// The link target is swapped before placeholders are filled, so text inserted for
		// #URLBASE# is not touched by this replacement.
		code = code.Replace("chatbutton.aspx", "chatnoscript.aspx");
		// For example, "#URLBASE#chatbutton.aspx?id=#HCCID#" becomes the URL base +
		// "chatnoscript.aspx?id=" + the upper-cased customer id.
		_code = code.Replace("#URLBASE#", _urlbase)
				.Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
    	
    }

	public string TemplateCode
	{
		get
		{
			// Null until OnPreRender has run.
			return _code;
		}
	}

	/// <summary>
	/// Called through SydeLioAjax, which is registered during init; the parameter type holds no
	/// fields, so the loaded result carries no values.
	/// </summary>
	[SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
		ConfigParam param = new ConfigParam();
		SiteUtility.LoadConfig(param);
		return param;
	}

	/// <summary>
	/// Returns null for null, empty or whitespace-only input, and the trimmed text otherwise: "  ab
	/// " becomes "ab".
	/// </summary>
	private static string TrimToNull(string str)
	{
		if (String.IsNullOrEmpty(str)) return null;
		str = str.Trim();
		if (str.Length == 0) return null;
		return str;
	}

	/// <summary>
	/// Trims as above, then also turns a value equal to defval into null, so a default is treated
	/// the same as unset.
	/// </summary>
	private static void TrimToNull(ref string str, string defval)
	{
		str = TrimToNull(str);
		if (str == defval) str = null;
	}

	[SydeLioAjaxMethod]
	public ConfigResult SaveConfig(ConfigParam param)
	{
		// Gives the same result on every call: Ready true and a fixed message, with Field and
		// ErrCode left null.
		ConfigResult result = new ConfigResult();
		result.Ready = true;
		result.Message = "Your configuration has been successfully saved!";
		return result;
	}

	[Serializable]
	public class ConfigParam
	{
	}
	/// <summary>
	/// Result sent back to the client after a save; in this class only Ready and Message are set.
	/// </summary>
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
	public dashboard_config_chatnoscriptlink_ascx()
	{
		this.AppRelativeVirtualPath = "~/dashboard/config_chatnoscriptlink.ascx";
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
	private void __BuildControlTree(dashboard_config_chatnoscriptlink_ascx __ctrl)
		{
		__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
	}
	/// <summary>
	/// Writes resource text, _siteid, a literal that closes that value and starts a baseurl
	/// variable, _urlbase, then the remaining resource text.
	/// </summary>
	private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
	{
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_chatnoscriptlink.ascx", 2168, 2476, true});
	base.WriteUTF8ResourceString(__w, 23728, 2476, true);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_chatnoscriptlink.ascx", 4644, 13, false});
	// _siteid is written as is, unlike the #HCCID# value in the template, which is upper-cased.
	__w.Write(_siteid);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_chatnoscriptlink.ascx", 4657, 19, true});
	__w.Write("\";\r\nvar baseurl = \"");
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_chatnoscriptlink.ascx", 4676, 15, false});
	__w.Write(_urlbase);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/config_chatnoscriptlink.ascx", 4691, 1328, true});
	base.WriteUTF8ResourceString(__w, 26204, 1328, true);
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
