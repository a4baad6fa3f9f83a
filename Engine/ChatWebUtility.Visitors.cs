using System;
using System.Configuration;
using System.Web;

namespace SydeLio
{
    public static partial class ChatWebUtility
    {
        const string UniqueIdCookie = "CCLSUID";

        /// <summary>A setting of web.config's appSettings, or null.</summary>
        public static string GetConfig(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        /// <summary>The visitor's id ("Guest:&lt;guid&gt;"), kept in a cookie; a new one when the browser has none.</summary>
        public static string InitUniqueId()
        {
            bool isnew;
            return InitUniqueId(out isnew);
        }

        public static string InitUniqueId(out bool isnew)
        {
            HttpContext context = HttpContext.Current;
            string id = context.Items[UniqueIdCookie] as string;
            HttpCookie cookie = context.Request.Cookies[UniqueIdCookie];
            isnew = id == null && (cookie == null || !cookie.Value.StartsWith("Guest:"));
            if (id != null) return id;
            id = isnew ? "Guest:" + Guid.NewGuid() : cookie.Value;
            context.Items[UniqueIdCookie] = id;
            if (isnew)
            {
                cookie = new HttpCookie(UniqueIdCookie, id);
                if (GetConfig("EnableLongTimeCookies") != "False") cookie.Expires = DateTime.Now.AddYears(1);
                context.Response.Cookies.Add(cookie);
            }
            return id;
        }

        /// <summary>The signed-in agent's identity, or null.</summary>
        public static AppChatIdentity GetLogonIdentity()
        {
            return ChatProvider.Instance.GetLogonIdentity();
        }

        /// <summary>The visitor's browser, as the request names it.</summary>
        public static string GetBrowser()
        {
            HttpBrowserCapabilities browser = HttpContext.Current.Request.Browser;
            return browser == null ? "" : browser.Browser + " " + browser.Version;
        }

        public static string GetPlatform()
        {
            HttpBrowserCapabilities browser = HttpContext.Current.Request.Browser;
            return browser == null ? "" : browser.Platform;
        }

        /// <summary>A time as the chat protocol sends it: yyyy-MM-dd HH:mm:ss, UTC.</summary>
        internal static string FormatTime(DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
