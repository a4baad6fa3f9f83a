using Newtonsoft.Json;

namespace SydeLio
{
    /// <summary>Web helpers of the chat pages.</summary>
    public static partial class ChatWebUtility
    {
        /// <summary>A string as a JavaScript string literal, quotes included, safe inside a script block (null as null).</summary>
        public static string EncodeJScriptString(string value)
        {
            return value == null ? "null" : JsonConvert.ToString(value, '"', StringEscapeHandling.EscapeHtml);
        }

        /// <summary>A string's text for inside a JavaScript string literal, without the quotes.</summary>
        public static string EncodeJScript(string value)
        {
            string literal = EncodeJScriptString(value ?? "");
            return literal.Substring(1, literal.Length - 2);
        }
    }
}
