/*
 * Master page for the dashboard. On init it sends anonymous users to the login page with a return
 * URL, turns off response caching and loads the side menu from Dashboard.xml.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class dashboard_dashboard_master : System.Web.UI.MasterPage
{
    /// <summary>
    /// Static, so one menu cache is shared by every request and every instance of this master page.
    /// </summary>
    private static SideMenuCache _sidemenucache = new SideMenuCache();

    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;
    protected HtmlForm form1;
    protected ContentPlaceHolder FootContent;

    private SideMenuControl sidemenu;
    private string _username;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        _username = MainsiteUtility.GetCurrentUsername(Context);
        if (string.IsNullOrEmpty(_username))
        {
            // Passing true ends the response, so for anonymous users the cache header and menu
            // load below do not run.
            Response.Redirect("/login.aspx?ReturnUrl=" + Uri.EscapeDataString(Request.RawUrl), true);
        }

        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        sidemenu = _sidemenucache.Load(Context, Server.MapPath("Dashboard.xml"));
    }
}
