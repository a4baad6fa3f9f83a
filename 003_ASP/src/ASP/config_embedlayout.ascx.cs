/*
 * Serves the embedded chat layout settings page: OnInit resolves the current account, its subsite
 * root and customer id, caps both logo uploaders at 200 KB of jpg, gif or png, and on a reset=1
 * query saves an empty ConfigParam and redirects. Rendering writes stored markup slices around the
 * two uploaders and fills script variables with the site id, subsite path and LC version. Logos
 * are saved in two steps: UploadFile stores each received file under a .uploading.png name and
 * marks its field uploading, and SaveConfig later commits those files to their final names.
 * SaveConfig trims the listed fields, turns values equal to a default into null, and rejects
 * non-integer offsets before anything is saved.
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
    /// <summary>
    /// User control for the embedded chat settings page. Its [SydeLioAjaxMethod] methods load,
    /// validate and save the widget layout, and stage uploaded logos.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public
    class dashboard_config_embedlayout_ascx : global::SydeLioController
    {
        /// <summary>
        /// Assigned by the builder methods during FrameworkInitialize; OnInit dereferences both, so
        /// it relies on the control tree having been built first.
        /// </summary>
        protected global::CuteWebUI.UploadPersistedFile upload_onlinelogo;
        protected global::CuteWebUI.UploadPersistedFile upload_offlinelogo;
        private static bool @__initialized;
        private static object @__stringResource;
        /// <summary>
        /// _siteid, subsitepath and acc are filled in OnInit and written into the page script by
        /// __Render__control1, so rendering relies on OnInit having run.
        /// </summary>
        private string _siteid;
        private string subsitepath;
        private global::Account acc;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Title = "Embedded Chat Settings";

            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();

            // Registers this control so that the methods marked [SydeLioAjaxMethod] can be called
            // from the page script.
            SydeLioAjax.Register(this);

            // Both uploaders get the same limits: at most 200 KB, with the extension jpg, gif or
            // png.
            upload_onlinelogo.ValidateOption.MaxSizeKB = 200;
            upload_onlinelogo.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
            upload_offlinelogo.ValidateOption.MaxSizeKB = 200;
            upload_offlinelogo.ValidateOption.AllowedFileExtensions = "jpg,gif,png";

            global::ASP.dashboard_config_embedlayout_ascx.ConfigParam param;
            // A reset saves a ConfigParam whose fields are all null, then redirects to the same
            // path without the query string, so reloading the page does not reset again.
            if (this.Request.QueryString["reset"] == "1")
            {
                param = new global::ASP.dashboard_config_embedlayout_ascx.ConfigParam();
                SiteUtility.SaveConfig(param);
                this.Response.Redirect(this.Request.Url.AbsolutePath);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public dashboard_config_embedlayout_ascx()
        {
            this.AppRelativeVirtualPath = "~/dashboard/config_embedlayout.ascx";
            // Only the first instance reads the string resource; later instances reuse the static
            // object, which FrameworkInitialize then attaches.
            if ((global::ASP.dashboard_config_embedlayout_ascx.@__initialized == false))
            {
                global::ASP.dashboard_config_embedlayout_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.dashboard_config_embedlayout_ascx.@__initialized = true;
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
        private global::CuteWebUI.UploadPersistedFile __BuildControlupload_onlinelogo()
        {
            global::CuteWebUI.UploadPersistedFile @__ctrl;
            @__ctrl = new global::CuteWebUI.UploadPersistedFile();
            this.upload_onlinelogo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "upload_onlinelogo";
            @__ctrl.InsertText = "Upload";
            @__ctrl.InsertButtonID = "upload_ctl_onlinelogo";
            // Passes the control and its source position to the Page Inspector helper; when that
            // helper did not load, the call does nothing.
            __PageInspector_SetTraceData(new object[] {
                        @__ctrl,
                        null,
                        34504,
                        127,
                        false});
            return @__ctrl;
        }
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(global::System.String helperName)
        {
            // Type.GetType is called with throwOnError false, so a missing tracing assembly yields
            // null instead of an exception, and every trace wrapper below then skips its call.
            global::System.Type helpersType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helpersType != null))
            {
                return helpersType.GetMethod(helperName);
            }
            return null;
        }
        private void __PageInspector_SetTraceData(global::System.Object[] parameters)
        {
            if ((global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_SetTraceDataMethod != null))
            {
                global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        private void __PageInspector_BeginRenderTracing(global::System.Object[] parameters)
        {
            if ((global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_BeginRenderTracingMethod != null))
            {
                global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        private void __PageInspector_EndRenderTracing(global::System.Object[] parameters)
        {
            if ((global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_EndRenderTracingMethod != null))
            {
                global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        /// <summary>
        /// These static fields are set once when the type is initialized; each holds the matching
        /// helper method or null.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_LoadHelper("SetTraceData");
        private static global::System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_LoadHelper("BeginRenderTracing");
        private static global::System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = global::ASP.dashboard_config_embedlayout_ascx.__PageInspector_LoadHelper("EndRenderTracing");

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::CuteWebUI.UploadPersistedFile __BuildControlupload_offlinelogo()
        {
            global::CuteWebUI.UploadPersistedFile @__ctrl;
            @__ctrl = new global::CuteWebUI.UploadPersistedFile();
            this.upload_offlinelogo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "upload_offlinelogo";
            @__ctrl.InsertText = "Upload";
            @__ctrl.InsertButtonID = "upload_ctl_offlinelogo";
            __PageInspector_SetTraceData(new object[] {
                        @__ctrl,
                        null,
                        38717,
                        129,
                        false});
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.dashboard_config_embedlayout_ascx @__ctrl)
        {
            global::CuteWebUI.UploadPersistedFile @__ctrl1;
            // The order of AddParsedSubObject fixes the child indexes: the online uploader becomes
            // Controls[0] and the offline one Controls[1], and __Render__control1 reads them by
            // those indexes.
            @__ctrl1 = this.__BuildControlupload_onlinelogo();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::CuteWebUI.UploadPersistedFile @__ctrl2;
            @__ctrl2 = this.__BuildControlupload_offlinelogo();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The render delegate replaces default child rendering, so __Render__control1 writes
            // the markup and renders each child itself.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        6975,
                        27529,
                        true});
            #pragma warning disable 219, 162
            // Writes a slice of the stored markup, picked by offset and length, from the string
            // resource attached in FrameworkInitialize.
            this.WriteUTF8ResourceString(__w, 253367, 27529, true);
            #pragma warning restore 219, 162
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            // Each uploader is rendered between two markup slices, so changing the slice order
            // moves it on the page.
            parameterContainer.Controls[0].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        34631,
                        4086,
                        true});
            #pragma warning disable 219, 162
            this.WriteUTF8ResourceString(__w, 280896, 4086, true);
            #pragma warning restore 219, 162
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            parameterContainer.Controls[1].RenderControl(__w);
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        38846,
                        5002,
                        true});
            #pragma warning disable 219, 162
            this.WriteUTF8ResourceString(__w, 284982, 5002, true);
            #pragma warning restore 219, 162
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        43848,
                        13,
                        false});
            __w.Write(this._siteid);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        43861,
                        24,
                        true});
            // This literal starts with the closing quote of the string that holds the site id and
            // opens the string for the subsite path, so each value lands inside double quotes.
            __w.Write("\";\r\n\tvar subsitepath = \"");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        43885,
                        17,
                        false});
            __w.Write(this.subsitepath);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        43902,
                        22,
                        true});
            // The string opened here uses a single quote, so the LC version sits inside single
            // quotes.
            __w.Write("\";\r\n\tvar lcversion = \'");
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        43924,
                        27,
                        false});
            // The LC version is read from the customer on each render rather than kept in a field.
            __w.Write(this.acc.Customer.LCVersion);
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
            __PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        @"/dashboard/config_embedlayout.ascx",
                        43951,
                        29038,
                        true});
            #pragma warning disable 219, 162
            this.WriteUTF8ResourceString(__w, 289984, 29038, true);
            #pragma warning restore 219, 162
            __PageInspector_EndRenderTracing(new object[] {
                        __w});
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The pointer must be set before the tree is built and rendered, since every
            // WriteUTF8ResourceString call reads from it.
            this.SetStringResourcePointer(global::ASP.dashboard_config_embedlayout_ascx.@__stringResource, 0);
            this.__BuildControlTree(this);
        }

        /// <summary>
        /// Fills a new ConfigParam from the stored configuration through SiteUtility.LoadConfig and
        /// returns it to the calling page script.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethod]
        public global::ASP.dashboard_config_embedlayout_ascx.ConfigParam LoadConfig()
        {
            global::ASP.dashboard_config_embedlayout_ascx.ConfigParam param = new global::ASP.dashboard_config_embedlayout_ascx.ConfigParam();
            global::SiteUtility.LoadConfig(param);

            #region "force set default values"
            // A missing template is reported to the caller as "5"; this default is only returned,
            // not saved.
            if (String.IsNullOrEmpty(param.InPageTemplate))
            {
                param.InPageTemplate = "5";            
            }            
            #endregion

            return param;
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only input and the trimmed text otherwise, so
        /// "  abc " gives "abc" and "   " gives null.
        /// </summary>
        static string TrimToNull(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            str = str.Trim();
            if (str.Length == 0) return null;
            return str;
        }
        /// <summary>
        /// Trims to null, then also nulls a value equal to defval; with defval "Chat now", the
        /// input " Chat now " becomes null. Because TrimToNull never returns an empty string, a
        /// defval of "" only trims.
        /// </summary>
        static void TrimToNull(ref string str, string defval)
        {
            str = TrimToNull(str);
            if (str == defval) str = null;
        }

        /// <summary>
        /// Normalizes the posted settings, validates the offsets, commits staged logos and saves.
        /// param must not be null, since the first trim reads its fields.
        /// InPageUseBubbleTopOnlineOnly and InlineChatButtonStyle are not trimmed here and are
        /// saved as received.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethod]
        public global::ASP.dashboard_config_embedlayout_ascx.ConfigResult SaveConfig(global::ASP.dashboard_config_embedlayout_ascx.ConfigParam param)
        {
            global::ASP.dashboard_config_embedlayout_ascx.ConfigResult result = new global::ASP.dashboard_config_embedlayout_ascx.ConfigResult();

            #region "Trim Values"

            TrimToNull(ref param.InPageTemplate, "");
            TrimToNull(ref param.InPageImageOnline, "");
            TrimToNull(ref param.InPageImageOffline, "");
            TrimToNull(ref param.InPageImageUrlOnline, "");
            TrimToNull(ref param.InPageImageUrlOffline, "");
            TrimToNull(ref param.InPageUseBubbleTop, "");
            TrimToNull(ref param.InPageBubbleTop, "");
            TrimToNull(ref param.InPageBubbleTopUrl, "");

            // From here on, a value equal to the given default, such as "1" for the border width
            // or "15px" for the head size, is stored as null.
            TrimToNull(ref param.InPageHeadBorderWidth, "1");
            TrimToNull(ref param.InPageHeadBgColor, "");
            TrimToNull(ref param.InPageHeadBorderColor, "");
            TrimToNull(ref param.InPageHeadColor, "");
            TrimToNull(ref param.InPageHeadFont, "");
            TrimToNull(ref param.InPageHeadOffline, "Leave a message");
            TrimToNull(ref param.InPageHeadOnline, "Chat now");
            TrimToNull(ref param.InPageHeadSize, "15px");

            TrimToNull(ref param.InPagePosition, "");
            TrimToNull(ref param.InPageOffsetX, "0");
            TrimToNull(ref param.InPageOffsetY, "0");
            TrimToNull(ref param.InPageWidth, "");
            TrimToNull(ref param.InPageHeight, "");

            // Offsets are checked after trimming. " 12 " passes as "12", "0" was already nulled
            // and skips the check, and "1.5" or "abc" returns with Ready false before any logo is
            // committed or anything is saved.
            if (!String.IsNullOrEmpty(param.InPageOffsetX))
            {
                int val;
                if (!Int32.TryParse(param.InPageOffsetX, out val))
                {
                    result.Field = "InPageOffsetX";
                    result.Message = "Invalid offsetx value. Please enter an integer value.";
                    return result;
                }
            }		
            if (!String.IsNullOrEmpty(param.InPageOffsetY))
            {
                int val;
                if (!Int32.TryParse(param.InPageOffsetY, out val))
                {
                    result.Field = "InPageOffsetY";
                    result.Message = "Invalid InviteOffsetY value. Please enter an integer value.";
                    return result;
                }
            }		

            TrimToNull(ref param.InlineChatShowLogo, "1");
            TrimToNull(ref param.InlineChatOnlineLogo, "1");
            TrimToNull(ref param.InlineChatOfflineLogo, "1");
            TrimToNull(ref param.InlineChatBackColor, "");
            TrimToNull(ref param.InlineChatTextColor, "");
            TrimToNull(ref param.InlineChatEmbedColor, "");
            TrimToNull(ref param.InlineChatIntroColor, "");
            TrimToNull(ref param.InlineChatIntroFont, "");
            TrimToNull(ref param.InlineChatIntroSize, "");

            // uploading is the marker that UploadFile returns. The staged file is committed to its
            // final name and the field becomes upload, so a second save does not commit it again.
            if (param.InlineChatOnlineLogo == "uploading")
            {
                SiteUtility.CommitCustomizationFile("InlineChatOnlineLogo.uploading.png", "InlineChatOnlineLogo.png");
                param.InlineChatOnlineLogo = "upload";
            }
            if (param.InlineChatOfflineLogo == "uploading")
            {
                SiteUtility.CommitCustomizationFile("InlineChatOfflineLogo.uploading.png", "InlineChatOfflineLogo.png");
                param.InlineChatOfflineLogo = "upload";
            }

            TrimToNull(ref param.InlineChatBubbleUIMode, "");
            TrimToNull(ref param.InlineChatEnableDrag, "1");
            TrimToNull(ref param.InlineChatEnableOAuth, "1");
            TrimToNull(ref param.InlineChatEnableAnimate, "1");
            #endregion


            #region "Save Config"
            // Ready is set true only on this path; every failure above returns before the save.
            SiteUtility.SaveConfig(param);
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";
            #endregion

            return result;
        }

        /// <summary>
        /// Stages each logo the request carries and returns a ConfigParam whose only non-null
        /// fields are the logos marked uploading; nothing is saved until SaveConfig commits them.
        /// </summary>
        [global::SydeLio.SydeLioAjaxMethod]
        public global::ASP.dashboard_config_embedlayout_ascx.ConfigParam UploadFile()
        {
            global::ASP.dashboard_config_embedlayout_ascx.ConfigParam param = new global::ASP.dashboard_config_embedlayout_ascx.ConfigParam();
            if (this.upload_onlinelogo.File != null)
            {
                ProcessFile(upload_onlinelogo.File, "InlineChatOnlineLogo");            
                param.InlineChatOnlineLogo = "uploading";
                // The persisted upload is deleted only after ProcessFile has written its stream to
                // the staged file.
                upload_onlinelogo.File.Delete();

            }
            if (this.upload_offlinelogo.File != null)
            {
                ProcessFile(upload_offlinelogo.File, "InlineChatOfflineLogo");            
                param.InlineChatOfflineLogo = "uploading";
                upload_offlinelogo.File.Delete();
            }
            return param;
        }

        /// <summary>
        /// Stores the upload as name plus .uploading.png, whatever its original extension.
        /// SaveConfig commits files under these same names, so the two must stay in step.
        /// </summary>
        void ProcessFile(PersistedFile file, string name)
        {
            SiteUtility.UploadCustomizationFile(name + ".uploading.png", file.OpenStream());
        }

    #region "ajax operation"
    /// <summary>
    /// Carries the settings between the page script and the stored configuration; every field is a
    /// string, and null means unset or equal to its default.
    /// </summary>
    [Serializable]
    public class ConfigParam
    {
        public string InPageTemplate;
        public string InPageHeadOnline;
        public string InPageHeadOffline;
        public string InPageImageOnline;
        public string InPageImageOffline;
        public string InPageImageUrlOnline;
        public string InPageImageUrlOffline;
        public string InPageUseBubbleTop;
        public string InPageUseBubbleTopOnlineOnly;
        public string InPageBubbleTop;
        public string InPageBubbleTopUrl;

        public string InPageHeadColor;
        public string InPageHeadFont;
        public string InPageHeadSize;
        public string InPageHeadBgColor;
        public string InPageHeadBorderColor;
        public string InPageHeadBorderWidth;

        public string InPagePosition;
        public string InPageOffsetX;
        public string InPageOffsetY;
        public string InPageWidth;
        public string InPageHeight;

        public string InlineChatBackColor;
        public string InlineChatTextColor;
        public string InlineChatEmbedColor;
        public string InlineChatShowLogo;
        public string InlineChatOnlineLogo;
        public string InlineChatOfflineLogo;
        public string InlineChatIntroColor;
        public string InlineChatIntroFont;
        public string InlineChatIntroSize;
        public string InlineChatBubbleUIMode;
        public string InlineChatEnableDrag;
        public string InlineChatEnableOAuth;
        public string InlineChatEnableAnimate;
        public string InlineChatButtonStyle;
    }
    /// <summary>
    /// Ready is true only after a successful save. On a validation error, Field names the failing
    /// field and Message explains the problem. ErrCode is not set by this control.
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
