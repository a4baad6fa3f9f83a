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


        DateTime sqldate = DateTime.ParseExact(date, "yyyy-MM-dd", null);
        Guid gid = new Guid(uid);



        String path = "~/SydeLioSendFiles/" + date + "-" + uid + ".licx";

        context.Response.ContentType = context.Request.QueryString["mime"];
        context.Response.AddHeader("Content-Disposition", "inline;filename=" + filename);
        context.Response.WriteFile(path);
    }

    public bool IsReusable
    {
        get
        {
            return false;
        }
    }

}
