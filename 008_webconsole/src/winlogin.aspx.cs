/*
 * Copies the HCCID and HCUSER query values into site-wide cookies. It then redirects to ReturnUrl
 * if that is local, otherwise to the application root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class webconsole_winlogin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        WriteToCookie("HCCID");
        WriteToCookie("HCUSER");
        string returnUrl = Request.QueryString["ReturnUrl"];
        if (!IsLocalUrl(returnUrl))
        {
            returnUrl = "~/";
        }
        // Passing true ends the response right after the redirect.
        Response.Redirect(returnUrl,true);
    }

    private static bool IsLocalUrl(string url)
    {
        if (string.IsNullOrEmpty(url)) return false;
        if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\")) return false;
        return Uri.IsWellFormedUriString(url, UriKind.Relative);
    }

    private void WriteToCookie(string name)
    {
        string value = Request.QueryString[name];
        HttpCookie cookie = new HttpCookie(name, value);
        // A path of "/" sends the cookie with every request to the site.
        cookie.Path = "/";
        Response.Cookies.Add(cookie);
    }
}
