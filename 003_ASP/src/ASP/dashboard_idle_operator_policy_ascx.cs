/*
 * Serves the dashboard control for idle agent policy settings. OnInit loads the current account
 * and derives the site id and subsite root, and render writes both into the page script. Two ajax
 * methods load and save a ConfigParam of eight string settings through SiteUtility. Before saving,
 * the lock and logout settings are normalized so that blank text or "0" is stored as null, while
 * the away and disconnect settings pass through unchanged. The string resource is read once per
 * type and attached before the control tree is built.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Net.Mail;
namespace ASP {
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.DynamicData;
using System.Xml.XPath;
    
[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class dashboard_idle_operator_policy_ascx : global::SydeLioController {
    
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        this.Title = "Idle Agent Policy";
        // The account must be fetched before the next two lines, which read its Customer.
        this.acc = global::SiteUtility.GetCurrentAccount(true);
        this.subsitepath = acc.Customer.GetSubsiteRoot(true);
        this._siteid = acc.Customer.CustomerId.ToString();
        SydeLio.SydeLioAjax.Register(this);  
    }
    
    /// <summary>
    /// Creates an empty ConfigParam, hands it to SiteUtility.LoadConfig and returns the same
    /// instance.
    /// </summary>
    [SydeLio.SydeLioAjaxMethodAttribute()]
    public ConfigParam LoadConfig() {
        ConfigParam result = new ConfigParam();
        global::SiteUtility.LoadConfig(result);
        return result;
    }
    
    /// <summary>
    /// Null, "" and whitespace-only input become null, and any other value is returned trimmed. For
    /// example, " 30 " gives "30".
    /// </summary>
    private static string TrimToNull(string str) {
        if (string.IsNullOrEmpty(str)) return null;
        str = str.Trim();
        if (str.Length == 0) return null;
        return str;
    }
    
    /// <summary>
    /// Applies the trimming rule through ref, then sets the field to null when the trimmed value
    /// equals defval.
    /// </summary>
    private static void TrimToNull(ref string str, string defval) {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute()]
    public ConfigResult SaveConfig(ConfigParam param) {
        ConfigResult result = new ConfigResult();
        // clean data
        TrimToNull(ref param.IdlePolicyLockEnabled, "0");
        TrimToNull(ref param.IdlePolicyLockTimeout, "0");
        TrimToNull(ref param.IdlePolicyLogoutEnabled, "0");
        TrimToNull(ref param.IdlePolicyLogoutTimeout, "0");

        // The cleaned parameter is saved. Ready and Message are set only if this call returns, and
        // Field and ErrCode stay unset.
        global::SiteUtility.SaveConfig(param);
        result.Ready = true;
        result.Message = @"Your configuration has been successfully saved!";
        return result;
    }
    
    /// <summary>
    /// Sets the virtual path, and reads the string resource only for the first instance of this
    /// type.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public dashboard_idle_operator_policy_ascx() {
        ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/idle_operator_policy.ascx";
        if ((global::ASP.dashboard_idle_operator_policy_ascx.@__initialized == false)) {
            global::ASP.dashboard_idle_operator_policy_ascx.@__stringResource = this.ReadStringResource();
            global::ASP.dashboard_idle_operator_policy_ascx.@__initialized = true;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Makes __Render__control1 the render method.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.dashboard_idle_operator_policy_ascx @__ctrl) {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
    }

    /// <summary>
    /// Writes a resource slice, the site id, a literal that closes its quoted value and opens
    /// subsitepath, the subsite root and a closing slice. Both values end up inside double-quoted
    /// JavaScript strings.
    /// </summary>
    private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/idle_operator_policy.ascx",
                2426,
                4231,
                true});
        this.WriteUTF8ResourceString(@__w, 176238, 4231, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
         
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/idle_operator_policy.ascx",
                6657,
                13,
                false});
        @__w.Write(_siteid);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/idle_operator_policy.ascx",
                6670,
                27,
                true});
        @__w.Write("\";\r\n    var subsitepath = \"");
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/idle_operator_policy.ascx",
                6697,
                17,
                false});
        @__w.Write(subsitepath);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/idle_operator_policy.ascx",
                6714,
                2724,
                true});
        this.WriteUTF8ResourceString(@__w, 180469, 2724, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
    }

    /// <summary>
    /// Eight string settings in enabled and timeout pairs. After SaveConfig, only the lock and
    /// logout pairs can have been turned into null from "0" or blank input.
    /// </summary>
    [global::System.Serializable()]
    public class ConfigParam {
        
        public string IdlePolicyAwayEnabled;
        
        public string IdlePolicyAwayTimeout;
        
        public string IdlePolicyLockEnabled;
        
        public string IdlePolicyLockTimeout;
        
        public string IdlePolicyLogoutEnabled;
        
        public string IdlePolicyLogoutTimeout;
        
        public string IdlePolicyDisconnectEnabled;
        
        public string IdlePolicyDisconnectTimeout;
        
        public ConfigParam() {
        }
    }
    
    /// <summary>
    /// Reply for SaveConfig. This control sets only Ready and Message.
    /// </summary>
    [global::System.Serializable()]
    public class ConfigResult {
        
        public bool Ready;
        
        public string Field;
        
        public string ErrCode;
        
        public string Message;
        
        public ConfigResult() {
        }
    }
    /// <summary>
    /// Static state shared by every instance: the once-only flag and the string resource it guards.
    /// </summary>
    private static bool @__initialized;
    private static object @__stringResource;
    
    private string _siteid;
    
    private string subsitepath;
    
    private global::Account acc;

    /// <summary>
    /// Returns the named tracing method, or null when the helper type cannot be loaded.
    /// </summary>
    private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
        System.Type t = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false);
        if (t != null) {
            return t.GetMethod(helperName);
        }
        return null;
    }
    private void __PageInspector_BeginRenderTracing(object[] parameters) {
        if (__PageInspector_BeginRenderTracingMethod != null) {
            __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
        }
    }
    private void __PageInspector_EndRenderTracing(object[] parameters) {
        if (__PageInspector_EndRenderTracingMethod != null) {
            __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
        }
    }

    /// <summary>
    /// Resolved once per type. A null value keeps the tracing wrappers from invoking anything.
    /// </summary>
    private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

    private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

    /// <summary>
    /// The resource pointer is set before the control tree is built, so rendering can read the
    /// slices.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(global::ASP.dashboard_idle_operator_policy_ascx.@__stringResource, 0);
        this.@__BuildControlTree(this);
    }
}
}
