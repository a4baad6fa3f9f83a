/*
 * Defines four dashboard user controls, each built the same way, that turn the signed-in
 * customer's account into page fields and render fixed markup slices with those fields written in
 * between. The constructor reads the type's string resource once and keeps it in a static field.
 * FrameworkInitialize points the control at that resource and installs the render delegate. OnInit
 * then fills the instance fields that the render method writes, so those fields must be set before
 * rendering. Three controls pair LoadConfig with SaveConfig, passing a ConfigParam through
 * SiteUtility and turning blank or default values into null; the integration control also
 * validates. The chart control answers date-based chart queries, and the white-label control can
 * serve a downloadable chat page.
 */
namespace ASP {
    using ASP;
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.CSharp;
    
    
    /// <summary>
    /// White-label settings control; it is the only one here that can short-circuit a request to
    /// return a file download instead of the dashboard markup.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class dashboard_config_whitelabel_ascx : SydeLioController {
        
        /// <summary>
        /// Set once the first instance has read the string resource, so later instances reuse the
        /// static copy.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Shared across all instances of this control; FrameworkInitialize hands it to
        /// SetStringResourcePointer before any slice is written.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Customer id as text, written into the rendered script so client code knows which site it
        /// is editing.
        /// </summary>
        private string _siteid;
        
        /// <summary>
        /// Subsite root from the account, rendered straight after the literal that opens the
        /// subsitepath string.
        /// </summary>
        private string subsitepath;
        
        private Account acc;
        
        /// <summary>
        /// Static, so each OnInit overwrites the value seen by every instance; it is rebuilt from
        /// the current request's absolute URL base before use.
        /// </summary>
        private static string chathtmcontent;
        
        /// <summary>
        /// Relative link back to this same page with the download flag added, rendered into the
        /// markup between two resource slices.
        /// </summary>
        private string downloadlinkurl;
        
        /// <summary>
        /// The download check runs before base.OnInit and before the account lookup, so a download
        /// request needs neither when it ends early.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            // Builds a minimal HTML page whose only script tag loads chat/chatloader.aspx from
            // this site's absolute base, so the saved file works when opened from elsewhere.
            chathtmcontent = (("<!DOCTYPE html><html>" + "\r\n" + "<head>" + "\r\n" + "	<title>Loading..</title>" + "\r\n" + "</head>" + "\r\n" + "<body></body>" + "\r\n" + "<script src=\'" + Utility.GetAbsoluteUrlBase(this.Context)) 
                        + "/chat/chatloader.aspx\'></script>" + "\r\n" + "</html>");
            // Only the exact query value "1" triggers the download; a missing value or any other
            // value falls through to normal rendering.
            if ((this.Request.QueryString["downloadchathtm"] == "1")) {
                // Clears anything already buffered so the file body is the chat page alone.
                this.Response.Clear();
                // NoCache keeps the download from being served from a cache after the base URL
                // changes.
                this.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                this.Response.ContentType = "text/htm";
                // An attachment disposition makes the browser save the body as chat.htm instead of
                // showing it.
                this.Response.AddHeader("Content-Disposition", "attachment;filename=\"chat.htm\"");
                this.Response.Write(chathtmcontent);
                this.Response.Flush();
                // Response.End stops the request here, so the rest of OnInit and the page
                // rendering do not run for a download.
                this.Response.End();
            }
            // GetFileName drops the directory, so a FilePath of /dash/page.aspx gives
            // page.aspx?downloadchathtm=1, which the browser resolves against the current folder.
            this.downloadlinkurl = (System.IO.Path.GetFileName(this.Request.FilePath) + "?downloadchathtm=1");
            base.OnInit(e);
            // The account drives both subsitepath and _siteid below; the boolean argument is
            // passed as given to SiteUtility.
            this.acc = SiteUtility.GetCurrentAccount(true);
            this.subsitepath = this.acc.Customer.GetSubsiteRoot(true);
            this._siteid = this.acc.Customer.CustomerId.ToString();
            // Registration comes last in OnInit, after the fields read during rendering are
            // already set.
            SydeLio.SydeLioAjax.Register(this);
        }
        
        /// <summary>
        /// Returns a new ConfigParam to SiteUtility.LoadConfig and hands back that same instance,
        /// so the caller gets whatever SiteUtility sets on it.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Null and empty give null; otherwise the value is trimmed and returns null if nothing is
        /// left, so "  x  " gives "x" and "   " gives null.
        /// </summary>
        private static string TrimToNull(string str) {
            if (string.IsNullOrEmpty(str)) {
                return null;
            }
            // Trim happens after the empty check, which is why a second length test is needed for
            // all-whitespace input.
            str = str.Trim();
            if ((str.Length == 0)) {
                return null;
            }
            return str;
        }
        
        /// <summary>
        /// Trims in place, then also nulls the value when it equals defval by ordinal comparison;
        /// with defval "" the result matches plain trimming, because blank input is already null.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        /// <summary>
        /// Normalizes PrivateChatUrl, saves through SiteUtility and always reports success; the
        /// other three fields go to SaveConfig exactly as received.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult result = new ConfigResult();
            // Changes the caller's ConfigParam in place through ref, so SaveConfig sees the
            // trimmed URL or null.
            TrimToNull(ref param.PrivateChatUrl, "");
            SiteUtility.SaveConfig(param);
            // Ready stays false on a new ConfigResult, so this line is what marks the save as
            // done.
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        /// <summary>
        /// Sets the virtual path for this instance, then loads the shared string resource only on
        /// the first construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_whitelabel_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/config_whitelabel.ascx";
            // The flag is static, so this branch runs once per type and later instances skip
            // ReadStringResource.
            if ((global::ASP.dashboard_config_whitelabel_ascx.__initialized == false)) {
                global::ASP.dashboard_config_whitelabel_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_whitelabel_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws if the configured profile
        /// is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the running application object; it throws if ApplicationInstance is not
        /// global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Installs __Render__control1 as the render delegate; FrameworkInitialize calls this after
        /// the resource pointer is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.dashboard_config_whitelabel_ascx __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes resource slices and field values in a fixed order; each literal slice ends where
        /// the next value belongs, so moving a write breaks the surrounding script or HTML.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            // Each trace pair gives a source start and length; 2434 + 2560 = 4994, where the next
            // traced block starts, and the chain continues 5015, 6264, 6277, 6304, 6321.
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        2434,
                        2560,
                        true});
            // Offset and size into the shared resource; 170058 + 2562 = 172620, which is the
            // offset of the next slice.
            this.WriteUTF8ResourceString(__w, 170058, 2562, false);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        4994,
                        21,
                        false});
            // The download link goes between the first two slices.
            __w.Write(this.downloadlinkurl);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        5015,
                        1249,
                        true});
            // Starts at 172620 and ends at 173869, where the last slice begins; the final flag
            // marks whether the slice is ASCII only.
            this.WriteUTF8ResourceString(__w, 172620, 1249, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        6264,
                        13,
                        false});
            // Written as raw text; the literal that follows closes a quoted string, so this value
            // ends up inside it.
            __w.Write(this._siteid);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        6277,
                        27,
                        true});
            // Closes the siteid string and opens the subsitepath string, so the write below must
            // come next.
            __w.Write("\";\r\n    var subsitepath = \"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        6304,
                        17,
                        false});
            // The subsite root goes inside the quotes opened by the literal above.
            __w.Write(this.subsitepath);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_whitelabel.ascx",
                        6321,
                        2369,
                        true});
            // Last slice, 2369 bytes starting at 173869, ends the markup.
            this.WriteUTF8ResourceString(__w, 173869, 2369, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        /// <summary>
        /// Pointer first, then control tree, because the render delegate reads slices through that
        /// pointer.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Offset 0 means each WriteUTF8ResourceString offset counts from the start of the
            // shared resource.
            this.SetStringResourcePointer(global::ASP.dashboard_config_whitelabel_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// Looks up a static method on the tracing helper type and returns null if the type or the
        /// method is not found.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // With throwOnError false and ignoreCase false, a missing assembly or type gives null
            // instead of an exception.
            System.Type traceHelpersType = System.Type.GetType(("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio" +
                        ".Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f1" +
                        "1d50a3a"), false, false);
            // When the helper is unavailable, both method fields stay null and the tracing
            // wrappers do nothing.
            if ((traceHelpersType != null)) {
                return traceHelpersType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Calls the static helper with the writer and source range, or does nothing when the
        /// helper was not found; rendering happens either way.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_config_whitelabel_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.dashboard_config_whitelabel_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Closes the span opened by the begin call; each begin in the render method has a matching
        /// end.
        /// </summary>
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_config_whitelabel_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.dashboard_config_whitelabel_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Resolved once in the static initializer; the lookup is not retried if it failed.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_config_whitelabel_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_config_whitelabel_ascx.__PageInspector_LoadHelper("EndRenderTracing");
        
        [Serializable()]
        public partial class ConfigParam {
            
            #pragma warning disable 0169
            
            #pragma warning restore 0169
            
            /// <summary>
            /// The only field SaveConfig normalizes; a blank value reaches SiteUtility as null.
            /// </summary>
            public string PrivateChatUrl;

            public string PrivateIconUrl;

            public string PrivateHeaderHTML;

            public string PrivatePoweredByHTML;
        }
        
        [Serializable()]
        public partial class ConfigResult {
            
            #pragma warning disable 0169
            
            #pragma warning restore 0169
            
            /// <summary>
            /// Set only on a successful save; callers treat false as not saved.
            /// </summary>
            public bool Ready;

            /// <summary>
            /// Names the input that failed, when a save is rejected.
            /// </summary>
            public string Field;

            public string ErrCode;

            /// <summary>
            /// Holds either the success text or the validation message.
            /// </summary>
            public string Message;
        }
    }
}
namespace ASP {
    using ASP;
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.CSharp;
    
    
    /// <summary>
    /// Department display settings control; SaveConfig collapses each default choice to null before
    /// saving.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class dashboard_departments_ascx : SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private Account acc;
        
        /// <summary>
        /// Runs base init first, then loads the account and sets the fields the markup writes out.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // Sets the Title shown for this control.
            this.Title = "Departments";
            this.acc = SiteUtility.GetCurrentAccount(true);
            this.subsitepath = this.acc.Customer.GetSubsiteRoot(true);
            this._siteid = this.acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
        }
        
        /// <summary>
        /// Same round trip as the other config controls, using the department ConfigParam fields.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Blank or whitespace input becomes null; other input is trimmed.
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
        /// "All" and " All " both become null, but "all" is kept because the comparison is
        /// case-sensitive.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        /// <summary>
        /// Seven fields are normalized, each against its own default; WaitingDepartmentMode is
        /// passed on unchanged.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult result = new ConfigResult();
            // A value of "True" is sent to SiteUtility as null.
            TrimToNull(ref param.LS_ShowAllCustomers, "True");
            TrimToNull(ref param.SmartShowDepartments, "All");
            // An empty default only removes whitespace-only text; any real text is kept after
            // trimming.
            TrimToNull(ref param.SmartShowOfflineText, "");
            TrimToNull(ref param.SmartClickOfflineItem, "PreChat");
            TrimToNull(ref param.WaitingShowDepartments, "All");
            TrimToNull(ref param.WaitingShowOfflineText, "");
            // "Enable" turns into null here, the same way "PreChat" does for SmartClickOfflineItem
            // above.
            TrimToNull(ref param.WaitingOfflineDepartment, "Enable");
            // Saves whatever the normalization left, with no validation step before it.
            SiteUtility.SaveConfig(param);
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        /// <summary>
        /// Reads the departments resource once per type and sets this instance's virtual path.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_departments_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/departments.ascx";
            // Static flag, shared by all instances of this control.
            if ((global::ASP.dashboard_departments_ascx.__initialized == false)) {
                global::ASP.dashboard_departments_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_departments_ascx.__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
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
        /// The render delegate is the only render path set up for this control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.dashboard_departments_ascx __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Two slices with the site id between them; 2390 + 8577 = 10967 and 10967 + 13 = 10980
        /// link the traced ranges.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/departments.ascx",
                        2390,
                        8577,
                        true});
            // 94435 + 8577 = 103012, which is where the closing slice starts.
            this.WriteUTF8ResourceString(__w, 94435, 8577, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/departments.ascx",
                        10967,
                        13,
                        false});
            // The site id is the only value written into this markup; subsitepath is set but not
            // rendered.
            __w.Write(this._siteid);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/departments.ascx",
                        10980,
                        2968,
                        true});
            // The closing slice is 2968 bytes starting at 103012.
            this.WriteUTF8ResourceString(__w, 103012, 2968, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        /// <summary>
        /// Resource pointer before the control tree, because rendering reads slices through it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_departments_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// Returns null when the tracing type is missing, which turns tracing off for this control.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type traceHelpersType = System.Type.GetType(("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio" +
                        ".Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f1" +
                        "1d50a3a"), false, false);
            if ((traceHelpersType != null)) {
                return traceHelpersType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// With a null method this does nothing and the page still renders.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_departments_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.dashboard_departments_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_departments_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.dashboard_departments_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Looked up once for the type and never refreshed.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_departments_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_departments_ascx.__PageInspector_LoadHelper("EndRenderTracing");
        
        [Serializable()]
        public partial class ConfigParam {
            
            #pragma warning disable 0169
            
            #pragma warning restore 0169
            
            /// <summary>
            /// Stored as null when the client sends "True".
            /// </summary>
            public string LS_ShowAllCustomers;

            public string SmartShowDepartments;

            public string SmartShowOfflineText;

            public string SmartClickOfflineItem;

            public string WaitingShowDepartments;

            public string WaitingShowOfflineText;

            public string WaitingOfflineDepartment;

            /// <summary>
            /// Not trimmed and not nulled by SaveConfig.
            /// </summary>
            public string WaitingDepartmentMode;
        }
        
        [Serializable()]
        public partial class ConfigResult {
            
            #pragma warning disable 0169
            
            #pragma warning restore 0169
            
            /// <summary>
            /// Stays false unless SaveConfig succeeds.
            /// </summary>
            public bool Ready;

            public string Field;

            public string ErrCode;

            public string Message;
        }
    }
}
namespace ASP {
    using SydeLioSubsite;
    using ASP;
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.CSharp;
    
    
    /// <summary>
    /// Hourly chat chart control; it renders today's date into the markup and answers chart queries
    /// for a given date.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class dashboard_chart_hours_ascx : SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// One service instance per control instance, created with the control and used by
        /// LoadChartHoursChats.
        /// </summary>
        private SubsiteService service = new SubsiteService();
        
        /// <summary>
        /// Passed to every service call as given.
        /// </summary>
        private string authinfo;
        
        /// <summary>
        /// Server-local date text that seeds the page before any query is sent.
        /// </summary>
        private string date;
        
        /// <summary>
        /// Base init first, then the date and the account lookup, then registration.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            this.Title = "Hours chats";
            // The slash in the custom format is the culture's date separator, so a culture that
            // uses dots gives dots instead.
            this.date = System.DateTime.Now.ToString("yyyy/MM/dd");
            // The account is kept only in a local and is not stored on the control.
            Account acc = SiteUtility.GetCurrentAccount(true);
            // Registered after the date is set, since the render method writes that field.
            SydeLio.SydeLioAjax.Register(this);
        }
        
        /// <summary>
        /// Parses the date text and forwards it with authinfo to the service, returning its string
        /// array unchanged.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public string[] LoadChartHoursChats(string datestring) {
            // Convert.ToDateTime uses the current culture; text that cannot be parsed throws
            // FormatException, and null gives DateTime.MinValue.
            System.DateTime d = System.Convert.ToDateTime(datestring);
            // The service gets only the parsed date, so any time part in the input is passed along
            // with it.
            return this.service.LoadChartHoursChats(this.authinfo, d);
        }
        
        /// <summary>
        /// Reads the chart resource on the first construction only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_chart_hours_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/chart_hours.ascx";
            if ((global::ASP.dashboard_chart_hours_ascx.__initialized == false)) {
                global::ASP.dashboard_chart_hours_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_chart_hours_ascx.__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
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
        /// Sets the render delegate that writes the chart markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.dashboard_chart_hours_ascx __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes two slices with the date between them; 707 + 2446 = 3153 and 3153 + 10 = 3163
        /// chain the traced ranges.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/chart_hours.ascx",
                        707,
                        2446,
                        true});
            // 27532 + 2446 = 29978, where the second slice starts.
            this.WriteUTF8ResourceString(__w, 27532, 2446, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/chart_hours.ascx",
                        3153,
                        10,
                        false});
            // The ten-character span matches the length of a yyyy/MM/dd value.
            __w.Write(this.date);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/chart_hours.ascx",
                        3163,
                        2009,
                        true});
            // The closing slice is 2009 bytes starting at 29978.
            this.WriteUTF8ResourceString(__w, 29978, 2009, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        /// <summary>
        /// Pointer first so the render delegate reads the right resource.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_chart_hours_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// A null result leaves chart rendering untraced but otherwise unchanged.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type traceHelpersType = System.Type.GetType(("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio" +
                        ".Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f1" +
                        "1d50a3a"), false, false);
            if ((traceHelpersType != null)) {
                return traceHelpersType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Does nothing when the helper method was not found.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_chart_hours_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.dashboard_chart_hours_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_chart_hours_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.dashboard_chart_hours_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Resolved when the type is initialized.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_chart_hours_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_chart_hours_ascx.__PageInspector_LoadHelper("EndRenderTracing");
    }
}
namespace ASP {
    using SydeLioSubsite;
    using ASP;
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.CSharp;
    
    
    /// <summary>
    /// Chat API settings control; it is the only SaveConfig here that rejects input before saving.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class dashboard_config_integration_ascx : SydeLioController {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private string _siteid;
        
        private string subsitepath;
        
        private Account acc;
        
        /// <summary>
        /// Fills site id and subsite path before the markup that writes them is rendered.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // Sets the Title shown for this control.
            this.Title = "Chat API";
            this.acc = SiteUtility.GetCurrentAccount(true);
            this.subsitepath = this.acc.Customer.GetSubsiteRoot(true);
            this._siteid = this.acc.Customer.CustomerId.ToString();
            SydeLio.SydeLioAjax.Register(this);
        }
        
        /// <summary>
        /// Hands an empty ConfigParam to SiteUtility and returns it with the integration fields it
        /// filled in.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigParam LoadConfig() {
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            return param;
        }
        
        /// <summary>
        /// Shared normalizer: blank gives null, anything else is trimmed.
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
        /// Ordinal match against defval, so "none" is kept while "None" becomes null.
        /// </summary>
        private static void TrimToNull(ref string str, string defval) {
            str = TrimToNull(str);
            if ((str == defval)) {
                str = null;
            }
        }
        
        /// <summary>
        /// Normalizes, then checks the page format, then the key, returning at the first failure
        /// with Ready still false and nothing saved.
        /// </summary>
        [SydeLio.SydeLioAjaxMethodAttribute()]
        public ConfigResult SaveConfig(ConfigParam param) {
            ConfigResult result = new ConfigResult();
            // After this, the mode "None" is null, so the "Basic" check below is skipped.
            TrimToNull(ref param.UserKeyEncryptMode, "None");
            // A key of only spaces becomes null and so counts as missing in the length check.
            TrimToNull(ref param.UserKeyEncryptBasicKey, "");
            TrimToNull(ref param.UserKeyInfoPageFormat, "");
            TrimToNull(ref param.ProductKeyPageFormat, "");
            // An empty or null format is allowed; only a non-empty one must contain the
            // placeholder.
            if ((string.IsNullOrEmpty(param.UserKeyInfoPageFormat) 
                        == false)) {
                // "page?id={0}" passes; "page?id=" fails because IndexOf returns -1.
                if ((param.UserKeyInfoPageFormat.IndexOf("{0}") == -1)) {
                    result.Field = "UserKeyInfoPageFormat";
                    result.Message = "UserPageFormat must contains \'{0}\'";
                    return result;
                }
            }
            // Only the exact mode "Basic" needs a key; any other value skips the key check.
            if ((param.UserKeyEncryptMode == "Basic")) {
                // Counts the trimmed length: a 7-character key fails, 8 to 15 characters pass, and
                // 16 fail.
                if (((string.IsNullOrEmpty(param.UserKeyEncryptBasicKey) == true) 
                            || ((param.UserKeyEncryptBasicKey.Length < 8) 
                            || (param.UserKeyEncryptBasicKey.Length > 15)))) {
                    result.Field = "UserKeyEncryptBasicKey";
                    result.Message = "The encryption key must be at least 8 characters, and cannot be more than 15 characters." +
                        "";
                    // Returns without saving; the param has still been trimmed in place by the
                    // calls above.
                    return result;
                }
            }
            // Reached only when both checks pass.
            SiteUtility.SaveConfig(param);
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            return result;
        }
        
        /// <summary>
        /// Reads the integration resource once per type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_integration_ascx() {
            this.AppRelativeVirtualPath = "~/dashboard/config_integration.ascx";
            if ((global::ASP.dashboard_config_integration_ascx.__initialized == false)) {
                global::ASP.dashboard_config_integration_ascx.__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_integration_ascx.__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.dashboard_config_integration_ascx __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Two leading slices, then siteid and subsitepath inside a script string; 3633 + 3725 =
        /// 7358, then 7371, 7398 and 7415.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_integration.ascx",
                        3032,
                        581,
                        true});
            // 78262 + 581 = 78843, where the next slice starts.
            this.WriteUTF8ResourceString(__w, 78262, 581, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_integration.ascx",
                        3633,
                        3725,
                        true});
            // This slice runs from 78843 to 82568, and the last slice starts at 82568.
            this.WriteUTF8ResourceString(__w, 78843, 3725, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_integration.ascx",
                        7358,
                        13,
                        false});
            // Written inside the string that the previous slice opens.
            __w.Write(this._siteid);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_integration.ascx",
                        7371,
                        27,
                        true});
            // Closes the siteid string and opens the subsitepath one.
            __w.Write("\";\r\n    var subsitepath = \"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_integration.ascx",
                        7398,
                        17,
                        false});
            // Must follow the literal above so it lands inside the quotes.
            __w.Write(this.subsitepath);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/dashboard/config_integration.ascx",
                        7415,
                        2072,
                        true});
            // The final 2072 bytes close the markup.
            this.WriteUTF8ResourceString(__w, 82568, 2072, true);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
        }
        /// <summary>
        /// The resource pointer must be set before the tree is built.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.dashboard_config_integration_ascx.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// Null when the tracing type is absent, which makes both tracing wrappers do nothing.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type traceHelpersType = System.Type.GetType(("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio" +
                        ".Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f1" +
                        "1d50a3a"), false, false);
            if ((traceHelpersType != null)) {
                return traceHelpersType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Invokes the static helper with a null target, or skips it when the helper was not found.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_config_integration_ascx.__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.dashboard_config_integration_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.dashboard_config_integration_ascx.__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.dashboard_config_integration_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Looked up once, when the type is initialized.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_config_integration_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        
        private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_config_integration_ascx.__PageInspector_LoadHelper("EndRenderTracing");
        
        [Serializable()]
        public partial class ConfigParam {
            
            #pragma warning disable 0169
            
            #pragma warning restore 0169
            
            /// <summary>
            /// If non-empty, it must contain {0}, or the save is rejected.
            /// </summary>
            public string UserKeyInfoPageFormat;

            /// <summary>
            /// "None" is saved as null; "Basic" makes the key required.
            /// </summary>
            public string UserKeyEncryptMode;

            /// <summary>
            /// Checked only in Basic mode, where it must be 8 to 15 characters after trimming.
            /// </summary>
            public string UserKeyEncryptBasicKey;

            public string ProductKeyPageFormat;
        }
        
        [Serializable()]
        public partial class ConfigResult {
            
            #pragma warning disable 0169
            
            #pragma warning restore 0169
            
            /// <summary>
            /// False on every rejected save.
            /// </summary>
            public bool Ready;

            /// <summary>
            /// Set to the failing field's name, UserKeyInfoPageFormat or UserKeyEncryptBasicKey.
            /// </summary>
            public string Field;

            public string ErrCode;

            public string Message;
        }
    }
}
