/*
 * Serves the custom CSS page: OnInit resolves the current account, its subsite root and customer
 * id, and registers the control so the page script can call LoadConfig and SaveConfig. Rendering
 * writes two stored markup slices, with the site id, subsite path and LC version placed into
 * script variables between them. LoadConfig returns the stored StyleCode, and SaveConfig stores
 * whatever StyleCode arrives, without trimming or validation.
 */
using System;
using System.Web.Profile;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Newtonsoft.Json;
using SydeLio;
using CuteWebUI;

namespace ASP
{
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public
    class dashboard_config_embedstyle_ascx : global::SydeLioController
    {
        private static bool @__initialized;
        private static object @__stringResource;
        /// <summary>
        /// Filled in OnInit and written into the page script during render, so rendering relies on
        /// OnInit having run.
        /// </summary>
        private string _siteid;
        private string subsitepath;
        private global::Account acc;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Title = "Custom CSS";

            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();

            // Registration makes the [SydeLioAjaxMethod] methods below callable from the page
            // script.
            SydeLioAjax.Register(this);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_config_embedstyle_ascx()
        {
            this.AppRelativeVirtualPath = "~/dashboard/config_embedstyle.ascx";
            // Only the first instance reads the string resource; later instances reuse the static
            // object.
            if ((global::ASP.dashboard_config_embedstyle_ascx.@__initialized == false))
            {
                global::ASP.dashboard_config_embedstyle_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_embedstyle_ascx.@__initialized = true;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_config_embedstyle_ascx @__ctrl)
        {
            // No child controls are added, so the render delegate writes the whole output itself.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        1810,
                        3056,
                        true});
            #pragma warning disable 219, 162
            // Writes the first slice of stored markup from the string resource attached in
            // FrameworkInitialize, ending where the site id is inserted.
            this.WriteUTF8ResourceString(__w, 208051, 3066, false);
            #pragma warning restore 219, 162
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        4866,
                        13,
                        false});
            __w.Write(this._siteid);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        4879,
                        27,
                        true});
            // Starts with the closing quote of the site id string and opens a double-quoted string
            // for the subsite path.
            __w.Write("\";\r\n    var subsitepath = \"");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        4906,
                        17,
                        false});
            __w.Write(this.subsitepath);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        4923,
                        22,
                        true});
            // The string opened here uses a single quote, so the LC version sits inside single
            // quotes.
            __w.Write("\";\r\n\tvar lcversion = \'");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        4945,
                        27,
                        false});
            __w.Write(this.acc.Customer.LCVersion);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedstyle.ascx",
                        4972,
                        1965,
                        true});
            #pragma warning disable 219, 162
            // Writes the rest of the stored markup after the LC version.
            this.WriteUTF8ResourceString(__w, 211117, 1965, true);
            #pragma warning restore 219, 162
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        /// <summary>
        /// With throwOnError false, a missing tracing assembly yields null, and both trace wrappers
        /// then do nothing.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(global::System.String helperName)
        {
            global::System.Type helpersType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helpersType != null))
            {
                return helpersType.GetMethod(helperName);
            }
            return null;
        }
        private void __PageInspector_BeginRenderTracing(global::System.Object[] parameters)
        {
            if ((global::ASP.dashboard_config_embedstyle_ascx.__PageInspector_BeginRenderTracingMethod != null))
            {
                global::ASP.dashboard_config_embedstyle_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        private void __PageInspector_EndRenderTracing(global::System.Object[] parameters)
        {
            if ((global::ASP.dashboard_config_embedstyle_ascx.__PageInspector_EndRenderTracingMethod != null))
            {
                global::ASP.dashboard_config_embedstyle_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_config_embedstyle_ascx.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
        /// <summary>
        /// Only the begin and end helpers are loaded, since this control builds no child controls
        /// that would need SetTraceData; each field is set once at type initialization.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_config_embedstyle_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        private static global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_config_embedstyle_ascx.__PageInspector_LoadHelper("EndRenderTracing");

        /// <summary>
        /// Returns exactly what SiteUtility.LoadConfig fills in; unlike the layout control, no
        /// default value is forced.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethod]
        public global::ASP.dashboard_config_embedstyle_ascx.ConfigParam LoadConfig()
        {
            global::ASP.dashboard_config_embedstyle_ascx.ConfigParam param = new global::ASP.dashboard_config_embedstyle_ascx.ConfigParam();
            global::SiteUtility.LoadConfig(param);
            return param;
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only input and the trimmed text otherwise, so
        /// "  a{}  " gives "a{}".
        /// </summary>
        static string TrimToNull(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            str = str.Trim();
            if (str.Length == 0) return null;
            return str;
        }
        /// <summary>
        /// Trims to null and then nulls a value equal to defval; with defval "", only the trimming
        /// has any effect.
        /// </summary>
        static void TrimToNull(ref string str, string defval)
        {
            str = TrimToNull(str);
            if (str == defval) str = null;
        }

        /// <summary>
        /// Saves StyleCode as received, with no trimming or check, and reports Ready true unless
        /// SiteUtility.SaveConfig throws; Field and ErrCode stay null.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethod]
        public global::ASP.dashboard_config_embedstyle_ascx.ConfigResult SaveConfig(global::ASP.dashboard_config_embedstyle_ascx.ConfigParam param)
        {
            global::ASP.dashboard_config_embedstyle_ascx.ConfigResult result = new global::ASP.dashboard_config_embedstyle_ascx.ConfigResult();


            #region "Save Config"
            SiteUtility.SaveConfig(param);
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            #endregion

            return result;
        }

    #region "ajax operation"
    /// <summary>
    /// Holds the custom CSS text as one string, which the page script receives through LoadConfig
    /// and sends back through SaveConfig.
    /// </summary>
    [Serializable]
    public class ConfigParam
    {
        public string StyleCode;
    }
    /// <summary>
    /// Ready is set true on every save that returns; Field and ErrCode are not set by this control.
    /// </summary>
    [Serializable]
    public class ConfigResult
    {

        public bool Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }
    #endregion

    }
}
