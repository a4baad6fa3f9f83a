/*
 * Runs script calls against methods marked [SydeLioAjaxMethod] on pages and controls, and writes
 * their results as JSON. Each page or control calls Register during the request. The first call in
 * a request decides the mode. For an ordinary request it emits the client script. For a script
 * call (a POST carrying MethodField) it hooks Dispatch to the page's LoadComplete. Dispatch looks
 * up the method, Invoke turns the JSON arguments into parameter values, and WriteResult replaces
 * the whole response with the reply. SydeLioAjaxServiceHandler reuses FindMethod, Invoke, Failure
 * and WriteResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SydeLio
{
    /// <summary>Marks a public method of a page, a control or a SydeLioAjaxService as callable from script.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SydeLioAjaxMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Makes the [SydeLioAjaxMethod] methods of a page or control callable from the page's script:
    /// SydeLioAjax(target, "Method", callback, arg1, ...) posts to the page's own URL; target "" is the
    /// page, "*" any registered control. The call runs once the page has loaded its post data, and
    /// its result (or error) is written as JSON: {"ReturnValue":..., "Error":{"message":...}}.
    /// </summary>
    public static class SydeLioAjax
    {
        /// <summary>
        /// These form field names are shared by the client script, which appends them to the
        /// FormData, and by Register and Dispatch, which read them back.
        /// </summary>
        const string MethodField = "__SydeLioAjaxMethod";
        const string TargetField = "__SydeLioAjaxTarget";
        const string ArgsField = "__SydeLioAjaxArgs";
        /// <summary>
        /// A private object key keeps this request's list in HttpContext.Items apart from any
        /// string keys.
        /// </summary>
        static readonly object ItemsKey = new object();

        /// <summary>The page script: SydeLioAjaxService.js (its Call sends the request and reads the reply) and SydeLioAjax.</summary>
        static readonly string ClientScript = new System.IO.StreamReader(typeof(SydeLioAjax).Assembly
            .GetManifestResourceStream("SydeLioAjaxService.js")).ReadToEnd() + @"
function SydeLioAjax(target, method, callback) {
    var data = document.forms[0] ? new FormData(document.forms[0]) : new FormData();
    ['__VIEWSTATE', '__VIEWSTATEGENERATOR', '__EVENTVALIDATION', '__EVENTTARGET', '__EVENTARGUMENT'].forEach(function (n) { data.delete(n); });
    data.append('" + TargetField + @"', target);
    data.append('" + MethodField + @"', method);
    data.append('" + ArgsField + @"', JSON.stringify(Array.prototype.slice.call(arguments, 3)));
    SydeLioAjaxService.Call(location.href, data, callback || function () { });
}
";

        public static void Register(object target)
        {
            // A control is reached through its Page; a target that is neither a Page nor a Control
            // fails the cast.
            Page page = target as Page ?? ((Control)target).Page;
            HttpContext context = HttpContext.Current;
            var registered = context.Items[ItemsKey] as List<object>;
            if (registered == null)
            {
                // Only the first registration in a request creates the list and chooses the mode;
                // later registrations just join the list.
                context.Items[ItemsKey] = registered = new List<object>();
                // The delegate captures the list itself, so targets registered after this point
                // but before LoadComplete are still searched. LoadComplete comes after post data
                // is loaded, so controls hold their posted values.
                if (context.Request.HttpMethod == "POST" && context.Request.Form[MethodField] != null)
                    page.LoadComplete += delegate { Dispatch(context, registered); };
                else
                    page.ClientScript.RegisterClientScriptBlock(typeof(SydeLioAjax), "SydeLioAjax", ClientScript, true);
            }
            registered.Add(target);
        }

        static void Dispatch(HttpContext context, List<object> registered)
        {
            string name = context.Request.Form[MethodField];
            // A missing or empty target means the page; any other value (the script sends "*")
            // means the controls, and the value itself is not compared.
            bool onPage = string.IsNullOrEmpty(context.Request.Form[TargetField]);
            object target = null;
            MethodInfo method = null;
            foreach (object candidate in registered)
            {
                // Pages are skipped when a control is asked for, and controls when the page is
                // asked for. The first match in registration order wins.
                if ((candidate is Page) != onPage) continue;
                method = FindMethod(candidate.GetType(), name);
                if (method != null) { target = candidate; break; }
            }
            WriteResult(context, method == null
                ? Failure(new MissingMethodException("No SydeLioAjax method " + name + " is registered."))
                : Invoke(target, method, context.Request.Form[ArgsField]));
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            // Only public instance methods carrying the attribute count, including an attribute
            // inherited from an overridden method. With overloads, whichever one GetMethods lists
            // first is used.
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.IsDefined(typeof(SydeLioAjaxMethodAttribute), true));
        }

        /// <summary>Calls the method with the JSON array of arguments; gives the JSON reply.</summary>
        internal static object Invoke(object target, MethodInfo method, string jsonArgs)
        {
            try
            {
                // Missing or empty args means no arguments.
                JArray args = string.IsNullOrEmpty(jsonArgs) ? new JArray() : JArray.Parse(jsonArgs);
                ParameterInfo[] parameters = method.GetParameters();
                var values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    // A missing trailing argument or a JSON null takes the parameter type's
                    // default. For (int a, string b) with [5], a is 5 and b is null.
                    JToken arg = i < args.Count ? args[i] : null;
                    // A parameter of type object gets plain .NET values from ToPlain rather than a
                    // JToken.
                    values[i] = arg == null || arg.Type == JTokenType.Null ? DefaultOf(parameters[i].ParameterType)
                        : parameters[i].ParameterType == typeof(object) ? ToPlain(arg)
                        : arg.ToObject(parameters[i].ParameterType);
                }
                return new { ReturnValue = method.Invoke(target, values), Error = (object)null };
            }
            catch (TargetInvocationException x) when (!(x.InnerException is ThreadAbortException))
            {
                return Failure(x.InnerException);
            }
            catch (JsonException x)
            {
                return Failure(x);
            }
        }

        internal static object Failure(Exception x)
        {
            // Only the exception's message reaches the client.
            return new { ReturnValue = (object)null, Error = new { message = x.Message } };
        }

        static object DefaultOf(Type type)
        {
            // A value type's default is its parameterless instance, such as 0 or false.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>A JSON value as strings, numbers, bools, Dictionary&lt;string,object&gt; and List&lt;object&gt;.</summary>
        static object ToPlain(JToken token)
        {
            // For example, {"a":[1,"x"]} becomes a Dictionary whose "a" is a List holding 1 as a
            // long and "x".
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                default:
                    return ((JValue)token).Value;
            }
        }

        internal static void WriteResult(HttpContext context, object reply)
        {
            HttpResponse response = context.Response;
            // Clear drops any page output already buffered, so the reply is pure JSON. End then
            // stops the page.
            response.Clear();
            response.ContentType = "application/json";
            response.Write(JsonConvert.SerializeObject(reply));
            response.End();
        }
    }
}
