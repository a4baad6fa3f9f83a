/*
 * Sets up a JavaScript response at init, loading the strings for the query-string culture and the
 * en-us strings into protected fields.
 */
using System;
using SydeLio;

public partial class globalstrings : System.Web.UI.Page
{
    protected Strings strs = null;
    protected Strings enstrs = null;

    protected override void OnInit(EventArgs args)
    {
        base.OnInit(args);

        this.Response.ContentType = "text/javascript";

        ChatWebUtility.InstallGzipForResponse();

        this.strs = ChatApi.GetStrings(this.Context.Request.QueryString["culture"]);
        this.enstrs = ChatApi.GetStrings("en-us");
        
        this.Response.Cache.SetCacheability(System.Web.HttpCacheability.Public);
        // Expiry is one day from the server's local time.
        this.Response.Cache.SetExpires(DateTime.Now.AddDays(1));
    }

}
