/*
 * Sends a stored file as a download. The file is found by the date and guid query values, and the
 * response is labelled with the caller's filename and MIME type.
 */
using System;
using System.Web;


public class DownloadFile : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {
        // SydeLio_DownloadFile.aspx?date=" + fi.dt.ToString("yyyy-MM-dd") + "&guid=" + fi.guid + "&filename=" + fi.name + "&mime=" + fi.mimetype;
        string dt = context.Request.QueryString["date"];
        string guid = context.Request.QueryString["guid"];
        string filename = context.Request.QueryString["filename"];

        // this will throw exception for bad input
        DateTime dtime = DateTime.ParseExact(dt, "yyyy-MM-dd", null);
        // new Guid throws FormatException for text that is not in a Guid form, so the request
        // fails before any header is set.
        Guid g = new Guid(guid);

        String physicalpath = "~/SydeLioSendFiles/" + dt + "-" + guid + ".licx";


        context.Response.ContentType = context.Request.QueryString["mime"];
        // nosniff tells the browser to keep the given MIME type instead of guessing one from the
        // content, and the attachment disposition makes it save the file rather than show it.
        context.Response.AddHeader("X-Content-Type-Options", "nosniff");
        context.Response.AddHeader("Content-Disposition", "attachment;filename=" + filename);

        context.Response.WriteFile(physicalpath);

    }

    public bool IsReusable {
        get {
            return false;
        }
    }
}
