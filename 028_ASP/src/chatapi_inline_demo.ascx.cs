/*
 * Backs the page that sets the embedded chat button and chat area theme, with the same setup as
 * the department demo: OnInit fetches the current account and customer, builds the URL base and
 * sends X-XSS-Protection 0, and UrlBase and HCCID expose the results.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;

using SydeLio;
using SydeLioSubsite;
using System.Web.Services;

public class dashboard_chatapi_inline_demo : SydeLioController
{
    public string ClrVersion = "0";

    private Account acc;
    private Customer cust;
    private string _urlbase;
    public bool IsNetFrameworkSupport = false;
    private string adminPwd = "admin";

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Set Embedded Chat Button and Chat Area Theme";

        acc = SiteUtility.GetCurrentAccount(true);
        cust = acc.Customer;

        _urlbase = SiteUtility.MakeUrlBase();

        Response.AppendHeader("X-XSS-Protection", "0");
    }

    public string UrlBase
    {
        get { return _urlbase; }
    }

    public string HCCID
    {
        // The id is returned as ToString gives it, without the upper-casing the deployment page
        // applies to the same value.
        get { return cust.CustomerId.ToString(); }
    }
}
