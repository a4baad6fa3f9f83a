/*
 * Builds the deployment page's install snippet and agent list. OnInit reads template_script1.txt
 * from the page's folder, fills #URLBASE# with the URL base and #HCCID# with the upper-cased
 * customer id, and registers the control with SydeLioAjax. Agents loads the agents once per
 * instance and drops those whose login names start with deleted_, and DefaultAgent takes the first
 * one left.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using SydeLio;
using SydeLioSubsite;
using System.Web.Services;

public class dashboard_deployment : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Deployment";

        acc = SiteUtility.GetCurrentAccount(true);
        cust = acc.Customer;

        _urlbase = SiteUtility.MakeUrlBase();

        string str;
        // A missing template file throws here and fails OnInit; the using block closes the reader
        // once the text is read.
        using (StreamReader r = new StreamReader(Server.MapPath("template_script1.txt")))
        {
            str = r.ReadToEnd();
        }
        // Replace fills every occurrence of each placeholder, and an id of ab12 would appear as
        // AB12.
        _code = str.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());

        SydeLioAjax.Register(this);
    }

    private Account acc;
    private Customer cust;
    private string _urlbase;
    private string _code;
    private SydeLioAgent[] _agents;

    public string UrlBase
    {
        get { return _urlbase; }
    }

    public string TemplateCode
    {
        get { return _code; }
    }

    public Customer Customer
    {
        get { return cust; }
    }

    public SydeLioAgent[] Agents
    {
        get
        {
            if (_agents == null)
            {
                SubsiteService _svc = new SubsiteService();

                string ProxyGroups = null;
                List<SydeLioAgent> actualAgents = new List<SydeLioAgent>();

                foreach (SydeLioAgent agent in _svc.LoadAgents(ProxyGroups))
                {
                    // The prefix test is case-sensitive, so a login name starting with Deleted_ is
                    // kept.
                    if (!agent.LoginName.StartsWith("deleted_"))
                    {
                        actualAgents.Add(agent);
                    }
                }

                _agents = actualAgents.ToArray();
            }

            return _agents;
        }
    }

    public SydeLioAgent DefaultAgent
    {
        // Throws IndexOutOfRangeException when no agent is left after filtering.
        get { return Agents[0]; }
    }

    /// <summary>
    /// Always returns 1; the page calls it through SydeLioAjax to get a fixed reply.
    /// </summary>
    [SydeLioAjaxMethod]
    public int CheckInstalled()
    {
        return 1;
    }
}
