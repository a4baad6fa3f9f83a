/*
 * Prepares the data for a deployment dashboard panel: OnInit reads a script template file that
 * sits beside the page, fills in the site's URL base and the customer id, and keeps the result for
 * TemplateCode. Agents loads the agent list on first read and caches it for the rest of the
 * request, and DefaultAgent takes its first entry.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using SydeLio;

public class dashboard_deployment_ascx : SydeLioController
{
	// MY DATA
	Account acc;
    Customer cust;
    String _urlbase;
    String _code;

    protected override void OnInit(EventArgs e)
    {
		base.OnInit(e);

		this.Title = "Deployment";

        acc = SiteUtility.GetCurrentAccount(true);
        cust = acc.Customer;
        _urlbase = SiteUtility.MakeUrlBase();
		
		using (StreamReader sr = new StreamReader(Server.MapPath("template_script1.txt")))
		{
			String line = sr.ReadToEnd();
			// The customer id is upper-cased before substitution, and every occurrence of each
			// placeholder is replaced.
			_code = line.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
		}

        // register SydeLioAjaxMethod
        SydeLioAjax.Register(this);
    }

    public string UrlBase { get { return _urlbase; } }

    public string TemplateCode { get { return _code; } }

    public Customer Customer { get { return cust; } }

    SydeLioAgent[] _agents = null;
    public SydeLioAgent[] Agents
    {
        get
        {
            // The list is filtered and built only once; later reads reuse _agents, so agent
            // changes made after the first read are not seen in this request.
            if (_agents == null)
            {
                SydeLioSubsite.SubsiteService service = new SydeLioSubsite.SubsiteService();
                string authinfo = null;
                List<SydeLioAgent> list = new List<SydeLioAgent>();
                foreach (SydeLioAgent a in service.LoadAgents(authinfo))
                {
                    if (!a.LoginName.StartsWith("deleted_"))
                    {
                        list.Add(a);
                    }
                }
                _agents = list.ToArray();
            }
            return _agents;
        }
    }

    public SydeLioAgent DefaultAgent
    {
        get
        {
            SydeLioAgent[] agents = this.Agents;
            // Needs at least one agent left after the "deleted_" filter; with an empty list this
            // index throws.
            return agents[0];
        }
    }

    [SydeLioAjaxMethod]
    public int CheckInstalled() { return 1; }
}
