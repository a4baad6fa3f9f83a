/*
 * Drives a chat text link settings panel. It shows the embed script for the current customer and
 * exposes Ajax-attributed methods that load and save the link settings. OnInit captures the
 * account, the subsite path and the customer id. OnPreRender builds the embed script from
 * template_script1.txt, points it at chatlink.aspx and fills in the URL base and the id.
 * __Render__control1 then writes resource text interleaved with these values. SaveConfig trims
 * most submitted strings and stores blanks and default values as null.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_chatlink_ascx : SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private Account acc;
        
        protected override void OnInit(System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Chat Text Link";
            // acc is kept in a field because OnPreRender reads its Customer again.
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
        }
        
        private string _urlbase;
        
        private string _code;
        
        /// <summary>
        /// Runs after OnInit, so acc is already set. _urlbase and _code are filled here, just
        /// before the render delegate writes them.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e) {
            Customer cust = acc.Customer;
            _urlbase = SiteUtility.MakeUrlBase();
            string template;
            // The relative path resolves against the current request's folder, and the whole file
            // is read again on every request.
            using (StreamReader reader = new StreamReader(this.Server.MapPath("template_script1.txt"))) {
                template = reader.ReadToEnd();
            }
            // Runs before the placeholder pass, so every chatbutton.aspx in the template text
            // becomes chatlink.aspx.
            template = template.Replace("chatbutton.aspx", "chatlink.aspx");
            // Replaces every occurrence of both placeholders, and #HCCID# gets the upper-cased id,
            // so an id of ab12 becomes AB12.
            _code = template.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
        }
        
        public string TemplateCode {
            get {
                return _code;
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Null or empty input gives null. Otherwise the value is trimmed, and input that is all
        /// whitespace also gives null: "  1 " becomes "1", and "   " becomes null.
        /// </summary>
        private static string TrimToNull(string str) {
            if (string.IsNullOrEmpty(str)) {
                return null;
            }
            str = str.Trim();
            if ((str.Length == 0)) {
                return null;
            }
            return str;
        }
        
        /// <summary>
        /// After trimming, the value is also cleared when it equals defval, so defaults are stored
        /// as null. With defval "" this never matches, because an empty trimmed result is already
        /// null, and the call is only a trim.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult ret = new ConfigResult();
            // A LinkVisible of " 1 " trims to "1", matches the default and is saved as null, while
            // "0" is kept.
            TrimToNull(ref param.LinkVisible, "1");
            TrimToNull(ref param.MonitorShowOffline, "1");
            TrimToNull(ref param.LinkOnlineCode, "");
            TrimToNull(ref param.LinkOfflineCode, "");
            TrimToNull(ref param.LinkOnlineTooltip, "");
            TrimToNull(ref param.LinkOfflineTooltip, "");
            // ButtonOpenNewWindow reaches SaveConfig exactly as submitted, without trimming.
            SiteUtility.SaveConfig(param);
            // No check in this method can fail, so Ready is always true here and Field and ErrCode
            // stay null.
            ret.Ready = true;
            ret.Message = "Your configuration has been successfully saved!";
            return ret;
        }
        
        /// <summary>
        /// Every setting is a string, flags included; SaveConfig stores the default "1" of
        /// LinkVisible and MonitorShowOffline as null.
        /// </summary>
        [System.Serializable()]
        public class ConfigParam {
            
            public string LinkVisible;
            
            public string MonitorShowOffline;
            
            public string LinkOnlineCode;
            
            public string LinkOfflineCode;
            
            public string LinkOnlineTooltip;
            
            public string LinkOfflineTooltip;
            
            public string ButtonOpenNewWindow;
        }
        
        [System.Serializable()]
        public class ConfigResult {
            
            public bool Ready;
            
            public string Field;
            
            public string ErrCode;
            
            public string Message;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_config_chatlink_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/config_chatlink.ascx";
            if ((global::ASP.dashboard_config_chatlink_ascx.__initialized == false)) {
                global::ASP.dashboard_config_chatlink_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_chatlink_ascx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(dashboard_config_chatlink_ascx __ctrl) {
            // Sets only a render delegate. The control has no children, so __Render__control1
            // produces all of its output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        2660,
                        3042,
                        true});
            // Writes a fixed slice of the string resource set in FrameworkInitialize; each later
            // slice continues at the end of the one before.
            this.WriteUTF8ResourceString(__w, 0, 3042, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        5702,
                        13,
                        false});
            // _urlbase is written unescaped.
            __w.Write(_urlbase);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        5715,
                        423,
                        true});
            this.WriteUTF8ResourceString(__w, 3042, 423, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        6138,
                        37,
                        false});
            // HtmlEncode makes the embed script show as text on this page instead of running.
            __w.Write(this.Server.HtmlEncode(TemplateCode));
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        6175,
                        14630,
                        true});
            this.WriteUTF8ResourceString(__w, 3465, 14630, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        20805,
                        13,
                        false});
            // Written inside a double-quoted script string. The next literal closes that string
            // and opens the one for subsitepath.
            __w.Write(_siteid);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        20818,
                        21,
                        true});
            __w.Write("\";\r\nvar subsitepath=\"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        20839,
                        17,
                        false});
            // subsitepath is written unescaped inside its script string.
            __w.Write(subsitepath);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_chatlink.ascx",
                        20856,
                        5633,
                        true});
            this.WriteUTF8ResourceString(__w, 18095, 5633, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }

        /// <summary>
        /// The helper type is looked up without throwing, so a missing assembly gives null and the
        /// tracing wrappers skip their calls.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type t = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((t != null)) {
                return t.GetMethod(helperName);
            }
            else {
                return null;
            }
        }

        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((dashboard_config_chatlink_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                dashboard_config_chatlink_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }

        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((dashboard_config_chatlink_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                dashboard_config_chatlink_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Has to come before rendering, because every WriteUTF8ResourceString call in the
            // delegate reads through this pointer.
            this.SetStringResourcePointer(global::ASP.dashboard_config_chatlink_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }

        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    }
}
