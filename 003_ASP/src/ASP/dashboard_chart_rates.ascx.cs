/*
 * Serves the rates dashboard control: it builds an agent drop-down and a customer text box, and
 * exposes AJAX methods for chart rates and paged rated sessions. FrameworkInitialize creates the
 * controls before OnInit runs, so OnInit can fill the agent list. OnInit also sets the default
 * seven-day window and builds the preset date-range options from it. Each AJAX method parses its
 * date strings and queries SubsiteService, and LoadSupportsSession hand-builds a JSON page of
 * rows.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using SydeLioSubsite;
using System.Collections.Generic;
using SydeLio;
using ChatUtility = SydeLio.ChatWebUtility;
using System.Web.SessionState;

namespace ASP
{
public class dashboard_chart_rates_ascx : SydeLioController
{
    protected DropDownList DDL_Agent;
    protected TextBox TB_Customer;

    private SubsiteService service = new SubsiteService();

    string authinfo;
    /// <summary>
    /// Both are yyyy/MM/dd strings, and they are the bounds reused by the first preset in
    /// BuildRange.
    /// </summary>
    string date1,date2; // for the graph

    /// <summary>
    /// Holds the option markup produced by BuildRange, with each value written as "start,end".
    /// </summary>
    private string range = "";

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // Runs before OnInit, so DDL_Agent exists when OnInit adds items to it.
        BuildControls();
    }

    private void BuildControls()
    {
        DDL_Agent = new DropDownList();
        DDL_Agent.ApplyStyleSheetSkin(Page);
        DDL_Agent.ID = "DDL_Agent";
        DDL_Agent.Width = Unit.Pixel(165);
        DDL_Agent.CssClass = "form-control";
        DDL_Agent.Attributes["Style"] = "display: inline-block; margin-right:20px;";
        Controls.Add(DDL_Agent);

        TB_Customer = new TextBox();
        TB_Customer.ApplyStyleSheetSkin(Page);
        TB_Customer.ID = "TB_Customer";
        TB_Customer.Width = Unit.Pixel(160);
        TB_Customer.CssClass = "form-control";
        TB_Customer.Attributes["Style"] = "display: inline-block;";
        Controls.Add(TB_Customer);
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        Title = "Rates";
        // Today minus six days through today gives seven days inclusive; these must be set before
        // BuildRange reads them.
        date1 = DateTime.Now.AddDays(-6).ToString("yyyy/MM/dd");
        date2 = DateTime.Now.ToString("yyyy/MM/dd");
        BuildRange();

        var acc = SiteUtility.GetCurrentAccount(true);
        SydeLioAjax.Register(this); // register AJAX

        // The blank first item lets the user pick no agent, which reaches LoadSupportsSession as
        // an empty qagent and applies no agent filter.
        this.DDL_Agent.Items.Add("");
        foreach (var d in service.LoadAgents(authinfo))
        {
            this.DDL_Agent.Items.Add(new ListItem(d.DisplayName, d.UserId.ToString()));
        }
    }

    [SydeLio.SydeLioAjaxMethod]
    public string[] LoadChartRates(string dtstartstring, string dtendstring)
    {
        var dtstart = Convert.ToDateTime(dtstartstring);
        var dtend = Convert.ToDateTime(dtendstring);
        return service.LoadChartRates(authinfo, dtstart, dtend);
    }

    [SydeLio.SydeLioAjaxMethod]
    public string LoadSupportsSession(string dtstartstring, string dtendstring, string qagent, string qcust, int pagesize, int pageindex)
    {
        // Maps "user:" plus each agent's UserId to its login name, which is the form of
        // AgentUserId in the session rows.
        var displaynameMap = new Dictionary<string, string>();
        var agents = service.LoadAgents(authinfo);
        foreach (var agent in agents)
        {
            displaynameMap["user:" + agent.UserId] = agent.LoginName;
        }

        // Applies the same "user:" prefix to a selected agent id so it matches the stored
        // AgentUserId; an empty value stays empty.
        if (!String.IsNullOrEmpty(qagent)) qagent = "user:" + qagent;
        var dtstart = Convert.ToDateTime(dtstartstring);
        // Appending 23:59:59 makes the end day inclusive, so "yyyy/MM/dd" for today covers the
        // whole day.
        var dtend = Convert.ToDateTime(dtendstring + " 23:59:59") ;
        int totalcount = 0;
        // totalcount is filled by ref with the full match count, so the client can page while only
        // pagesize rows come back.
        var dt = service.LoadSessionsDt(authinfo, dtstart, dtend, qagent, "", qcust, "", null, null, pagesize, pageindex, ref totalcount);

        var json = new StringBuilder();
        json.Append("{\"TotalCount\":" + totalcount + ",\"List\":[");
        for (int i = 0; i < dt.Rows.Count; ++i)
        {
            if (i > 0) json.Append(",");
            json.Append("{");
            var userid = dt.Rows[i]["AgentUserId"].ToString().ToLower();
            var displayname = "";
            // An agent not in the map gets an empty name instead of its raw id.
            if (!displaynameMap.TryGetValue(userid, out displayname)) displayname = "";
            // The AgentUserId field carries the login name from the map, not the id.
            json.Append("\"AgentUserId\":\"" + ChatUtility.EncodeJScript(displayname) + "\"");
            json.Append(",\"DisplayName\":\"" + ChatUtility.EncodeJScript(dt.Rows[i]["DisplayName"].ToString()) + "\"");
            json.Append(",\"ActiveTime\":\"" + ChatUtility.EncodeJScript(Convert.ToDateTime(dt.Rows[i]["ActiveTime"]).ToString("yyyy-MM-dd HH:mm:ss")) + "\"");
            json.Append(",\"IPAddress\":\"" + ChatUtility.EncodeJScript(dt.Rows[i]["IPAddress"].ToString()) + "\"");
            json.Append(",\"Email\":\"" + ChatUtility.EncodeJScript(dt.Rows[i]["Email"].ToString()) + "\"");
            // AgentRating and SessionId are written unquoted, as raw numbers.
            json.Append(",\"AgentRating\":" + Convert.ToString(dt.Rows[i]["AgentRating"]) + "");
            json.Append(",\"SessionId\":" + Convert.ToString(dt.Rows[i]["SessionId"]) + "");
            // Angle brackets are turned into entities before JS encoding, so the feedback text
            // shows as text when placed in HTML.
            json.Append(",\"Comment\":\"" + ChatUtility.EncodeJScript(dt.Rows[i]["FeedbackMessage"].ToString().Replace("<", "&lt;").Replace(">", "&gt;")) + "\"");
            json.Append("}");
        }
        json.Append("]}");

        return json.ToString();
    }

    private void BuildRange()
    {
        // Day offset with Sunday as 0. For a Wednesday, dayinweek is 3: Sun–Today starts at
        // today-3, Mon–Today at today-2, last Sun–Sat runs from today-10 to today-4, and last
        // Mon–Fri from today-9 to today-5.
        int dayinweek = DayInWeek(DateTime.Now.DayOfWeek);
        var today = DateTime.Now.Day;
        var daysnow = DateTime.Now;
        // Rebuilding the date from year and month with "/01" gives the first of this month; one
        // day earlier is the last day of last month.
        var firstday = Convert.ToDateTime(daysnow.ToString("yyyy/MM") + "/01");
        var lastmonth = firstday.AddDays(-1);
        var lastmonthfirst = Convert.ToDateTime(lastmonth.ToString("yyyy/MM") + "/01");

        var builder = new StringBuilder();
        builder.AppendLine("<option value='" + date1 + "," + date2 + "'>Last 7 days</option>");
        builder.AppendLine("<option value='" + daysnow.AddDays(-dayinweek).ToString("yyyy/MM/dd") + "," + date2 + "'>This week(Sun - Today)</option>");
        // On a Sunday the Monday start would be tomorrow (1 - 0 = +1), so that option is left out.
        if (dayinweek != 0) builder.AppendLine("<option value='" + daysnow.AddDays(1 - dayinweek).ToString("yyyy/MM/dd") + "," + date2 + "'>This week(Mon - Today)</option>");
        builder.AppendLine("<option value='" + daysnow.AddDays(-7 - dayinweek).ToString("yyyy/MM/dd") + "," + daysnow.AddDays(-1 - dayinweek).ToString("yyyy/MM/dd") + "'>Last week(Sun - Sat)</option>");
        builder.AppendLine("<option value='" + daysnow.AddDays(-6 - dayinweek).ToString("yyyy/MM/dd") + "," + daysnow.AddDays(-dayinweek).ToString("yyyy/MM/dd") + "'>Last week(Mon - Sun)</option>");
        builder.AppendLine("<option value='" + daysnow.AddDays(-6 - dayinweek).ToString("yyyy/MM/dd") + "," + daysnow.AddDays(-2 - dayinweek).ToString("yyyy/MM/dd") + "'>Last business week(Mon - Fri)</option>");
        builder.AppendLine("<option value='" + daysnow.AddDays(-13).ToString("yyyy/MM/dd") + "," + date2 + "'>Last 14 days</option>");
        builder.AppendLine("<option value='" + firstday.ToString("yyyy/MM/dd") + "," + date2 + "'>This month</option>");
        builder.AppendLine("<option value='" + daysnow.AddDays(-29).ToString("yyyy/MM/dd") + "," + date2 + "'>Last 30 days</option>");
        builder.AppendLine("<option value='" + lastmonthfirst.ToString("yyyy/MM/dd") + "," + firstday.AddDays(-1).ToString("yyyy/MM/dd") + "'>Last month</option>");
        range = builder.ToString();
    }

    /// <summary>
    /// Returns 0 for Sunday through 6 for Saturday, and 0 for any value outside the seven cases.
    /// </summary>
    private int DayInWeek(DayOfWeek dow)
    {
        int day = 0;

        switch (dow)
        {
            case DayOfWeek.Sunday:
                day = 0;
                break;
            case DayOfWeek.Monday:
                day = 1;
                break;
            case DayOfWeek.Tuesday:
                day = 2;
                break;
            case DayOfWeek.Wednesday:
                day = 3;
                break;
            case DayOfWeek.Thursday:
                day = 4;
                break;
            case DayOfWeek.Friday:
                day = 5;
                break;
            case DayOfWeek.Saturday:
                day = 6;
                break;
        }
        return day;
    }

}
}
