/*
 * Serves the dashboard control for popup chat window theme settings. The page script it renders
 * receives the site id, the subsite root and the account's LCVersion, and two ajax methods load
 * and save a ConfigParam through SiteUtility. OnInit fills the account, subsite path and site id,
 * and the render method later reads those same fields, so rendering depends on OnInit having run.
 * SaveConfig turns blank UIDialogMode and UIMobileMode values into null before saving. The string
 * resource is read once per type and attached in FrameworkInitialize, and rendering writes slices
 * of it around the dynamic values.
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
public class dashboard_config_modesettings_ascx : global::SydeLioController {
    
    protected override void OnInit(System.EventArgs e) {
        // Base initialization runs first. The account is fetched next because subsitepath, _siteid
        // and the LCVersion written during render all come from its Customer.
        base.OnInit(e);
        this.Title = "Popup Chat Window Theme";
        this.acc = global::SiteUtility.GetCurrentAccount(true);
        this.subsitepath = acc.Customer.GetSubsiteRoot(true);
        this._siteid = acc.Customer.CustomerId.ToString();
        // Registration comes last, after every field that the ajax methods and the render step
        // read has been assigned.
        SydeLio.SydeLioAjax.Register(this);
    }
    
    /// <summary>
    /// Creates an empty ConfigParam, passes that instance to SiteUtility.LoadConfig and returns the
    /// same object to the ajax caller.
    /// </summary>
    [SydeLio.SydeLioAjaxMethodAttribute()]
    public ConfigParam LoadConfig() {
        ConfigParam result = new ConfigParam();
        global::SiteUtility.LoadConfig(result);
        return result;
    }
    
    /// <summary>
    /// Blank input becomes null. Null or "" returns null at once; otherwise the value is trimmed,
    /// and null is returned if nothing is left. For example, "  dark " gives "dark" and "   " gives
    /// null.
    /// </summary>
    private static string TrimToNull(string str) {
        if (string.IsNullOrEmpty(str)) return null;
        str = str.Trim();
        if (str.Length == 0) return null;
        return str;
    }
    
    /// <summary>
    /// Rewrites the caller's field in place through ref. It applies the trimming rule above, then
    /// also sets the field to null when the result equals defval, so that value is stored as null
    /// instead of as text.
    /// </summary>
    private static void TrimToNull(ref string str, string defval) {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }
    
    [SydeLio.SydeLioAjaxMethodAttribute()]
    public ConfigResult SaveConfig(ConfigParam param) {
        ConfigResult result = new ConfigResult();
        // clean data
        TrimToNull(ref param.UIDialogMode, "");
        TrimToNull(ref param.UIMobileMode, "");

        global::SiteUtility.SaveConfig(param);
        // Ready and Message are set only after SaveConfig returns, so the success text is sent
        // only when the save did not throw. Field and ErrCode stay unset.
        result.Ready = true;
        result.Message = @"Your configuration has been successfully saved!";
        return result;
    }
    
    /// <summary>
    /// Sets the control's app-relative virtual path. The string resource is read into the static
    /// field only for the first instance of this type, and later instances reuse it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public dashboard_config_modesettings_ascx() {
        ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_modesettings.ascx";
        if ((global::ASP.dashboard_config_modesettings_ascx.@__initialized == false)) {
            global::ASP.dashboard_config_modesettings_ascx.@__stringResource = this.ReadStringResource();
            global::ASP.dashboard_config_modesettings_ascx.@__initialized = true;
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
    /// </summary>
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
    /// Makes __Render__control1 the render method, so this control's output comes from that method.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.dashboard_config_modesettings_ascx @__ctrl) {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
    }

    /// <summary>
    /// Writes, in order: a resource slice, the site id, a literal that closes that quoted value and
    /// opens the subsitepath variable, the subsite root, a literal that opens the single-quoted
    /// lcversion value, the LCVersion and a final resource slice. Each value therefore lands inside
    /// a quoted JavaScript string.
    /// </summary>
    private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        // Each write is bracketed by begin and end tracing calls that pass the writer, the source
        // path, a position, a length and a literal-text flag. These calls do nothing when the
        // helper type could not be loaded.
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                1845,
                4811,
                true});
        this.WriteUTF8ResourceString(@__w, 381846, 4811, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
         
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                6656,
                13,
                false});
        @__w.Write(this._siteid);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                6669,
                24,
                true});
        // This literal closes the double-quoted site id and starts the subsitepath assignment, so
        // reordering these writes breaks the script syntax.
        @__w.Write("\";\r\n\tvar subsitepath = \"");
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                6693,
                17,
                false});
        @__w.Write(subsitepath);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                6710,
                22,
                true});
        @__w.Write("\";\r\n\tvar lcversion = \'");
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                6732,
                27,
                false});
        @__w.Write(acc.Customer.LCVersion);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_modesettings.ascx",
                6759,
                2992,
                true});
        this.WriteUTF8ResourceString(@__w, 386657, 2992, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
    }

    /// <summary>
    /// Payload for LoadConfig and SaveConfig. All six settings are strings, and after SaveConfig a
    /// blank dialog or mobile mode is null.
    /// </summary>
    [global::System.Serializable()]
    public class ConfigParam {
        
        public string ButtonOpenNewWindow;
        
        public string WidgetOpenNewWindow;
        
        public string UIPopupMode;
        
        public string UIDialogMode;
        
        public string UIMobileMode;
        
        public string InPageTemplateMobile;
        
        public ConfigParam() {
        }
    }
    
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
    /// Static and shared by every instance of this type. The flag makes sure the string resource in
    /// the next field is read only once.
    /// </summary>
    private static bool @__initialized;
    private static object @__stringResource;
    
    private string _siteid;
    
    private string subsitepath;
    
    private global::Account acc;

    /// <summary>
    /// Looks up the tracing helper type by its assembly-qualified name with throwOnError set to
    /// false. Returns the named method, or null when the type cannot be loaded.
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
    /// Resolved once when the type is initialized. A null value turns every tracing call into a
    /// no-op.
    /// </summary>
    private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

    private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

    /// <summary>
    /// Points the control at the shared string resource before building the control tree, so the
    /// render method can read the slices it writes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(global::ASP.dashboard_config_modesettings_ascx.@__stringResource, 0);
        this.@__BuildControlTree(this);
    }
}
}
