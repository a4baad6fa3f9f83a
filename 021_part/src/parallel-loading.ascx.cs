/*
 * Builds a script snippet for the parallel loading page and exposes the current customer and its
 * agents. OnInit reads template_script1.txt and fills its #URLBASE# and #HCCID# placeholders at
 * once, so TemplateCode is ready before rendering. Agents loads the agent list from SubsiteService
 * on first use, and DefaultAgent picks the first entry of that list.
 */
using System;
using System.IO;
using System.Collections.Generic;

using SydeLioSubsite;

public class dashboard_parallel_loading : SydeLioController
{
    Account acc;
    Customer cust;

    string _urlbase;
    string _code;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        Title = "Parallel Loading";

        acc = SiteUtility.GetCurrentAccount(true);
        cust = acc.Customer;

        _urlbase = SiteUtility.MakeUrlBase();

        string _strload;
        using (StreamReader sr = new StreamReader(Server.MapPath("template_script1.txt")))
        {
            _strload = sr.ReadToEnd();
        }

        _code= _strload.Replace
        (
                "#URLBASE#",_urlbase
            ).Replace
            (
                "#HCCID#", cust.CustomerId.ToString().ToUpper()
            );
    }

    public string TemplateCode
    {
        get
        {
            return _code;
        }
    }

    public Customer Customer
    {
        get
        {
            return cust;
        }
    }

    SydeLioAgent[] _agents;
    public SydeLioAgent[] Agents
    {
        get
        {
            // The list is built on first access and cached in _agents for the life of this
            // instance; logins starting with deleted_ are left out.
            if (_agents == null)
            {
                SubsiteService service = new SubsiteService();

                string loginname = null;

                List<SydeLioAgent> list = new List<SydeLioAgent>();
                foreach (var agent in service.LoadAgents(loginname))
                {
                    if (agent.LoginName.StartsWith("deleted_"))
                        continue;

                    list.Add(agent);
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
            // Throws IndexOutOfRangeException when no agent remains after the deleted_ filter.
            return Agents[0];
        }
    }
}
