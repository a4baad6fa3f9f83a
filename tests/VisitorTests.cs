using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>
/// Jobs 17-21, the visitor side: a plain page carrying the site's embed code shows the chat button; its
/// chat window chats with an agent (who speaks ChatAjax.ashx as the desktop client does), rates the chat,
/// leaves an offline message when no agent is online, and sends a file.
/// </summary>
public class VisitorTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    public VisitorTests(InstalledSite site) { _site = site; }

    /// <summary>A plain page of the site holding the embed code of this dashboard page (its textarea); gives its address.</summary>
    string VisitorPage(string codePage)
    {
        string page = SiteProcess.Text(_site.Get("/dashboard/" + codePage, _site.SignIn("admin", "secret")));
        string code = WebUtility.HtmlDecode(Regex.Match(page, "<textarea[^>]*>([^<]*)</textarea>").Groups[1].Value);
        File.WriteAllText(Path.Combine(_site.SiteDir, "shop.html"), "<!DOCTYPE html><html><head><title>Shop</title></head><body><h1>Shop</h1>" + code + "</body></html>");
        return _site.Url("/shop.html");
    }

    /// <summary>Opens the page, clicks its chat button (whose text it checks) and switches to the chat window, which shows the field of this id.</summary>
    static WebDriverWait OpenWindow(IWebDriver browser, string page, string buttonText, string field)
    {
        var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(30));
        browser.Navigate().GoToUrl(page);
        var button = wait.Until(b => b.FindElements(By.Id("SydeLioButton")).FirstOrDefault(e => e.Displayed && e.Text == buttonText));
        button.Click();
        wait.Until(b => b.WindowHandles.Count == 2);
        browser.SwitchTo().Window(browser.WindowHandles.Last());
        wait.Until(b => b.FindElements(By.Id(field)).Count == 1);
        return wait;
    }

    static void Type(IWebDriver browser, string id, string text)
    {
        browser.FindElement(By.Id(id)).SendKeys(text);
    }

    [Fact]
    public void VisitorOnAPlainPageChatsWithAnAgentAndRatesTheChat()
    {
        CookieContainer agentCookies = _site.SignIn("admin", "secret");
        var agent = new ChatProtocolClient(_site, "SupportAgent", agentCookies);
        Assert.Equal("READY", agent.Connect());
        string page = VisitorPage("config_monitorcode.ascx");
        using (var browser = SiteProcess.Browser())
        {
            try
            {
                var wait = OpenWindow(browser, page, "Live chat", "SydeLioName");
                browser.FindElement(By.Id("SydeLioStart")).Click();
                Assert.Equal("Please type your name.", browser.FindElement(By.Id("SydeLioStatus")).Text);
                Type(browser, "SydeLioName", "Vic");
                Type(browser, "SydeLioQuestion", "Where is my order?");
                browser.FindElement(By.Id("SydeLioStart")).Click();

                string[] waiting = agent.WaitFor("CUSTOMER", "UPDATED", c => c[11] == "WAIT" && c[8] == "Vic");
                Assert.Equal("Where is my order?", waiting[15]);
                agent.Sync(new[] { "ACCEPTCUSTOMER", null, null, waiting[5] });
                var chat = new ChatProtocolClient(_site, "SupportSession:" + waiting[5], agentCookies);
                Assert.Equal("READY", chat.Connect());

                wait.Until(b => b.FindElements(By.Id("SydeLioInput")).Count == 1);
                Type(browser, "SydeLioInput", "Hello agent");
                browser.FindElement(By.Id("SydeLioSend")).Click();
                chat.WaitFor("MESSAGE", "NEW", m => m[7] == "Hello agent" && m[4] == "Vic");
                chat.Sync(new[] { "MESSAGE", null, null, "Hello Vic", null });
                wait.Until(b => b.FindElement(By.Id("SydeLioMessages")).Text.Contains("Hello Vic"));
                Assert.Contains("Vic: Hello agent", browser.FindElement(By.Id("SydeLioMessages")).Text);

                string file = Path.Combine(_site.SiteDir, "notes.txt");
                byte[] bytes = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
                File.WriteAllBytes(file, bytes);
                browser.FindElement(By.Id("SydeLioSendFile")).Click();
                Type(browser, "SydeLioFile", file);
                string[] sent = chat.WaitFor("MESSAGE", "NEW", m => m[2] == "FILE" && m[7] == "notes.txt");
                string link = WebUtility.HtmlDecode(Regex.Match(sent[8], "href=\"([^\"]*)\"").Groups[1].Value);
                using (var client = new WebClient())
                    Assert.Equal(bytes, client.DownloadData(link));
                wait.Until(b => b.FindElements(By.LinkText("notes.txt")).Count == 1);

                browser.FindElement(By.Id("SydeLioEnd")).Click();
                browser.FindElement(By.XPath("//select[@id='SydeLioRating']/option[.='4']")).Click();
                Type(browser, "SydeLioComment", "Quick answer");
                browser.FindElement(By.Id("SydeLioSubmit")).Click();
                wait.Until(b => b.FindElement(By.Id("SydeLioStatus")).Text == "Thank you very much!");
                chat.WaitFor("USER", "REMOVED", u => u[2] == waiting[5]);

                browser.SwitchTo().Window(browser.WindowHandles.First());
                wait = TextsTests.SignedInAt(browser, _site, "/dashboard/chart_rates.ascx");
                wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
                browser.FindElement(By.CssSelector("button[onclick='LoadRates()']")).Click();
                wait.Until(b => b.FindElements(By.CssSelector("#rates_sessions tbody tr")).Any(r => r.Text.Contains("Vic") && r.Text.EndsWith("4 Quick answer")));
            }
            finally
            {
                agent.Disconnect();
            }
        }
    }

    [Fact]
    public void WithNoAgentOnlineTheWindowTakesAnOfflineMessage()
    {
        var agent = new ChatProtocolClient(_site, "SupportAgent", _site.SignIn("admin", "secret"));
        Assert.Equal("READY", agent.Connect("APPEAROFFLINE"));
        string page = VisitorPage("config_chatbutton.ascx");
        using (var browser = SiteProcess.Browser())
        {
            try
            {
                var wait = OpenWindow(browser, page, "Leave a message", "SydeLioMessage");
                Type(browser, "SydeLioEmail", "ann@example.com");
                Type(browser, "SydeLioMessage", "Please call me back.");
                browser.FindElement(By.Id("SydeLioSubmit")).Click();
                wait.Until(b => b.FindElement(By.Id("SydeLioStatus")).Text == "SS_MESSAGE_PLEASETYPENAME");

                Type(browser, "SydeLioName", "Ann");
                browser.FindElement(By.Id("SydeLioSubmit")).Click();
                wait.Until(b => b.FindElement(By.Id("SydeLioStatus")).Text == "Thank you. Your message is sent.");
                string[] pushed = agent.WaitFor("FEEDBACK", "NEW");
                Assert.Equal(new[] { "Ann", "ann@example.com", "Please call me back.", "Please call me back." }, pushed.Skip(5).Take(5).Where((x, i) => i != 1));

                agent.Sync(new[] { "LOADFEEDBACKHISTORY", null, null });
                string[] stored = agent.WaitFor("FEEDBACKHISTORY", "NEW");
                Assert.Equal(pushed.Skip(2), stored.Skip(2));
                Assert.Equal(page, stored[22]);
            }
            finally
            {
                agent.Disconnect();
            }
        }
    }

    [Fact]
    public void EmbedPagesLoadTheMonitorInTheirModeAndTheNoScriptLinkOpensTheChatPage()
    {
        foreach (string mode in new[] { "chatbutton", "chatapi", "chatbox", "chatinline", "chatwidget", "chatlink" })
            using (var response = _site.Get("/" + mode + ".aspx?hccid=1"))
                Assert.EndsWith("/livechat2/livechat2.aspx?apimode=" + mode + "&hccid=1", response.Headers["Location"]);
        using (var response = _site.Get("/chatnoscript.aspx?hccid=1"))
            Assert.EndsWith("/chat/?hccid=1", response.Headers["Location"]);
        Assert.Contains("SydeLioDialog", SiteProcess.Text(_site.Get("/chat/?hccid=1")));
    }
}
