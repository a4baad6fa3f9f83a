/*
 * Serves a dashboard panel for editing language text per culture. The culture comes from the
 * "culture" query value and falls back to "en-us" when it is missing or is not letters with an
 * optional hyphen; every use runs that same check. OnInit takes the account's subsite root and
 * customer id, builds the URL of the global strings script for the culture and registers the
 * control so LoadConfig and SaveConfig can be called through Ajax. At render time the control
 * writes fixed markup slices from its string resource, interleaved with those values. Each write
 * is wrapped in tracing calls that run only when a tracing helper type can be found.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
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
    public class dashboard_config_langtext_ascx : global::SydeLioController
    {

        private static bool @__initialized;

        private static global::System.Object @__stringResource;

        /// <summary>
        /// Resolved once for the type on first use. It is null when the helper type cannot be
        /// loaded, and then every begin-tracing block in the render method is skipped.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_BeginRenderTracingMethod = @__PageInspector_LoadHelper("BeginRenderTracing");

        private static global::System.Reflection.MethodInfo @__PageInspector_EndRenderTracingMethod = @__PageInspector_LoadHelper("EndRenderTracing");

        /// <summary>
        /// Matches one or more letters, an optional hyphen, then one or more letters, in any case.
        /// "en", "fr-FR" and "zhTW" pass, while "e", "en_us" and "zh-Hant-TW" fail.
        /// </summary>
        private static System.Text.RegularExpressions.Regex culturepattern = new Regex("^[a-z]+\\-?[a-z]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>
        /// Re-reads the query string on each call instead of caching it, so OnInit, LoadConfig and
        /// each render write all apply the same fallback rules to the current request.
        /// </summary>
        private string GetCurrentCulture()
        {
            var str = Context.Request.QueryString["culture"];
            // A missing or empty value returns the default. For example "?culture=de-DE" yields
            // "de-DE", while "?culture=de--DE" fails the pattern and yields "en-us".
            if (string.IsNullOrEmpty(str))
                return "en-us";
            if (culturepattern.IsMatch(str))
                return str;
            return "en-us";
        }
        private string _siteid;
        private string subsitepath;
        private Account acc;
        private string langscripturl;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The account comes first because the subsite root and the site id are both read from
            // its customer.
            acc = SiteUtility.GetCurrentAccount(true);
            subsitepath = acc.Customer.GetSubsiteRoot(true);
            _siteid = acc.Customer.CustomerId.ToString();
            // TrimEnd strips trailing slashes so the joined path has exactly one. A root of
            // "/site/" or "/site" with no culture given both yield
            // "/site/globalstrings.aspx?culture=en-us".
            langscripturl = subsitepath.TrimEnd('/') + "/globalstrings.aspx?culture=" + GetCurrentCulture();
            // Must run during init so that, for this request, the methods marked SydeLioAjaxMethod
            // below can be called from the browser.
            SydeLio.SydeLioAjax.Register(this);
        }

        [SydeLio.SydeLioAjaxMethod]
        public List<ConfigLangItem> LoadConfig()
        {
            // Uses the culture from the query string of the request that carries the call, so it
            // follows the same fallback as the rendered page.
            var culture = GetCurrentCulture();
            return ConfigLangItem.LoadLangList(culture);
        }

        [SydeLio.SydeLioAjaxMethod]
        public ConfigResult SaveConfig(ConfigLangItem param)
        {
            // Only the single item received is saved, wrapped in a one-element array.
            ConfigLangItem.SaveLangList(
                new ConfigLangItem[] { param });
            // The success reply is built once SaveLangList returns; an exception from it
            // propagates instead of producing a ConfigResult with Ready false.
            return new ConfigResult() { Ready = true, Message = "Your configuration has been successfully saved!" };
        }

        [Serializable]
        public class ConfigResult
        {
            public bool Ready;
            public string Field;
            public string ErrCode;
            public string Message;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_config_langtext_ascx()
        {
            ((global::System.Web.UI.UserControl)(this)).AppRelativeVirtualPath = "~/dashboard/config_langtext.ascx";
            // The first instance caches the type's string resource; FrameworkInitialize later
            // hands it to the base so that WriteUTF8ResourceString can read slices of it.
            if ((dashboard_config_langtext_ascx.@__initialized == false))
            {
                dashboard_config_langtext_ascx.@__stringResource = this.ReadStringResource();
                dashboard_config_langtext_ascx.@__initialized = true;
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
        private void @__BuildControlTree(dashboard_config_langtext_ascx @__ctrl)
        {
            // Output comes through this render delegate rather than through child controls, so
            // everything the control shows is written by __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes in a fixed order: a resource slice, the culture, another slice, the HTML-encoded
        /// strings URL, and script text assigning currentculture, siteid and subsitepath. It then
        /// writes a long resource slice, the request file path and closing script that appends
        /// "?culture=" and the selected value. Reordering these writes would split the script text
        /// they form together.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            global::System.Object[] @__PageInspectorTraceParameters;
            // Each write is wrapped in a begin/end pair. In this method the fifth begin argument
            // is true next to literal-text writes and false next to expression writes, and no
            // tracing happens while the method field is null.
            if ((@__PageInspector_BeginRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[5];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 1614;
                @__PageInspectorTraceParameters[3] = 3215;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // WriteUTF8ResourceString copies the slice of the string resource given by offset and
            // size straight to the writer; the last argument is its ASCII-only flag.
            this.WriteUTF8ResourceString(@__w, 222042, 3215, true);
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 4829;
                @__PageInspectorTraceParameters[3] = 25;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // Written without encoding. The pattern check limits this value to letters with at
            // most one hyphen, or the "en-us" default.
            @__w.Write(this.GetCurrentCulture());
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 4854;
                @__PageInspectorTraceParameters[3] = 335;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            this.WriteUTF8ResourceString(@__w, 225257, 335, true);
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5189;
                @__PageInspectorTraceParameters[3] = 38;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The literal written next begins with a quote and "></script>", so this value sits
            // inside an attribute of a script element and is HTML-encoded for that position.
            @__w.Write(this.Server.HtmlEncode(this.langscripturl));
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5227;
                @__PageInspectorTraceParameters[3] = 73;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // Closes the script element that references the strings URL and opens an inline
            // script. The trailing quote starts the string literal that the next write fills with
            // the culture.
            @__w.Write("\"></script>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\tvar currentculture = " +
                    "\"");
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5300;
                @__PageInspectorTraceParameters[3] = 25;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // A second use of the culture, this time as a JavaScript string value; it is read from
            // the query string again rather than reused from the first write.
            @__w.Write(this.GetCurrentCulture());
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5325;
                @__PageInspectorTraceParameters[3] = 19;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            @__w.Write("\";\r\n\tvar siteid = \"");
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5344;
                @__PageInspectorTraceParameters[3] = 13;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The customer id in its ToString form, written between the quotes opened by the
            // previous literal.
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5357;
                @__PageInspectorTraceParameters[3] = 24;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            @__w.Write("\";\r\n\tvar subsitepath = \"");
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5381;
                @__PageInspectorTraceParameters[3] = 17;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The subsite root as GetSubsiteRoot(true) returned it, trailing slash included,
            // unlike langscripturl, which trims it.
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 5398;
                @__PageInspectorTraceParameters[3] = 5262;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // The longest resource slice, written between the subsite path and the file path.
            this.WriteUTF8ResourceString(@__w, 225592, 5262, true);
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 10660;
                @__PageInspectorTraceParameters[3] = 22;
                @__PageInspectorTraceParameters[4] = false;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            // Request.FilePath carries no query string, so the script written next can append its
            // own "?culture=" with the chosen value.
            @__w.Write(this.Request.FilePath);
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
                @__PageInspectorTraceParameters[1] = "/dashboard/config_langtext.ascx";
                @__PageInspectorTraceParameters[2] = 10682;
                @__PageInspectorTraceParameters[3] = 57;
                @__PageInspectorTraceParameters[4] = true;
                @__PageInspector_BeginRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
            @__w.Write("?culture=\" + config_culture.value;\r\n\t}\r\n\r\n\r\n</script>\r\n\r\n");
            if ((@__PageInspector_EndRenderTracingMethod != null))
            {
                @__PageInspectorTraceParameters = new global::System.Object[1];
                @__PageInspectorTraceParameters[0] = @__w;
                @__PageInspector_EndRenderTracingMethod.Invoke(null, @__PageInspectorTraceParameters);
            }
        }

        /// <summary>
        /// Looks up the helper type by assembly-qualified name with throwOnError and ignoreCase
        /// both false, so an absent type yields null. It returns the named public method, or null
        /// when either the type or the method is missing.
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
        /// Passes a prepared argument array to the begin method when one was found; the render
        /// method invokes the method field directly instead.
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
            // Points the base at the cached resource from offset 0 before the tree is built, which
            // the resource writes in the render method rely on.
            base.SetStringResourcePointer(dashboard_config_langtext_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }

    }
}
