/*
 * Fetches the current agent's license through mlcws and redirects to /mlclicense.aspx, passing the
 * license, the expiry as ticks and the expiry as a yyyy-MM-dd date.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

public partial class webconsole_dialogs_aspx_license : System.Web.UI.Page
{
    private DateTime _expires;
    private TimeSpan _timeleft;
    private double _dayleft;
    private bool isfree;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        string lic;
        global::mlcws cws = new global::mlcws();
        global::SydeLioAgent ag = global::SubsiteUtility.GetCurrentAgent();
        // The out parameters fill lic and _expires, which the redirect uses.
        cws.LoadLicense("5800", ag.LoginName, ag.Password, out lic, out _expires);
        // Response.Redirect(string) ends the response, so the page renders no content of its own.
        Response.Redirect(string.Format("/mlclicense.aspx?license={0}&expires={1}&expiresat={2}",lic,_expires.Ticks, _expires.ToString("yyyy-MM-dd")));
    }
}
