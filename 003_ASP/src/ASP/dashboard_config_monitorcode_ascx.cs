/*
 * Shows an embeddable script snippet built from a template file, and also writes the site id and
 * subsite root into the page script. OnInit sets the account and the derived fields. OnPreRender
 * reads template_script1.txt, rewrites its script attributes and fills its placeholders, and the
 * render step writes the result HTML-encoded so it appears as text. LoadConfig and SaveConfig pass
 * an empty ConfigParam straight through to SiteUtility. The string resource is read once per type
 * and attached in FrameworkInitialize.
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
public class dashboard_config_monitorcode_ascx : global::SydeLioController {
    
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        this.Title = "Hidden Code for Visitor Monitoring";
        // The account's Customer supplies the subsite root and site id used by render, and
        // OnPreRender reads it again.
        this.acc = global::SiteUtility.GetCurrentAccount(true);
        this.subsitepath = acc.Customer.GetSubsiteRoot(true);
        this._siteid = acc.Customer.CustomerId.ToString();
        SydeLio.SydeLioAjax.Register(this);
    }
    
    /// <summary>
    /// Builds _code, which TemplateCode returns. Because this runs in PreRender, TemplateCode is
    /// null before that stage and is set by the time render reads it.
    /// </summary>
    protected override void OnPreRender(System.EventArgs e) {
        global::Customer c = acc.Customer;
        this._urlbase = global::SiteUtility.MakeUrlBase();
        System.String code;
        // The relative file name is resolved with Server.MapPath. The using block closes the
        // reader even if ReadToEnd throws, and a missing file raises an exception here.
        using (System.IO.StreamReader sr = new System.IO.StreamReader(this.Server.MapPath("template_script1.txt"))) {
            code = sr.ReadToEnd();
        }
        // Two ordinal, case-sensitive replacements. Every "chatbutton.aspx" becomes
        // "chatapi.aspx", and the async, defer and data-cfasync attributes are inserted before
        // every "src=". For example, <script src="a.js"> becomes <script async="async"
        // defer="defer" data-cfasync="false" src="a.js">, while "SRC=" is left alone.
        code = code.Replace("chatbutton.aspx", "chatapi.aspx").Replace("src=", "async=\"async\" defer=\"defer\" data-cfasync=\"false\" src=");
        // The placeholders are filled after the rewrite above, so text brought in by the url base
        // or id is never rewritten. Every occurrence of each placeholder is replaced, and the
        // customer id is upper-cased.
        this._code = code.Replace("#URLBASE#", this._urlbase).Replace("#HCCID#", c.CustomerId.ToString().ToUpper());
    }

    public string TemplateCode {
        get {
            return this._code;
        }
    }
    
    /// <summary>
    /// Creates an empty ConfigParam, passes it to SiteUtility.LoadConfig and returns the same
    /// instance.
    /// </summary>
    [SydeLio.SydeLioAjaxMethodAttribute()]
    public ConfigParam LoadConfig() {
        ConfigParam result = new ConfigParam();
        global::SiteUtility.LoadConfig(result);
        return result;
    }
    
    private static string TrimToNull(string str) {
        if (string.IsNullOrEmpty(str)) return null;
        str = str.Trim();
        if (str.Length == 0) return null;
        return str;
    }
    
    private static void TrimToNull(ref string str, string defval) {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }
    
    /// <summary>
    /// No field cleaning happens here. The parameter goes to SiteUtility.SaveConfig unchanged, and
    /// success is reported only if that call returns.
    /// </summary>
    [SydeLio.SydeLioAjaxMethodAttribute()]
    public ConfigResult SaveConfig(ConfigParam param) {
        ConfigResult result = new ConfigResult();
        global::SiteUtility.SaveConfig(param);
        result.Ready = true;
        result.Message = @"Your configuration has been successfully saved!";
        return result;
    }
    
    /// <summary>
    /// Sets the virtual path, and reads the string resource into the static field only for the
    /// first instance of this type.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public dashboard_config_monitorcode_ascx() {
        ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_monitorcode.ascx";
        if ((global::ASP.dashboard_config_monitorcode_ascx.@__initialized == false)) {
            global::ASP.dashboard_config_monitorcode_ascx.@__stringResource = this.ReadStringResource();
            global::ASP.dashboard_config_monitorcode_ascx.@__initialized = true;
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
    /// Makes __Render__control1 the render method for this control.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.dashboard_config_monitorcode_ascx @__ctrl) {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
    }

    /// <summary>
    /// Output order: a resource slice, the encoded template, a slice, the site id, a literal that
    /// closes its quoted value and opens subsitepath, the subsite root and a final slice.
    /// </summary>
    private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                2222,
                1485,
                true});
        this.WriteUTF8ResourceString(@__w, 105980, 1485, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
         
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                3707,
                37,
                false});
        // HTML-encoding makes markup such as <script> show as &lt;script&gt; text instead of
        // running in the dashboard page.
        @__w.Write(Server.HtmlEncode(TemplateCode));
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                3744,
                1848,
                true});
        this.WriteUTF8ResourceString(@__w, 107465, 1848, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                5592,
                13,
                false});
        @__w.Write(_siteid);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                5605,
                21,
                true});
        // This literal ends the quoted site id and begins the subsitepath assignment, so these
        // writes must stay in this order.
        @__w.Write("\";\r\nvar subsitepath=\"");
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                5626,
                17,
                false});
        @__w.Write(subsitepath);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
        this.__PageInspector_BeginRenderTracing(new object[] {
                @__w,
                "/dashboard/config_monitorcode.ascx",
                5643,
                5939,
                true});
        this.WriteUTF8ResourceString(@__w, 109313, 5939, true);
        this.__PageInspector_EndRenderTracing(new object[] {
                @__w});
    }

    /// <summary>
    /// Declares no fields, so LoadConfig and SaveConfig exchange an empty object.
    /// </summary>
    [global::System.Serializable()]
    public class ConfigParam {
        
        public ConfigParam() {
        }
    }
    
    /// <summary>
    /// Reply for SaveConfig. Only Ready and Message are filled here.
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
    /// Static and shared by every instance. The flag makes sure the next field's resource is read
    /// only once.
    /// </summary>
    private static bool @__initialized;
    private static object @__stringResource;
    
    private string _siteid;
    
    private string subsitepath;
    
    private global::Account acc;

    /// <summary>
    /// Both fields are set in OnPreRender. _code holds the finished snippet returned by
    /// TemplateCode.
    /// </summary>
    private string _urlbase;

    private string _code;

    /// <summary>
    /// Returns the helper method, or null when the tracing type cannot be loaded, because
    /// throwOnError is false.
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
    /// Resolved once per type. A null value makes the begin and end tracing wrappers skip the call.
    /// </summary>
    private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

    private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

    /// <summary>
    /// Attaches the shared string resource before building the control tree that the render method
    /// relies on.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(global::ASP.dashboard_config_monitorcode_ascx.@__stringResource, 0);
        this.@__BuildControlTree(this);
    }
}
}
