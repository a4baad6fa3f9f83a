/*
 * Reads a license kind and an expiry tick count from the query string on every uncached load,
 * flags free or trial licenses, and works out the time and fractional days left until expiry.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class mlclicense : System.Web.UI.Page
{
    private DateTime _expires;
    private TimeSpan _timeleft;
    private double _dayleft;
    private bool isfree = false;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        string _license = Request.QueryString["license"];
        // The value is read as DateTime ticks, and a missing or non-numeric value makes
        // Int64.Parse throw.
        _expires = new DateTime(Int64.Parse(Request.QueryString["expires"]));

        if (!string.IsNullOrEmpty(_license))
        {
            switch (_license.ToLower())
            {
                case "free":
                case "trial":
                    isfree = true;
                    break;
            }
        }

        _timeleft = _expires - DateTime.Now;

        // This is negative once the expiry has passed, so 36 hours past gives -1.5.
        _dayleft = _timeleft.TotalDays;
    }
}
