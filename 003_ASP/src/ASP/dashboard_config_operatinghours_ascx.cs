/*
 * Serves the operating-hours settings panel. OnInit reads the current account's subsite root and
 * customer id and registers the control for Ajax. LoadConfig fills a new ConfigParam through
 * SiteUtility.LoadConfig and returns it. SaveConfig trims every field, turning blank ones into
 * null, and then hands the same object to SiteUtility.SaveConfig. Rendering writes two large
 * string-resource slices around the site id and subsite path, with tracing around each write that
 * runs only when the helper can be found.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Handlers;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_operatinghours_ascx : global::SydeLioController
    {

        /// <summary>
        /// Set by the first instance constructed, after it has read the string resource into
        /// __stringResource for all later instances.
        /// </summary>
        private static bool @__initialized;

        private static global::System.Object @__stringResource;

        /// <summary>
        /// Loaded once for the type. It stays null when the tracing helper type is unavailable, and
        /// then every begin-tracing block is skipped.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_BeginRenderTracingMethod = @__PageInspector_LoadHelper("BeginRenderTracing");
        /// <summary>
        /// Carries every setting as a string, with a Check/Val pair for weekend, weekday and each
        /// day numbered 0 to 6. The same shape is used for loading and for saving.
        /// </summary>
        [Serializable]
        public class ConfigParam
        {
            public string OperatingHoursEnable;
            public string OperatingHoursForceOffline;
            public string OperatingHoursSchedule;
            public string OperatingHoursCheckWeekend;
            public string OperatingHoursValWeekend;
            public string OperatingHoursCheckWeekday;
            public string OperatingHoursValWeekday;
            public string OperatingHoursCheckDay0;
            public string OperatingHoursValDay0;
            public string OperatingHoursCheckDay1;
            public string OperatingHoursValDay1;
            public string OperatingHoursCheckDay2;
            public string OperatingHoursValDay2;
            public string OperatingHoursCheckDay3;
            public string OperatingHoursValDay3;
            public string OperatingHoursCheckDay4;
            public string OperatingHoursValDay4;
            public string OperatingHoursCheckDay5;
            public string OperatingHoursValDay5;
            public string OperatingHoursCheckDay6;
            public string OperatingHoursValDay6;
        }

        /// <summary>
        /// The end-tracing counterpart, also null when the helper is missing, in which case each
        /// end block is skipped.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_EndRenderTracingMethod = @__PageInspector_LoadHelper("EndRenderTracing");

        private string _siteid;
        private string subsitepath;
        private Account acc;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The account comes first since both the subsite root and the site id come from its
            // customer; the render method later writes both into the page script.
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            // Makes the methods marked SydeLioAjaxMethod callable from the page script for this
            // request.
            SydeLio.SydeLioAjax.Register(this);
        }

        [SydeLio.SydeLioAjaxMethod]
        public ConfigParam LoadConfig()
        {
            // Starts with every field null, so any field that LoadConfig leaves unset reaches the
            // client as null.
            var config = new ConfigParam();
            SiteUtility.LoadConfig(config);
            return config;
        }

        [Serializable]
        public class ConfigResult
        {
            public bool Ready;
            public string Field;
            public string ErrCode;
            public string Message;
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only input, and otherwise the trimmed string.
        /// For example "  08:00 " becomes "08:00" and "   " becomes null.
        /// </summary>
        private static string TrimToNull(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            str = str.Trim();
            if (str.Length == 0)
                return null;
            return str;
        }
        /// <summary>
        /// Trims through the reference so the caller's field changes in place, then clears it when
        /// the trimmed value equals defval.
        /// </summary>
        private static void TrimToNull(ref string str, string defval)
        {
            str = TrimToNull(str);
            if (str == defval)
                str = null;
        }

        [SydeLio.SydeLioAjaxMethod]
        public ConfigResult SaveConfig(ConfigParam param)
        {
            // param must be non-null because every field is reached through it.
            var ret = new ConfigResult();
            // All 21 fields of ConfigParam are normalized in place, Check and Val alike, before
            // anything is stored.
            TrimToNull(ref param.OperatingHoursEnable, "");
            TrimToNull(ref param.OperatingHoursForceOffline, "");
            TrimToNull(ref param.OperatingHoursSchedule, "");
            TrimToNull(ref param.OperatingHoursCheckDay0, "");
            TrimToNull(ref param.OperatingHoursCheckDay1, "");
            TrimToNull(ref param.OperatingHoursCheckDay2, "");
            TrimToNull(ref param.OperatingHoursCheckDay3, "");
            TrimToNull(ref param.OperatingHoursCheckDay4, "");
            TrimToNull(ref param.OperatingHoursCheckDay5, "");
            TrimToNull(ref param.OperatingHoursCheckDay6, "");
            TrimToNull(ref param.OperatingHoursCheckWeekday, "");
            TrimToNull(ref param.OperatingHoursCheckWeekend, "");
            TrimToNull(ref param.OperatingHoursValDay0, "");
            TrimToNull(ref param.OperatingHoursValDay1, "");
            TrimToNull(ref param.OperatingHoursValDay2, "");
            TrimToNull(ref param.OperatingHoursValDay3, "");
            TrimToNull(ref param.OperatingHoursValDay4, "");
            TrimToNull(ref param.OperatingHoursValDay5, "");
            TrimToNull(ref param.OperatingHoursValDay6, "");
            TrimToNull(ref param.OperatingHoursValWeekday, "");
            TrimToNull(ref param.OperatingHoursValWeekend, "");
            // The normalized object itself is saved, so blank inputs are stored as null rather
            // than as empty or space-filled strings.
            SiteUtility.SaveConfig(param);
            // Success is reported once SaveConfig returns; an exception from it propagates instead
            // of filling ErrCode or Field.
            ret.Ready = true;
            ret.Message = "Your configuration has been successfully saved!";
            return ret;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_operatinghours_ascx()
        {
            ((global::System.Web.UI.UserControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_operatinghours.ascx";
            // Only the first instance reads the resource; FrameworkInitialize then points each
            // instance at the cached object.
            if ((dashboard_config_operatinghours_ascx.@__initialized == false))
            {
                dashboard_config_operatinghours_ascx.@__stringResource = this.ReadStringResource();
                dashboard_config_operatinghours_ascx.@__initialized = true;
            }
        }

        /// <summary>
        /// Casts the context profile; a profile of any other type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(dashboard_config_operatinghours_ascx @__ctrl)
        {
            // All output goes through this render delegate rather than through child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes a resource slice, the site id, a literal, the subsite path and a final resource
        /// slice. The literal ends one script statement and opens the quoted subsitepath value, so
        /// the site id and the path must stay in this order between the two slices.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            global::System.Object[] @__PageInspectorTraceParameters;
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[5];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspectorTraceParameters[1] = "/dashboard/config_operatinghours.ascx";
                @__PageInspectorTraceParameters[2] = 4003;
                @__PageInspectorTraceParameters[3] = 12631;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // Copies the first resource slice by offset and size; the last argument is the
            // ASCII-only flag of WriteUTF8ResourceString.
            this.WriteUTF8ResourceString(@__w, 394402, 12631, true);
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[1];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspector_EndRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[5];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspectorTraceParameters[1] = "/dashboard/config_operatinghours.ascx";
                @__PageInspectorTraceParameters[2] = 16634;
                @__PageInspectorTraceParameters[3] = 13;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The customer id in its ToString form, written without encoding.
            @__w.Write(this._siteid);
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[1];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspector_EndRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[5];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspectorTraceParameters[1] = "/dashboard/config_operatinghours.ascx";
                @__PageInspectorTraceParameters[2] = 16647;
                @__PageInspectorTraceParameters[3] = 27;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            @__w.Write("\";\r\n    var subsitepath = \"");
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[1];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspector_EndRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[5];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspectorTraceParameters[1] = "/dashboard/config_operatinghours.ascx";
                @__PageInspectorTraceParameters[2] = 16674;
                @__PageInspectorTraceParameters[3] = 17;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The subsite root exactly as GetSubsiteRoot(true) returned it, written without
            // encoding inside the quotes opened just before.
            @__w.Write(this.subsitepath);
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[1];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspector_EndRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[5];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspectorTraceParameters[1] = "/dashboard/config_operatinghours.ascx";
                @__PageInspectorTraceParameters[2] = 16691;
                @__PageInspectorTraceParameters[3] = 6240;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The closing resource slice, which completes the markup and script begun by the first
            // slice.
            this.WriteUTF8ResourceString(@__w, 407033, 6240, true);
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[1];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspector_EndRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
        }

        /// <summary>
        /// Looks up the helper type by name without throwing when it is absent, and returns the
        /// named public method or null.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_LoadHelper(System.String helperName)
        {
            global::System.Type traceHelperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.Visual" +
                    "Studio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyTok" +
                    "en=b03f5f7f11d50a3a", false, false);
            if ((traceHelperType != null))
            {
                return traceHelperType.GetMethod(helperName);
            }
            return null;
        }

        /// <summary>
        /// Invokes the begin method with a prepared argument array only when it was found; the
        /// render method calls the field directly instead.
        /// </summary>
        private void @__PageInspector_BeginRenderTracing(object[] parameters)
        {
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }

        private void @__PageInspector_EndRenderTracing(object[] parameters)
        {
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Points the base at the cached resource from offset 0 before the render delegate is
            // installed, so the slice writes can read it.
            base.SetStringResourcePointer(dashboard_config_operatinghours_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }

    }
}
