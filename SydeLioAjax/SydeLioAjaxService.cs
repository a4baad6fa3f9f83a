using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json;

namespace SydeLio
{
    /// <summary>
    /// Base of the script-callable services (CustomerService, ConsoleService): their public
    /// [SydeLioAjaxMethod] methods are served by SydeLioAjaxServiceHandler.
    /// </summary>
    public abstract class SydeLioAjaxService
    {
        public HttpContext Context { get; set; }
    }

    /// <summary>
    /// Serves a SydeLioAjaxService named by ?var=Name. A GET answers the script that defines the global
    /// object Name (built by /jscss/SydeLioAjaxService.js); a POST (method, args: a JSON array) calls
    /// the method on a new instance and answers as SydeLioAjax does.
    /// </summary>
    public class SydeLioAjaxServiceHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string name = context.Request.QueryString["var"];
            Type type = name == null ? null : typeof(SydeLioAjaxService).Assembly.GetType(name);
            if (type == null || !type.IsSubclassOf(typeof(SydeLioAjaxService)))
                throw new HttpException(404, "No service " + name);

            if (context.Request.HttpMethod != "POST")
            {
                var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.IsDefined(typeof(SydeLioAjaxMethodAttribute), true)).Select(m => m.Name).Distinct();
                context.Response.ContentType = "text/javascript";
                context.Response.Write("var " + name + " = SydeLioAjaxService.Create(" + JsonConvert.SerializeObject(context.Request.RawUrl)
                    + ", " + JsonConvert.SerializeObject(methods) + ");\n");
                return;
            }

            var service = (SydeLioAjaxService)Activator.CreateInstance(type);
            service.Context = context;
            MethodInfo method = SydeLioAjax.FindMethod(type, context.Request.Form["method"]);
            SydeLioAjax.WriteResult(context, method == null
                ? SydeLioAjax.Failure(new MissingMethodException("No method " + context.Request.Form["method"] + " in " + name))
                : SydeLioAjax.Invoke(service, method, context.Request.Form["args"]));
        }
    }
}
