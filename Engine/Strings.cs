using System.Collections.Specialized;
using System.Data;
using System.IO.Compression;
using System.Web;
using SydeLioSubsite;

namespace SydeLio
{
    /// <summary>The site's texts of one language (SupportLangItem rows of one culture).</summary>
    public partial class Strings
    {
        readonly string _culture;

        public Strings(string culture)
        {
            _culture = culture;
        }

        /// <summary>Name and value of each text of the language.</summary>
        public NameValueCollection GetValues()
        {
            var values = new NameValueCollection();
            foreach (DataRow row in Database.Table("SELECT Name, Value FROM SupportLangItem WHERE Culture=@Culture ORDER BY Name", "@Culture", _culture).Rows)
                values[(string)row["Name"]] = row["Value"] as string;
            return values;
        }
    }

    /// <summary>The texts of the visitor's chat.</summary>
    public static partial class ChatApi
    {
        /// <summary>The texts of a language; no culture is "en-us".</summary>
        public static Strings GetStrings(string culture)
        {
            return new Strings(string.IsNullOrEmpty(culture) ? "en-us" : culture);
        }
    }

    public static partial class ChatWebUtility
    {
        /// <summary>Compresses the current response with gzip when the browser accepts it.</summary>
        public static void InstallGzipForResponse()
        {
            HttpContext context = HttpContext.Current;
            string accept = context.Request.Headers["Accept-Encoding"];
            if (accept == null || !accept.Contains("gzip")) return;
            context.Response.Filter = new GZipStream(context.Response.Filter, CompressionMode.Compress);
            context.Response.AppendHeader("Content-Encoding", "gzip");
        }
    }
}
