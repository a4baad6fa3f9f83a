/*
 * Server-side code for five dashboard user controls, each deriving from SydeLioController and
 * bound to its .ascx path in its constructor. Each constructor loads its type's shared string
 * resource once into a static field, and FrameworkInitialize points the control at that resource
 * and then builds its control tree. The chart and localization controls copy ranges of that
 * resource to the output, interleaved with field values set in OnInit. They also register with
 * SydeLioAjax and expose SydeLioAjaxMethod-marked methods that pass requests to SubsiteService,
 * SiteUtility and ConfigLangItem. The test page builds an embed script from a template file and
 * query-string options, and the canned-response control emits one fixed block of markup and
 * script.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Text;

namespace ASP {
    
    
    /// <summary>
    ///_dashboard_chart_chats_ascx 的类。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_chart_chats_ascx : global::SydeLioController {
        
        /// <summary>
        /// Set by the first constructor that runs, so the string resource is read once per type
        /// rather than once per instance.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared handle to this control's string resource; the offsets in the render method index
        /// into it once FrameworkInitialize hands it to SetStringResourcePointer.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        ///配置文件对象。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the request's profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///应用程序的 ApplicationInstance。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast assumes the running HttpApplication is an ASP.global_asax instance.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// A new service object is created with each control instance, and LoadChartChats forwards
        /// every chart query to it.
        /// </summary>
        private global::SydeLioSubsite.SubsiteService @service = new global::SydeLioSubsite.SubsiteService();
        
        private string @authinfo;
        
        /// <summary>
        /// Holds the option markup built by BuildRange, which the render method writes between two
        /// resource blocks; it stays empty until OnInit runs.
        /// </summary>
        private string @range = "";
        
        /// <summary>
        /// Default start date, six days before today, so together with date2 it covers seven
        /// calendar days including today; it is also the start of the Last 7 days option.
        /// </summary>
        private string @date1;
        
        /// <summary>
        /// Default end date, today; most options built in BuildRange end on it.
        /// </summary>
        private string @date2;
        
        /// <summary>
        ///Page_Init 的实例实现。
        ///</summary>
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Chats";
            date1 = System.DateTime.Now.AddDays(-6).ToString("yyyy/MM/dd");
            date2 = System.DateTime.Now.ToString("yyyy/MM/dd");
            // BuildRange reads date1 and date2, so it has to run after both are assigned.
            BuildRange();
            // The returned account is discarded here.
            SiteUtility.GetCurrentAccount(true);
            
            // Registers this instance with SydeLioAjax after the date fields and the range markup
            // are ready.
            SydeLio.SydeLioAjax.Register(this);
            
        }
        
        /// <summary>
        /// Parses both strings with Convert.ToDateTime, which reads them under the current culture,
        /// turns null into DateTime.MinValue and throws FormatException on unreadable text. It then
        /// asks the service for the data between the two dates. The option values from BuildRange
        /// use the same yyyy/MM/dd form.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethodAttribute()]
        public string[] LoadChartChats(string dtstartstring, string dtendstring) {
            DateTime dtstart = Convert.ToDateTime(dtstartstring);
            DateTime dtend = Convert.ToDateTime(dtendstring);
            
            return service.LoadChartChats(authinfo, dtstart, dtend);
            
        }
        
        /// <summary>
        /// Builds one option per preset period, each value being a start and end date in yyyy/MM/dd
        /// joined by a comma; week offsets come from dw, the number of days since the last Sunday.
        /// Example on a Wednesday (dw 3): Sun - Today starts at today-3, Mon - Today at today-2,
        /// Last week (Sun - Sat) runs today-10 to today-4, Last week (Mon - Sun) runs today-9 to
        /// today-3, and Last business week runs today-9 to today-5.
        /// </summary>
        private void BuildRange() {
            
            DateTime today = DateTime.Now;
            int dw = DayInWeek(today.DayOfWeek);
            DateTime n = DateTime.Now;
            // First day of the current month, rebuilt by formatting year and month, appending /01
            // and parsing the text back under the current culture; in a custom format string the
            // slash becomes the culture's date separator.
            DateTime nows = Convert.ToDateTime(n.ToString("yyyy/MM") + "/01");
            // The day before the first is the last day of the previous month, and its year and
            // month give lasts, that month's first day; in January this rolls back into December
            // of the year before.
            DateTime l = nows.AddDays(-1);
            DateTime lasts = Convert.ToDateTime(l.ToString("yyyy/MM") + "/01");
            
            StringBuilder sb = new StringBuilder();
            
            // Uses the same date1 and date2 that the render method writes as the default, so the
            // first option matches the default period.
            sb.AppendLine("<option value='" + date1 + "," + date2 + "'>Last 7 days</option>");
            sb.AppendLine("<option value='" + today.AddDays(-1 * dw).ToString("yyyy/MM/dd") + "," + date2 + "'>This week(Sun - Today)</option>");
            // On a Sunday dw is 0, so a Monday start would fall tomorrow; the Mon - Today option
            // is left out on that day.
            if (dw != 0)
                sb.AppendLine("<option value='" + today.AddDays(1 - dw).ToString("yyyy/MM/dd") + "," + date2 + "'>This week(Mon - Today)</option>");
            
            sb.AppendLine("<option value='" + today.AddDays(-7 - dw).ToString("yyyy/MM/dd") + "," + today.AddDays(-1 - dw).ToString("yyyy/MM/dd") + "'>Last week(Sun - Sat)</option>");
            // On a Sunday (dw 0) this runs from today-6 to today, so the period ends on the
            // current day.
            sb.AppendLine("<option value='" + today.AddDays(-6 - dw).ToString("yyyy/MM/dd") + "," + today.AddDays(-dw).ToString("yyyy/MM/dd") + "'>Last week(Mon - Sun)</option>");
            
            // Ends two days before the Sunday that closes the Mon - Sun option, which is that
            // week's Friday.
            sb.AppendLine("<option value='" + today.AddDays(-6 - dw).ToString("yyyy/MM/dd") + "," + today.AddDays(-2 - dw).ToString("yyyy/MM/dd") + "'>Last business week(Mon - Fri)</option>");
            
            sb.AppendLine("<option value='" + today.AddDays(-13).ToString("yyyy/MM/dd") + "," + date2 + "'>Last 14 days</option>");
            // If today is the 15th, this starts 14 days back on the 1st and ends today.
            sb.AppendLine("<option value='" + nows.ToString("yyyy/MM/dd") + "," + date2 + "'>This month</option>");        
            sb.AppendLine("<option value='" + today.AddDays(-29).ToString("yyyy/MM/dd") + "," + date2 + "'>Last 30 days</option>");
            // Runs from the previous month's first day to the day before this month's first, so
            // its length follows that month, from 28 to 31 days.
            sb.AppendLine("<option value='" + lasts.ToString("yyyy/MM/dd") + "," + nows.AddDays(-1).ToString("yyyy/MM/dd") + "'>Last month</option>");

            
            // Stored for the render method, which writes it as-is into the output.
            range = sb.ToString();
        }
        
        /// <summary>
        /// Maps Sunday through Saturday to 0 through 6, the same numbers the DayOfWeek enum uses;
        /// any other value reaches default and yields 0.
        /// </summary>
        private int DayInWeek(DayOfWeek dow) {
            int dw = 0;
            switch (dow) {
                case DayOfWeek.Sunday: {
                    dw = 0;
                    break;
                }
                case DayOfWeek.Monday: {
                    dw = 1;
                    break;
                }
                case DayOfWeek.Tuesday: {
                    dw = 2;
                    break;
                }
                case DayOfWeek.Wednesday: {
                    dw = 3;
                    break;
                }
                case DayOfWeek.Thursday: {
                    dw = 4;
                    break;
                }
                case DayOfWeek.Friday: {
                    dw = 5;
                    break;
                }
                case DayOfWeek.Saturday: {
                    dw = 6;
                    break;
                }
                default: {
                    break;
                }
            }
            return dw;
        }
        
        /// <summary>
        ///生成页层次结构。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.dashboard_chart_chats_ascx @__ctrl) {
            // Output comes from the __Render__control1 delegate rather than from child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes, in order: a resource block, the range options, a second block, date1, the text
        /// ", ", date2, and a final block. Each WriteUTF8ResourceString call takes an offset and a
        /// byte count into the string resource. Each Begin/End tracing pair brackets one piece,
        /// passing the writer, the source path, the source offset and length, and a flag that is
        /// true for literal text and false for a field value.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 3612, 743, true });
            this.WriteUTF8ResourceString(@__w, 62324, 743, true);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 4355, 11, false });
            @__w.Write(range);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 4366, 650, true });
            this.WriteUTF8ResourceString(@__w, 63067, 650, true);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 5016, 11, false });
            // date1 and date2 go out with the four characters quote, comma, space, quote between
            // them.
            @__w.Write(date1);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 5027, 4, true });
            @__w.Write("\", \"");
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 5031, 11, false });
            @__w.Write(date2);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/chart_chats.ascx", 5042, 2244, true });
            this.WriteUTF8ResourceString(@__w, 63717, 2244, true);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the control at the shared resource from offset 0 before the control tree that
            // renders from it is built.
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_chart_chats_ascx() {
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/chart_chats.ascx";
            // The first instance loads the resource, and later instances reuse the static copy.
            if ((global::ASP.dashboard_chart_chats_ascx.@__initialized == false)) {
                global::ASP.dashboard_chart_chats_ascx.@__stringResource = ((global::System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_chart_chats_ascx.@__initialized = true;
            }
        }
        #region 以下是由 Microsoft.VisualStudio.Web.PageInspector.CodeGenerator.InspectorGeneratedCodeHelper 方法生成的代码块。
        /// <summary>
        /// Looks up the Page Inspector trace helper type by assembly-qualified name with
        /// throwOnError false, so an assembly that cannot be loaded gives null, and every tracing
        /// wrapper then does nothing.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Resolved once, when the type is first used; it may be null.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_chart_chats_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_chart_chats_ascx.__PageInspector_LoadHelper("EndRenderTracing");
        
        /// <summary>
        /// Invokes the static helper with the packed argument array, or skips the call when the
        /// helper was not found.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_chart_chats_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.dashboard_chart_chats_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_chart_chats_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.dashboard_chart_chats_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        #endregion
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///_dashboard_config_localization_ascx 的类。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_localization_ascx : global::SydeLioController {
        
        /// <summary>
        /// Same once-per-type resource load as in the chart control.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        ///配置文件对象。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///应用程序的 ApplicationInstance。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Customer id as text, written into the page script as the siteid variable.
        /// </summary>
        private string @_siteid;
        
        /// <summary>
        /// Subsite root of the customer, used both as the prefix of the string-table script URL and
        /// as the subsitepath script variable.
        /// </summary>
        private string @subsitepath;
        
        private global::Account @acc;
        
        /// <summary>
        ///Page_Init 的实例实现。
        ///</summary>
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(e);
            
            // GetCurrentAccount(true) has to yield an account with a Customer; a null on either
            // would throw NullReferenceException on the next lines.
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            
            // Registers this instance with SydeLioAjax once the account fields are set.
            SydeLio.SydeLioAjax.Register(this);
            
        }

        /// <summary>
        /// Passed whole to SiteUtility.LoadConfig and SiteUtility.SaveConfig, with the language
        /// list carried separately in LangItems.
        /// </summary>
        [global::System.Serializable]
        public class ConfigParam
        {
            public ConfigLangItem[] LangItems;
        }

        /// <summary>
        /// Reply of SaveConfig; only Ready and Message are set in this class, so Field and ErrCode
        /// stay null.
        /// </summary>
        [global::System.Serializable]
        public class ConfigResult
        {
            public bool Ready;
            public string Field;
            public string ErrCode;
            public string Message;
        }
        
        /// <summary>
        /// Hands a new ConfigParam to SiteUtility.LoadConfig, then replaces LangItems with the list
        /// from ConfigLangItem.LoadLangList. The returned language items therefore always come from
        /// that list, whatever LoadConfig put there.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethodAttribute()]
        public global::ASP.dashboard_config_localization_ascx.ConfigParam LoadConfig() {
            var param = new ConfigParam();
            
            SiteUtility.LoadConfig(param);
            
            param.LangItems = ConfigLangItem.LoadLangList().ToArray();
            
            return param;
        }

        /// <summary>
        /// A null param throws ArgumentNullException before anything is saved. Site settings go
        /// through SiteUtility.SaveConfig first. The language list is saved only when LangItems is
        /// non-null, so this method leaves the stored list alone when a request has no language
        /// items. If either save throws, the exception propagates and no ConfigResult is returned.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethodAttribute()]
        public global::ASP.dashboard_config_localization_ascx.ConfigResult SaveConfig(ConfigParam param) {
            var result = new ConfigResult();
            
            if (param == null)
                throw new ArgumentNullException("param");

            SiteUtility.SaveConfig(param);
         
            if (param.LangItems != null)
            {
                ConfigLangItem.SaveLangList(param.LangItems);
            }
            
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            
            return result;
        }
        
        /// <summary>
        /// Returns null for null, empty or whitespace-only input and the trimmed text otherwise;
        /// for example "  en " becomes "en" and "   " becomes null.
        /// </summary>
        private static string TrimToNull(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            str = str.Trim();
            if (str.Length == 0) return null;
            return str;
        }
        
        /// <summary>
        ///生成页层次结构。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.dashboard_config_localization_ascx @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes a large resource block and then a script tag whose src is subsitepath plus
        /// /globalstringtable.aspx?forconfig=1. Next come a config_lang.js tag and an inline script
        /// that sets siteid and subsitepath, followed by a closing resource block. Field values are
        /// written as-is between double quotes, and the tracing pairs follow the same pattern as in
        /// the chart control.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 2234, 20368, true });
            this.WriteUTF8ResourceString(@__w, 40551, 20368, true);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 22740, 40, true });
            @__w.Write("\r\n\r\n<script type=\"text/javascript\" src=\"");
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 22780, 17, false });
            @__w.Write(subsitepath);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 22797, 205, true });
            @__w.Write("/globalstringtable.aspx?forconfig=1\"></script>\r\n\r\n<script type=\"text/javascript\" src=\"config_lang.js\"></script>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n$('[data-toggle=\"tooltip\"]').tooltip();\r\n\r\nvar siteid=\"");
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 23002, 13, false });
            @__w.Write(_siteid);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 23015, 21, true });
            @__w.Write("\";\r\nvar subsitepath=\"");
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 23036, 17, false });
            @__w.Write(subsitepath);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
            this.__PageInspector_BeginRenderTracing(new object[] { @__w, "/dashboard/config_localization.ascx", 23053, 1405, true });
            this.WriteUTF8ResourceString(@__w, 60919, 1405, true);
            this.__PageInspector_EndRenderTracing(new object[] { @__w });
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the control at the shared resource before the tree that registers the render
            // delegate is built.
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_localization_ascx() {
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_localization.ascx";
            if ((global::ASP.dashboard_config_localization_ascx.@__initialized == false)) {
                global::ASP.dashboard_config_localization_ascx.@__stringResource = ((global::System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_localization_ascx.@__initialized = true;
            }
        }
        #region 以下是由 Microsoft.VisualStudio.Web.PageInspector.CodeGenerator.InspectorGeneratedCodeHelper 方法生成的代码块。
        /// <summary>
        /// Same reflective lookup as in the chart control; a null result turns the tracing wrappers
        /// into no-ops.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        private static global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_config_localization_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_config_localization_ascx.__PageInspector_LoadHelper("EndRenderTracing");
        
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_config_localization_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.dashboard_config_localization_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_config_localization_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.dashboard_config_localization_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        #endregion
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///_dashboard_config_cannedmessage_ascx 的类。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_config_cannedmessage_ascx : global::SydeLioController {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        ///配置文件对象。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///应用程序的 ApplicationInstance。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Page_Init 的实例实现。
        ///</summary>
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(e);
            // Only the title is set here; this control has no fields or AJAX methods of its own.
            this.Title = "Canned Responses";
            
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_cannedmessage_ascx() {
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_cannedmessage.ascx";
            if ((global::ASP.dashboard_config_cannedmessage_ascx.@__initialized == false)) {
                global::ASP.dashboard_config_cannedmessage_ascx.@__stringResource = ((global::System.Web.UI.TemplateControl)(this)).ReadStringResource();
                global::ASP.dashboard_config_cannedmessage_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///生成页层次结构。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.dashboard_config_cannedmessage_ascx @__ctrl) {
            // Adds one LiteralControl, holding all of the markup and script, as the control's only
            // parsed child.
            global::System.Web.UI.LiteralControl @__ctrl1;
            global::System.Web.UI.IParserAccessor @__parser;
            @__ctrl1 = this.@__BuildControl__control2();
            @__parser = @__ctrl;
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control2() {
            global::System.Web.UI.LiteralControl @__ctrl;
            // The markup has an intro describing the %%USER%% and %%OPERATOR%% tags, an empty
            // container and a hidden import panel. Its script loads config_cannedmessage.ascx.xml
            // synchronously, with a timestamp query so each load uses a new URL, and passes the
            // result to jsml.parse_xmldoc. After 500 ms it shows the import panel only when
            // CustomerService.GetSnippetsAsync returns a non-empty list. Import calls
            // SyncOldSnippets(true), reports the count and reloads; Ignore asks for confirmation,
            // calls SyncOldSnippets(false) and hides the panel.
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<style>\r\n\t#inp_desc P, .contentTD P {\r\n\t\tpadding: 0px;\r\n\t\tmargin: 0px;\r\n\t\tcolor: black;\r\n\t}\r\n</style>\r\n<div class=\"panel panel-default\">\r\n\t<div class=\"panel-heading\">\r\n\t\t<h3 class=\"panel-title\"><i class=\"fa fa-copy\"></i>&nbsp;Canned Responses</h3>\r\n\t</div>\r\n\t<div class=\"form-horizontal\">\r\n\t\t<div class=\"panel-body\">\r\n\t\t\t<p style=\"margin-bottom: 0\">\r\n\t\t\t\tCanned responses are predefined phrases designed to save the agent time and ensure\r\n            consistency when engaged in chat sessions. You can define your own canned replies\r\n            so agents can select any canned response and send it during a chat session. When\r\n            writing your canned replies, you can use the following special tags: <span style=\"background-color: Yellow\">%%USER%%</span> -\r\n            replaced with Visitor's name; <span style=\"background-color: Yellow\">%%OPERATOR%%</span> - replaced with Operator's name.\r\n\t\t\t</p>\r\n\t\t\t<div id=\"container_panel\" style=\"width: 100%;\">\r\n\t\t\t</div>\r\n\t\t\t<div id=\"import_panel\" style=\"display: none; margin-top: 36px; border: solid 1px green; padding: 24px;\">\r\n\t\t\t\t<p>\r\n\t\t\t\t\tThe canned responses have been updated to a new version. Click the button below to import the old items.\r\n\t\t\t\t</p>\r\n\t\t\t\t<p style=\"text-align: center;\">\r\n\t\t\t\t\t<button onclick=\"Import_Click();return false;\">Import Old Items</button>\r\n\t\t\t\t\t<span style=\"width: 100px;\">&nbsp;</span>\r\n\t\t\t\t\t<button onclick=\"Ignore_Click();return false;\">Ignore Old Items</button>\r\n\t\t\t\t</p>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n\r\n<link href=\"../assets/css/plugins/bootstrap3-wysihtml5/bootstrap3-wysihtml5.css\" rel=\"stylesheet\">\r\n\r\n<script type=\"text/javascript\" src=\"../JSML/jsml.js\"></script>\r\n\r\n<script src=\"../assets/js/plugins/wysihtml5/wysihtml5-0.3.0.min.js\"></script>\r\n<script src=\"../assets/js/plugins/bootstrap3-wysihtml5/bootstrap3-wysihtml5.all.min.js\"></script>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\tvar xh = jsml.xmlhttp();\r\n\txh.open(\"GET\", \"config_cannedmessage.ascx.xml?\" + new Date().getTime(), false);\r\n\txh.send(\"\");\r\n\tjsml.parse_xmldoc(xh.responseXML);\r\n\r\n\tsetTimeout(CheckImport, 500);\r\n\r\n\tfunction CheckImport() {\r\n\t\tCustomerService.GetSnippetsAsync(function (call) {\r\n\t\t\tif (call.ReturnValue.length == 0) return;\r\n\r\n\t\t\tdocument.getElementById(\"import_panel\").style.display = \"\";\r\n\t\t})\r\n\t}\r\n\r\n\tfunction Import_Click() {\r\n\t\tvar c;\r\n\t\ttry {\r\n\t\t\tc = CustomerService.SyncOldSnippets(true);\r\n\t\t}\r\n\t\tcatch (x) {\r\n\t\t\talert(x.message);\r\n\t\t\treturn;\r\n\t\t}\r\n\t\tdocument.getElementById(\"import_panel\").style.display = \"none\";\r\n\t\talert(c + \" items have been imported\");\r\n\t\tlocation.reload();\r\n\t}\r\n\tfunction Ignore_Click() {\r\n\t\tif (!confirm(\"Are you sure you want to ignore the old items? All old items will be deleted !\")) return;\r\n\r\n\t\tCustomerService.SyncOldSnippets(false);\r\n\t\tdocument.getElementById(\"import_panel\").style.display = \"none\";\r\n\t}\r\n\r\n</script>\r\n\r\n");
            // Records the literal's source offset and length for Page Inspector; nothing happens
            // when the helper did not load.
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 202, 2850, true });
            return @__ctrl;
        }

        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helperType != null)) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Only SetTraceData is looked up here, because this control is built from a literal rather
        /// than rendered through a delegate.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = global::ASP.dashboard_config_cannedmessage_ascx.__PageInspector_LoadHelper("SetTraceData");
        
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((global::ASP.dashboard_config_cannedmessage_ascx.__PageInspector_SetTraceDataMethod != null)) {
                global::ASP.dashboard_config_cannedmessage_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///_dashboard_chatapi_textlink_demo_ascx 的类。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_chatapi_textlink_demo_ascx : global::SydeLioController {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        ///配置文件对象。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///应用程序的 ApplicationInstance。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public bool IsNetFrameworkSupport;
        
        public string ClrVersion = "0";
        
        private string adminPwd = "admin";
        
        private global::Account @acc;
        
        private global::Customer @cust;
        
        /// <summary>
        /// Base URL from SiteUtility.MakeUrlBase, exposed through UrlBase.
        /// </summary>
        private string @_urlbase;
        
        /// <summary>
        ///Page_Init 的实例实现。
        ///</summary>
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Chat Text Link Demo";
            // acc.Customer is kept in cust, which HCCID reads; a null customer would make HCCID
            // throw NullReferenceException.
            acc = SiteUtility.GetCurrentAccount(true);
            cust = acc.Customer;
            _urlbase = SiteUtility.MakeUrlBase();
            
            // Sends X-XSS-Protection: 0, which tells browsers that honor this header to turn off
            // their XSS filter for this response.
            Response.AppendHeader("X-XSS-Protection", "0"); // Google Chrome hack
        }
        
        /// <summary>
        /// Returns the value captured in OnInit, or null if read before OnInit has run.
        /// </summary>
        public string UrlBase {
            get {
                return _urlbase;
            }
        }
        
        /// <summary>
        /// Customer id in its default string form, read from the customer captured in OnInit.
        /// </summary>
        public string HCCID {
            get {
                return cust.CustomerId.ToString();
            }
        }
        
        /// <summary>
        ///生成页层次结构。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.dashboard_chatapi_textlink_demo_ascx @__ctrl) {
        }
        
        /// <summary>
        /// Because the control tree is empty, this class sets up no child controls and no render
        /// method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_chatapi_textlink_demo_ascx() {
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/chatapi_textlink_demo.ascx";
            if ((global::ASP.dashboard_chatapi_textlink_demo_ascx.@__initialized == false)) {
                // Uses the static ReadStringResource(Type) overload instead of the instance call
                // used by the other controls; the result is stored the same way.
                global::ASP.dashboard_chatapi_textlink_demo_ascx.@__stringResource = ReadStringResource(typeof(global::ASP.dashboard_chatapi_textlink_demo_ascx));
                global::ASP.dashboard_chatapi_textlink_demo_ascx.@__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///_dashboard_testpage_ascx 的类。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_testpage_ascx : global::SydeLioController {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        ///配置文件对象。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///应用程序的 ApplicationInstance。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        private global::Account @_acc;
        
        private global::Customer @_cust;
        
        private string @_urlbase;
        
        /// <summary>
        /// Finished embed script, built in OnInit and exposed through ScriptCode.
        /// </summary>
        private string @_scriptcode;
        
        /// <summary>
        ///Page_Init 的实例实现。
        ///</summary>
        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(e);
            this.Title = "Deployment Demo";
            _acc = SiteUtility.GetCurrentAccount(true);
            _cust = _acc.Customer;
            _urlbase = SiteUtility.MakeUrlBase();
            
            string script1;
            // Server.MapPath with a relative name resolves against the current request's
            // directory, so the template is looked up beside the handling page; if it cannot be
            // opened, StreamReader throws and init fails.
            using (var sr = new StreamReader(Server.MapPath("template_script1.txt")))
            {
                script1 = sr.ReadToEnd();
            }
            
            // t builds up the query for the widget URL, starting with the customer id in upper
            // case.
            var t = _cust.CustomerId.ToString().ToUpper();
            
            // When apimode is given, its encoded form both names the .aspx page and is added to t
            // as &apimode=; otherwise the page defaults to chatinline and t gets no apimode part.
            var apimode = Request.QueryString["apimode"];
            if (!string.IsNullOrEmpty(apimode))
            {
                apimode = EncodeQueryPart(apimode);
                t += "&apimode=" + apimode;
            }
            else
            {
                apimode = "chatinline";
            }
            
            // ps holds extra parameters as pairs joined by '|', with key and value in each pair
            // joined by a dash. Each pair splits on its first dash only, both halves are encoded,
            // and they are rejoined with '='. Example: ps=lang-en|note-a-b gives
            // &lang=en&note=a-b. A pair with no dash becomes just its encoded key, and an empty
            // pair stays empty, so a||b yields &a&&b.
            var ps = Request.QueryString["ps"];
            if (!string.IsNullOrEmpty(ps))
            {
                string[] tps = ps.Split('|');
                for (int i = 0; i < tps.Length; i++)
                {
                    string tp = tps[i];
                    string[] kv = tp.Split(new char[] { '-' }, 2);
                    for (int j = 0; j < kv.Length; j++)
                    {
                        kv[j] = EncodeQueryPart(kv[j]);
                    }
                    tp = string.Join("=", kv);
                    tps[i] = tp;
                }
                t += "&" + string.Join("&", tps);
            }

            // Replaces every #URLBASE# with the base URL and every chatbutton.aspx with the chosen
            // page and query. With no query options it becomes chatinline.aspx?id= followed by the
            // upper-case id; with apimode=chatbutton and ps=lang-en it becomes chatbutton.aspx?id=
            // plus the id, then &apimode=chatbutton&lang=en.
            _scriptcode = script1.Replace("#URLBASE#", _urlbase)
                                 .Replace("chatbutton.aspx", apimode+".aspx?id="+t);
        }
        
        /// <summary>
        /// Percent-encodes with Uri.EscapeDataString and then turns any apostrophe still present
        /// into %27, so an encoded part never holds an apostrophe; neither caller passes null,
        /// which EscapeDataString would reject.
        /// </summary>
        private static string EncodeQueryPart(string value) {
            return Uri.EscapeDataString(value).Replace("'", "%27");
        }
        
        /// <summary>
        /// Null until OnInit has finished.
        /// </summary>
        public string ScriptCode {
            get {
                return _scriptcode;
            }
        }
        
        /// <summary>
        ///生成页层次结构。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.dashboard_testpage_ascx @__ctrl) {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_testpage_ascx() {
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/dashboard/testpage.ascx";
            if ((global::ASP.dashboard_testpage_ascx.@__initialized == false)) {
                // Same static ReadStringResource(Type) overload as the text-link demo, stored once
                // per type.
                global::ASP.dashboard_testpage_ascx.@__stringResource = ReadStringResource(typeof(global::ASP.dashboard_testpage_ascx));
                global::ASP.dashboard_testpage_ascx.@__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591
