using System.Web;

namespace SydeLio
{
    public partial class Strings
    {
        /// <summary>A text of the language, or null when it has none of that name.</summary>
        public string GetStringOrNull(string name)
        {
            return GetValues()[name];
        }

        /// <summary>A text of the language, or its name when it has none.</summary>
        public string GetString(string name)
        {
            return GetStringOrNull(name) ?? name;
        }
    }

    public static partial class ChatApi
    {
        /// <summary>The visitor's language: the request's "culture" (or "lang"), else "en-us".</summary>
        public static string CurrentCulture
        {
            get
            {
                HttpRequest request = HttpContext.Current.Request;
                return request.QueryString["culture"] ?? request.QueryString["lang"] ?? "en-us";
            }
        }
    }
}
