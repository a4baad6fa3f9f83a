/*
 * Streams a stored file named by the date and guid query values, with the content type limited to
 * non-SVG image types. Any other type falls back to application/octet-stream.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;

/// <summary>
/// Display in stream mode
/// </summary>
public class DrawAvatar : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {

        String date = context.Request.QueryString["date"];
        String uid = context.Request.QueryString["guid"];       
        String filename = context.Request.QueryString["filename"];


        // ParseExact and the Guid constructor throw on malformed input, so only values in these
        // formats reach the path.
        DateTime sqldate = DateTime.ParseExact(date, "yyyy-MM-dd", null);
        Guid gid = new Guid(uid);



        String path = "~/SydeLioSendFiles/" + date + "-" + uid + ".licx";

        String mime = context.Request.QueryString["mime"];
        // For example, "image/png" is kept, while "image/svg+xml", a missing value or "text/html"
        // become application/octet-stream.
        if (mime == null || !mime.StartsWith("image/", StringComparison.OrdinalIgnoreCase) || mime.IndexOf("svg", StringComparison.OrdinalIgnoreCase) >= 0)
            mime = "application/octet-stream";
        context.Response.ContentType = mime;
        // nosniff stops browsers from inferring a type other than the one chosen above.
        context.Response.AddHeader("X-Content-Type-Options", "nosniff");
        context.Response.AddHeader("Content-Disposition", "inline;filename=" + filename);
        context.Response.WriteFile(path);
    }

    /// <summary>
    /// False makes ASP.NET create a new instance for each request.
    /// </summary>
    public bool IsReusable
    {
        get
        {
            return false;
        }
    }

}
