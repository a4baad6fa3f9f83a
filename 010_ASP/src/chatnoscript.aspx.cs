/*
 * Sends the visitor straight to a chat URL: on load it takes a configured private-label address,
 * or "/chat/" when none is set, adds the incoming query string and the referrer (escaped, as Url),
 * then redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using SydeLioSubsite;

public partial class chatnoscript : System.Web.UI.Page
{
    Customer cust;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        cust = Customer.Instance;

        string url = GetPrivateLabelUrl();

        string queryString = ShareUtility.GetUrlQuery(Request);
        // When the configured URL already has a query, the incoming query's leading '?' is trimmed
        // and joined with '&'.
        if (url.IndexOf('?') != -1)
        {
            url += "&" + queryString.TrimStart('?');
        }
        else
        {
            url += queryString;
        }

        string urlRef = Convert.ToString(Request.UrlReferrer);
        if (!string.IsNullOrEmpty(urlRef))
        {
            // Checked again because the appended query may have added the first '?'.
            url += (url.IndexOf('?') == -1 ? "?" : "&");
            url += "Url=" + Uri.EscapeDataString(urlRef);
        }


        // With true the response ends here, so the following lines are not reached.
        Response.Redirect(url, true);
        Response.End();
        return;
    }

    string GetPrivateLabelUrl()
    {
        // 預設值
        string urlDefault = @"/chat/";

        SubsiteService cs = new SubsiteService();
        // 查詢 PrivateLebel 的連結位址
        string url = cs.LoadConfig(null, "PrivateChatUrl")[0];

        // Only the first configured value is used; null or empty keeps the default.
        if (!string.IsNullOrEmpty(url))
        {
            urlDefault = url;
        }

        return urlDefault;
    }

    void ReportError(string message)
    {
        Response.Write("throw new Error('Error : " + message + "')");
        Response.End();
    }
}
