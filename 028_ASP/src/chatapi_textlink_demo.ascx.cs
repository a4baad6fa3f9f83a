/*
 * Prepares the text link demo page like the other chat API demos: OnInit fetches the current
 * account and customer, builds the URL base once and sends X-XSS-Protection 0, and UrlBase and
 * HCCID then read those stored values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using SydeLio;
using System.Web.Services;
using System.Web.Configuration;
using SydeLio.Data;


public class dashboard_chatapi_textlink_demo : SydeLioController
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
        Title = "Chat Text Link Demo";

        acc = SiteUtility.GetCurrentAccount(true);
        cust = acc.Customer;

        _urlbase = SiteUtility.MakeUrlBase();

        Response.AppendHeader("X-XSS-Protection", "0");
    }


    public string UrlBase
    {
        // Returns the value cached in OnInit rather than calling SiteUtility.MakeUrlBase again, so
        // it stays null until OnInit has run.
        get { return _urlbase; }
    }

    public string HCCID
    {
        get { return cust.CustomerId.ToString(); }
    }
}
