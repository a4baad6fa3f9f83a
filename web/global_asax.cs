using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Configuration;

namespace ASP
{
    /// <summary>
    /// The application class: what a compiled Global.asax stands for. Every compiled page casts
    /// Context.ApplicationInstance to it; the site maps /global.asax to it (bin/global.asax.compiled).
    /// </summary>
    public class global_asax : global::System.Web.HttpApplication
    {
        static DateTime _configTime;

        /// <summary>
        /// The installer rewrites web.config in the middle of a request. Mono restarts the application
        /// on such a change at once, ending that request unanswered, so start.sh turns Mono's file
        /// watching off and a changed web.config is read afresh here, at the next request.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            DateTime time = File.GetLastWriteTimeUtc(Server.MapPath("~/web.config"));
            if (time == _configTime) return;
            _configTime = time;
            foreach (string cache in new[] { "configurations", "sectionCache" })
            {
                object value = typeof(WebConfigurationManager).GetField(cache, BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
                value?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
            }
        }
    }
}
