/*
 * Sets up the department list demo page: OnInit sets the title, fetches the current account and
 * its customer, builds the URL base and adds an X-XSS-Protection header of 0, after which UrlBase
 * and HCCID expose those stored values read-only.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Web.Configuration;

using SydeLio;
using SydeLioSubsite;
using System.Web.Services;

public class dashboard_chatapi_department_demo : SydeLioController
{
    public string ClrVersion = "0";

    private Account acc;
    private Customer cust;
    private string _urlbase;
    private string adminPwd = "admin";
    public bool IsNetFrameworkSupport = false;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Department List Demo";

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
        // cust is set only in OnInit, so reading this property earlier throws a
        // NullReferenceException.
        get { return cust.CustomerId.ToString(); }
    }
}
