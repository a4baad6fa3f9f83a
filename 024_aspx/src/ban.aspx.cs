/*
 * Lets a support agent view and delete IP deny rules, and ban either the IP of the customer named
 * by the userid query string or an address typed into the text box. OnLoad sets up the portal, the
 * agent channel and the customer on every request, so the click handlers can use these fields.
 * Both ban buttons call DoBanIP. DoBanIP validates the address with IsIPOK, stores a Deny rule,
 * drops matching customers from the channel and rebinds the grid, with feedback shown through
 * errlabel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class webconsole_dialogs_aspx_ban : System.Web.UI.Page
{
    SydeLioPortal _portal;
    SydeLio.SupportAgentChannel sac;
    SydeLio.SupportCustomerItem cust;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // The permission check comes before any portal data is read.
        SubsiteUtility.DemandAgentPermission(this.Context);

        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        _portal = (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();
        sac = (SydeLio.SupportAgentChannel)_portal.GetPlace("SupportAgent");

        string userid = Request.QueryString["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            // cust stays unset when no userid is given, and btnbanip_Click reads it.
            cust = sac.FindCustomerItem(userid);
        }

        // The grid is bound only on the first load, and postbacks rebind it after changing rules.
        if (!IsPostBack)
        {
            BindGrid();
        }
    }

    private void BindGrid()
    {
        datagrid1.DataSource = _portal.DataManager.GetRules("IPRule");
        datagrid1.DataBind();
    }

    protected void datagrid1_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        if (e.CommandName == "DoDelete")
        {
            // The row's data key is read as the rule id.
            int ruleid = (int)datagrid1.DataKeys[e.Item.ItemIndex];
            // Every rule with a matching id is reported and deleted, and the grid is then rebound.
            foreach (SydeLio.IChatRule rule in _portal.DataManager.GetRules("IPRule"))
            {
                if (rule.RuleId == ruleid)
                {
                    this.ReportMessage("IP '" + rule.Expression + "' has been removed.");
                    _portal.DataManager.DeleteRule(rule);
                }
            }
            BindGrid();
        }

    }

    protected void btnbanip_Click(object sender, EventArgs e)
    {
        string ip = cust.IPAddress;
        this.DoBanIP(ip);
    }

    protected void btnbantb_Click(object sender, EventArgs e)
    {
        string ip = tbnewip.Text.Trim();
        this.DoBanIP(ip);
    }

    private void DoBanIP(string ipaddr)
    {
        if (!this.IsIPOK(ipaddr))
            return;

        // If a Deny rule with this exact expression already exists, the method returns without a
        // new rule or a message.
        foreach (SydeLio.IChatRule r in _portal.DataManager.GetRules("IPRule"))
        {
            if (r.Mode == "Deny")
            {
                if (r.Expression == ipaddr)
                {
                    return; 
                }
            }
        }


        SydeLio.IChatRule rule = _portal.DataManager.CreateRuleInstance();
        rule.Category = "IPRule";
        rule.Mode = "Deny";
        rule.Expression = ipaddr;
        _portal.DataManager.CreateRule(rule);

        // Customers already connected from the banned address are removed from the channel with
        // the reason "Ban".
        foreach (SydeLio.ChatPlaceItem item in sac.GetAllItems())
        {
            SydeLio.SupportCustomerItem cust = item as SydeLio.SupportCustomerItem;
            if (cust != null && cust.IPAddress == ipaddr)
            {
                sac.Manager.RemovePlaceItem(cust, "Ban");
            }
        }

        this.ReportMessage("This IP Address is blocked.");
        BindGrid();
    }

    private void ReportMessage(string errmsg)
    {
        // With view state turned off, the message shows for this response only and is not kept
        // across postbacks.
        errlabel.EnableViewState = false;
        errlabel.Text = "<div class='MessageContainer'>" + errmsg + "</div>";
    }

    private void ReportImportantIP()
    {
        this.ReportMessage("This IP is not able to be blocked.");
    }

    private bool IsIPOK(string ip)
    {
        if (string.IsNullOrEmpty(ip))
        {
            this.ReportMessage("Please Enter a valid IP address!");
            return false;
        }

        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"[1-2]?[0-9]{1,2}\.[1-2]?[0-9]{1,2}\.[1-2]?[0-9]{1,2}\.[1-2]?[0-9]{1,2}");
        if (!r.IsMatch(ip))
        {
            this.ReportMessage("Please Enter a valid IP address!");
            return false;
        }

        try
        {
            // Any exception from TestIPList counts as an invalid address.
            SydeLio.IPChecker.TestIPList(ip);
        }
        catch
        {
            this.ReportMessage("Please Enter a valid IP address!");
            return false;
        }

        if (ip == "127.0.0.1")
        {
            this.ReportImportantIP();
            return false;
        }

        // An address used by any current connection on the agent channel is refused, for example
        // an agent's own IP.
        foreach (SydeLio.ChatConnection c in sac.GetAllConnections())
        {
            if (c.Identity.IPAddress == ip)
            {
                this.ReportImportantIP();
                return false;
            }
        }

        // An existing IPRule with the same expression blocks the ban, whatever its mode.
        foreach (SydeLio.IChatRule r in _portal.DataManager.GetRules("IPRule"))
        {
            if (r.Expression == ip)
            {
                this.ReportMessage("IPRule Exists.");
                return false;
            }
        }



        return true;
    }
}
