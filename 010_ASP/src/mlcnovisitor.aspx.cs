/*
 * Turns off caching of the response on load and keeps the hccid query-string value.
 */
using System;

public partial class mlcnovisitor : System.Web.UI.Page
{
    private string _hccid = null;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

		_hccid = Request.QueryString["hccid"];
    }
}
