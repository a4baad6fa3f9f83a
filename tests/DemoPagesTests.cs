/*
 * Checks that the dashboard pages offering chat code embed exactly the snippet EmbedCodeTests.Code
 * builds for a given query, all fetched with one admin session opened in the constructor.
 */
using System.Net;
using Xunit;

/// <summary>The embedded chat, test and chat API demo pages: each shows the code for this site (customer 1).</summary>
public class DemoPagesTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    readonly CookieContainer _admin;
    /// <summary>
    /// xUnit builds a new instance for every test, so each test signs in once here.
    /// </summary>
    public DemoPagesTests(InstalledSite site) { _site = site; _admin = site.SignIn("admin", "secret"); }

    /// <summary>
    /// Fetches a dashboard page as the admin and returns its text.
    /// </summary>
    string Page(string page) { return SiteProcess.Text(_site.Get("/dashboard/" + page, _admin)); }

    string Code(string query) { return EmbedCodeTests.Code(_site, query); }

    [Fact]
    public void EmbeddedChatAndTestPagesShowTheInlineChatCode()
    {
        Assert.Contains(Code("chatinline.aspx?hccid=1"), Page("config_inlinechat.ascx"));
        Assert.Contains(Code("chatinline.aspx?id=1?hccid=#HCCID#"), Page("testpage.ascx"));
        // The test page with the chatbox API mode in its query shows the chatbox snippet instead
        // of the inline one.
        Assert.Contains(Code("chatbox.aspx?id=1&apimode=chatbox&a=1?hccid=#HCCID#"), Page("testpage.ascx?apimode=chatbox&ps=a-1"));
    }

    [Fact]
    public void ChatApiDemosShowTheChatApiCode()
    {
        string code = Code("chatapi.aspx?hccid=1");
        Assert.Contains("chatapi_setinfor_demo.ascx", Page("config_integrationdemo.ascx"));
        // Each of the five chat API demo pages must contain the same chat API snippet.
        foreach (string demo in new[] { "agent", "department", "inline", "textlink", "setinfor" })
            Assert.Contains(code, Page("chatapi_" + demo + "_demo.ascx"));
    }
}
