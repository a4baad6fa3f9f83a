/// <summary>
/// The site's home, /default.aspx (where /logout.aspx and mlclinkdemo's Home link send the browser): on
/// to the dashboard, which sends a signed-out browser to /Login.aspx. A class, not a markup file: a
/// file default.aspx in the site's root would make Mono take the precompiled pages named so in
/// folders (/webconsole/default.aspx) for a site deployed one folder deeper.
/// </summary>
public class default_aspx : System.Web.UI.Page
{
    protected override void OnLoad(System.EventArgs e)
    {
        Response.Redirect("~/dashboard/");
    }
}
