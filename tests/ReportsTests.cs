/*
 * Tests the dashboard's four report charts and the missed chats page on an installed site, seeding
 * SupportSession and SupportMissChat rows directly with SQL. Chart data comes from each page's
 * ajax methods through Call, which first checks that the page renders the chart element. A browser
 * test then checks the row counts of the rendered tables. The class also hosts Sql and PostBack,
 * which HistoryTests reuses for its own seeding and form postbacks.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using Xunit;

/// <summary>Missed chats (search, export, delete) and the reports. Each test has days of its own.</summary>
public class ReportsTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    readonly CookieContainer _admin;
    /// <summary>
    /// The admin cookies are signed in once per test instance and used by every Call and PostBack
    /// here.
    /// </summary>
    public ReportsTests(InstalledSite site) { _site = site; _admin = site.SignIn("admin", "secret"); }

    /// <summary>Runs SQL with parameters @p0, @p1 ... on the database; gives the first column of its first row.</summary>
    internal static object Sql(string connectionString, string sql, params object[] args)
    {
        using (var connection = new SqlConnection(connectionString))
        {
            connection.Open();
            var command = new SqlCommand(sql, connection);
            // Parameters are named by position, so args[0] is @p0. AddWithValue takes each type
            // from the .NET value, such as DateTime for the begin times.
            for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i]);
            // Each call opens and closes its own connection; ExecuteScalar gives null when the
            // statement returns no rows.
            return command.ExecuteScalar();
        }
    }

    /// <summary>
    /// The defaults give an unassigned chat: an empty AgentUserId, rating 0 and no comment.
    /// </summary>
    void AddChat(DateTime begin, string agent = "", int rating = 0, string comment = "")
    {
        Sql(_site.ConnectionString, "INSERT INTO SupportSession (BeginTime, ActiveTime, AgentUserId, AgentRating, Comment, DisplayName) VALUES (@p0, @p0, @p1, @p2, @p3, 'Visitor')",
            begin, agent, rating, comment);
    }

    /// <summary>The page (which must show the element), then a SydeLioAjax call of its control's method.</summary>
    JToken Call(string page, string element, string method, string args)
    {
        // Loading the page first confirms that it renders the element the method fills.
        Assert.Contains("id=\"" + element + "\"", SiteProcess.Text(_site.Get("/dashboard/" + page, _admin)));
        var reply = JObject.Parse(_site.Ajax("/dashboard/" + page, "*", method, args, _admin));
        // A non-null Error fails the test, with the whole reply as the message.
        Assert.True(reply["Error"].Type == JTokenType.Null, reply.ToString());
        return reply["ReturnValue"];
    }

    [Fact]
    public void ChatsPerDay()
    {
        AddChat(new DateTime(2021, 3, 1, 9, 0, 0));
        AddChat(new DateTime(2021, 3, 1, 17, 0, 0));
        AddChat(new DateTime(2021, 3, 3, 12, 0, 0));
        // The 2nd has no chats but still appears with 0, so the range is filled day by day, in
        // "yyyy/MM/dd,count" form.
        Assert.Equal(new[] { "2021/03/01,2", "2021/03/02,0", "2021/03/03,1" },
            Call("chart_chats.ascx", "chart_chats", "LoadChartChats", "[\"2021/03/01\",\"2021/03/03\"]").ToObject<string[]>());
    }

    [Fact]
    public void ChatsPerHour()
    {
        AddChat(new DateTime(2021, 4, 1, 9, 10, 0));
        AddChat(new DateTime(2021, 4, 1, 9, 50, 0));
        AddChat(new DateTime(2021, 4, 1, 15, 0, 0));
        var hours = Call("chart_hours.ascx", "chart_hours", "LoadChartHoursChats", "[\"2021/04/01\"]").ToObject<string[]>();
        Assert.Equal(24, hours.Length);
        // 9:10 and 9:50 both fall into hour 9, giving "9,2". Hours are written without a leading
        // zero, and the other 22 hours are zero.
        Assert.Equal(new[] { "9,2", "15,1" }, hours.Where(h => !h.EndsWith(",0")));
    }

    [Fact]
    public void ChatsPerAgent()
    {
        AddChat(new DateTime(2021, 5, 1, 9, 0, 0), "User:1");
        AddChat(new DateTime(2021, 5, 2, 9, 0, 0), "user:1");
        AddChat(new DateTime(2021, 5, 2, 10, 0, 0), "User:99");
        AddChat(new DateTime(2021, 5, 2, 11, 0, 0));
        // "User:1" and "user:1" both count for admin, so the agent id matches regardless of case
        // and is shown as the login name. User:99 has no user and keeps its id, and the chat with
        // no agent is left out.
        Assert.Equal(new[] { "admin,2", "User:99,1" },
            Call("chart_agent.ascx", "chart_agent", "LoadChartAgentsChats", "[\"2021/05/01\",\"2021/05/02\"]").ToObject<string[]>());
    }

    [Fact]
    public void RatesAndRatedChats()
    {
        AddChat(new DateTime(2021, 6, 1, 9, 0, 0), "User:1", 5, "<b>good</b>");
        AddChat(new DateTime(2021, 6, 1, 10, 0, 0), "User:1", 5);
        AddChat(new DateTime(2021, 6, 1, 11, 0, 0), "User:99", 3);
        AddChat(new DateTime(2021, 6, 1, 12, 0, 0));
        // There is one entry for each rating from 1 to 5; the unrated chat, with rating 0, counts
        // in none of them.
        Assert.Equal(new[] { "1,0", "2,0", "3,1", "4,0", "5,2" },
            Call("chart_rates.ascx", "chart_rates", "LoadChartRates", "[\"2021/06/01\",\"2021/06/01\"]").ToObject<string[]>());

        // The method returns a JSON string, which is parsed again here; it lists the two 5-rated
        // chats of User:1.
        var chats = JObject.Parse((string)Call("chart_rates.ascx", "rates_sessions", "LoadSupportsSession", "[\"2021/06/01\",\"2021/06/01\",\"1\",\"\",10,0]"));
        Assert.Equal(2, (int)chats["TotalCount"]);
        Assert.Equal(new[] { "admin", "admin" }, chats["List"].Select(c => (string)c["AgentUserId"]));
        // The second entry is the 9:00 chat, so the later chat comes first; its comment is
        // HTML-encoded.
        Assert.Equal("&lt;b&gt;good&lt;/b&gt;", (string)chats["List"][1]["Comment"]);
    }

    [Fact]
    public void BrowserShowsTheReports()
    {
        // Dated now so that the pages, opened with no dates chosen, include this chat.
        AddChat(DateTime.Now, "User:1", 4);
        using (var browser = SiteProcess.Browser())
        {
            var wait = TextsTests.SignedInAt(browser, _site, "/dashboard/chart_chats.ascx", 30);
            // Each entry pairs a chart page with the number of table body rows it must show: 7
            // days, 24 hours, one agent and 5 ratings.
            foreach (var chart in new[] { "chart_chats:7", "chart_hours:24", "chart_agent:1", "chart_rates:5" })
            {
                string[] page = chart.Split(':');
                browser.Navigate().GoToUrl(_site.Url("/dashboard/" + page[0] + ".ascx"));
                // The row count is polled until it matches rather than read once.
                wait.Until(b => b.FindElements(By.CssSelector("#" + page[0] + " tbody tr")).Count == int.Parse(page[1]));
            }
            wait.Until(b => b.FindElement(By.Id("rates_sessions")).Text.Contains("admin"));
        }
    }

    [Fact]
    public void MissedChatsAreFoundExportedAndDeleted()
    {
        foreach (string name in new[] { "Missy One", "Missy Two" })
            Sql(_site.ConnectionString, "INSERT INTO SupportMissChat (BeginTime, CustomerId, DisplayName, Email) VALUES (@p0, 'Guest:1', @p1, 'missy@example.com')", new DateTime(2021, 7, 1, 10, 0, 0), name);
        string page = SiteProcess.Text(_site.Get("/dashboard/missed-chats.ascx", _admin));
        string[] day = { "TB_Start", "2021-07-01", "TB_End", "2021-07-01" };

        string found = SiteProcess.Text(PostBack(_site, _admin, "/dashboard/missed-chats.ascx", page, "ButtonSearch", day));
        Assert.Contains("Missy One", found);
        Assert.Contains("Missy Two", found);

        using (var export = PostBack(_site, _admin, "/dashboard/missed-chats.ascx", page, "ButtonExport", day))
        {
            Assert.Contains("sessionlist.csv", export.Headers["Content-disposition"]);
            var csv = new StreamReader(export.GetResponseStream()).ReadToEnd();
            // The header is compared without trimming, so the file must start with it directly.
            Assert.StartsWith("ID,Agent,DeptID,Department,Customer,Email,", csv);
            Assert.Contains(",Missy Two,missy@example.com,", csv);
        }

        Assert.DoesNotContain("Missy", SiteProcess.Text(PostBack(_site, _admin, "/dashboard/missed-chats.ascx", found, "ButtonDelete", day)));
        // This counts the whole table, so the delete must leave no missed chat at all in this
        // site's database.
        Assert.Equal(0L, Convert.ToInt64(Sql(_site.ConnectionString, "SELECT COUNT(*) FROM SupportMissChat")));
    }

    /// <summary>Posts a page's form back as a click of its button does, with the named fields' values.</summary>
    internal static HttpWebResponse PostBack(SiteProcess site, CookieContainer cookies, string path, string html, string button, params string[] fields)
    {
        var form = new List<string>();
        // The pattern matches hidden inputs whose attributes come in the order type, name, id,
        // value. The page renders values HTML-encoded, so they are decoded before being
        // URL-escaped.
        foreach (Match hidden in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form.Add(hidden.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(hidden.Groups[2].Value)));
        // Turns a control id into its full form name by finding a name attribute that ends in "$"
        // followed by the id; an id not found in the html gives an empty name.
        Func<string, string> name = id => Uri.EscapeDataString(Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value);
        // Posting the button's name with any value tells ASP.NET which button was clicked.
        form.Add(name(button) + "=x");
        // fields holds name and value pairs; an odd count makes fields[i + 1] run past the end of
        // the array and throw.
        for (int i = 0; i < fields.Length; i += 2)
            form.Add(name(fields[i]) + "=" + Uri.EscapeDataString(fields[i + 1]));

        var request = (HttpWebRequest)WebRequest.Create(site.Url(path));
        request.Method = "POST";
        request.CookieContainer = cookies;
        request.ContentType = "application/x-www-form-urlencoded";
        using (var writer = new StreamWriter(request.GetRequestStream()))
            writer.Write(string.Join("&", form));
        return (HttpWebResponse)request.GetResponse();
    }
}
