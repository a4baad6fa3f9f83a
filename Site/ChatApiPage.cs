using System;
using System.IO;

/// <summary>
/// The embed codes' scripts (/chatbutton.aspx, /chatapi.aspx, /chatbox.aspx, ...): the monitor script
/// /livechat2/livechat2.aspx in the mode named by the page (apimode), with the page's query.
/// </summary>
public class ChatApiPage : System.Web.UI.Page
{
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        string apimode = Path.GetFileNameWithoutExtension(Request.Url.AbsolutePath).ToLowerInvariant();
        Response.Redirect("~/livechat2/livechat2.aspx?apimode=" + apimode + "&" + ShareUtility.GetUrlQuery(Request).TrimStart('?'), true);
    }
}
