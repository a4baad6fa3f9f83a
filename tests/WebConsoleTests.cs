/*
 * Exercises the operator web console in a browser and its ConsoleService endpoint over plain HTTP.
 * The constructor signs in as admin for each test instance. NewAgent creates non-admin agents
 * through the dashboard service with the password pw, which SignInToConsole then types on
 * Login.aspx. The other side of each chat is played by ChatVisitor or ChatProtocolClient, so every
 * console action is checked against what that side receives, and the reverse. The last test calls
 * ConsoleService directly to check its answers without a session, for an agent outside the chat,
 * and for the uploader.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>The operator web console and its ConsoleService, and where sign-in and sign-out land.</summary>
public class WebConsoleTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    readonly CookieContainer _admin;

    public WebConsoleTests(InstalledSite site)
    {
        _site = site;
        _admin = site.SignIn("admin", "secret");
    }

    /// <summary>A new agent who is not an administrator, made on the dashboard (password "pw"); its chat user id.</summary>
    string NewAgent(string login, string name)
    {
        // The JSON argument array is built by concatenation: login, password, display name, false,
        // and an empty string. The reply is checked to confirm that the agent is not an
        // administrator.
        var reply = JObject.Parse(_site.CustomerService(_admin, "CreateAgent", "[\"" + login + "\",\"pw\",\"" + name + "\",false,\"\"]"));
        Assert.False((bool)reply["ReturnValue"]["IsAdmin"]);
        // Returns the id as "User:<UserId>", the form compared against transfer targets and
        // customer fields in the transfer test.
        return "User:" + reply["ReturnValue"]["UserId"];
    }

    string Console(CookieContainer cookies, string method, string args)
    {
        // The arguments are URL-escaped because the JSON holds quotes and brackets. Passing null
        // cookies sends the call unauthenticated.
        return _site.Post("/webconsole/ConsoleService.ashx?var=ConsoleService", "method=" + method + "&args=" + Uri.EscapeDataString(args), cookies);
    }

    /// <summary>Signs the browser in on the sign-in page as the agent; it lands on the console, connected.</summary>
    static WebDriverWait SignInToConsole(IWebDriver browser, SiteProcess site, string login, string name)
    {
        var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(60));
        browser.Navigate().GoToUrl(site.Url("/Login.aspx"));
        browser.FindElement(By.Id("inp_loginname")).SendKeys(login);
        browser.FindElement(By.Id("inp_password")).SendKeys("pw");
        browser.FindElement(By.Id("btn_login")).Click();
        wait.Until(b => b.Url.EndsWith("/webconsole/default.aspx"));
        // The "me" element showing the agent's name is taken as the sign that the console has
        // connected.
        wait.Until(b => b.FindElement(By.Id("me")).Text == name);
        return wait;
    }

    [Fact]
    public void AgentWorksAChatFromSignInToSignOut()
    {
        NewAgent("wendy", "Wendy");
        // The canned message uses %%USER%% and %%OPERATOR%%. With visitor Vic and agent Wendy it
        // expands to "Hi Vic, Wendy here", as checked below.
        JObject.Parse(_site.CustomerService(_admin, "SaveCannedMsg", "[\"<cm><folder name='Hello'><msg name='Greet'>Hi %%USER%%, %%OPERATOR%% here</msg></folder></cm>\"]"));
        using (var sink = new SettingsTests.SmtpSink())
        using (var browser = SiteProcess.Browser())
        {
            // Points the site's SMTP settings at the local sink's port, so the transcript mail can
            // be captured and read.
            _site.Ajax("/dashboard/config_smtp.ascx", "*", "SaveConfig",
                "[{\"SS_SmtpServerName\":\"127.0.0.1\",\"SS_SmtpServerPort\":\"" + sink.Port + "\",\"SS_SmtpMailUsername\":\"u\",\"SS_SmtpMailPassword\":\"p\",\"SS_SmtpMailAddress\":\"owner@example.com\"}]", _admin);
            var wait = SignInToConsole(browser, _site, "wendy", "Wendy");
            Assert.Equal("ONLINE", browser.FindElement(By.Id("status")).GetAttribute("value"));

            // A visitor waits (an agent is online), and the agent accepts it.
            var visitor = new ChatVisitor(_site);
            string id = visitor.Wait("Vic", "Can you help?");
            wait.Until(b => b.FindElement(By.Id("waiting")).Text.Contains("Can you help?"));
            browser.FindElement(By.XPath("//table[@id='waiting']//button[text()='Accept']")).Click();
            // The first chat opened in the console uses the suffix 1, so its controls are
            // canned_1, text_1, send_1 and so on.
            wait.Until(b => b.FindElements(By.Id("chat_1")).Count == 1);
            // Once accepted, the visitor's WAIT request answers READY followed by the session's
            // place name.
            Assert.Equal("READY:SupportSession:" + id, visitor.Ask("WAIT"));
            var chat = new ChatProtocolClient(_site, "SupportSession:" + id, visitor.Cookies, "Vic");
            Assert.Equal("READY", chat.Connect());

            // The agent answers with a canned message saved on the dashboard.
            browser.FindElement(By.XPath("//select[@id='canned_1']/option[text()='Hello / Greet']")).Click();
            Assert.Equal("Hi Vic, Wendy here", browser.FindElement(By.Id("text_1")).GetAttribute("value"));
            browser.FindElement(By.Id("send_1")).Click();
            chat.WaitFor("MESSAGE", "NEW", m => m[7] == "Hi Vic, Wendy here");

            // The visitor types, then writes.
            chat.Sync(new[] { "TYPING", null, null });
            wait.Until(b => b.FindElement(By.Id("typing_1")).Text == "Vic is typing...");
            chat.Sync(new[] { "MESSAGE", null, null, "My order is late", null });
            wait.Until(b => b.FindElement(By.Id("messages_1")).Text.Contains("Vic: My order is late"));

            // The agent tags the chat and sends a file, which the visitor downloads.
            browser.FindElement(By.Id("tags_1")).SendKeys("late-order" + Keys.Tab);
            // The tag is saved when the field loses focus on Tab. The test polls LoadSessionInfo
            // as admin until the Tags value matches.
            wait.Until(b => (string)JObject.Parse(Console(_admin, "LoadSessionInfo", "[\"" + id + "\"]"))["ReturnValue"]["Tags"] == "late-order");
            // GetTempFileName creates an empty file. Appending .txt gives a separate path, which
            // is written here.
            string file = System.IO.Path.GetTempFileName() + ".txt";
            System.IO.File.WriteAllText(file, "order 42\n");
            browser.FindElement(By.Id("file_1")).Click();
            // The upload form lives in the upload_1 frame. The driver must switch back to the
            // default content afterwards, or later lookups would search inside the frame.
            browser.SwitchTo().Frame("upload_1");
            new WebDriverWait(browser, TimeSpan.FromSeconds(30)).Until(b => b.FindElements(By.Id("uploader1")).Count == 1);
            browser.FindElement(By.Id("uploader1")).SendKeys(file);
            browser.SwitchTo().DefaultContent();
            string html = chat.WaitFor("MESSAGE", "NEW", m => m[2] == "FILE")[8];
            string link = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(html, "href=\"([^\"]*)\"").Groups[1].Value);
            // The file link is fetched with the visitor's cookies.
            Assert.Equal("order 42\n", SiteProcess.Text(_site.Get(link, visitor.Cookies)));

            // The transcript by mail, then the end of the chat.
            browser.FindElement(By.Id("email_1")).SendKeys("vic@example.com");
            browser.FindElement(By.Id("mail_1")).Click();
            wait.Until(b => b.FindElement(By.Id("info")).Text == "The transcript is sent.");
            string mail;
            // Waits up to 10000 ms for the sink to receive a message.
            Assert.True(sink.Messages.TryTake(out mail, 10000));
            Assert.Contains("RCPT TO:<vic@example.com>", mail);
            // The body is decoded before the search, so the transcript line can be found in its
            // decoded text.
            Assert.Contains("Vic: My order is late", SettingsTests.Decoded(mail));
            browser.FindElement(By.Id("end_1")).Click();
            chat.WaitFor("RAWSTCMSG", "USER_BROADCAST", m => m[2] == "AGENTCLOSECHAT");
            wait.Until(b => b.FindElement(By.Id("messages_1")).Text.Contains("The chat has ended."));

            // Signing out goes to the site's home, and from there to the sign-in page.
            browser.FindElement(By.Id("signout")).Click();
            wait.Until(b => b.Url.Contains("/Login.aspx"));
            Assert.Equal(1, browser.FindElements(By.Id("inp_loginname")).Count);
        }
        // The redirects are checked by plain requests: logout goes to /default.aspx, and that in
        // turn goes to /dashboard/.
        using (var response = _site.Get("/logout.aspx"))
            Assert.Equal("/default.aspx", response.Headers["Location"]);
        using (var response = _site.Get("/default.aspx"))
            Assert.Equal("/dashboard/", response.Headers["Location"]);
    }

    [Fact]
    public void ChatIsTransferredToTheConsoleAndBack()
    {
        string tom = NewAgent("tom", "Tom"), ann = NewAgent("ann", "Ann");
        var agent = new ChatProtocolClient(_site, "SupportAgent", _site.SignIn("ann", "pw"));
        Assert.Equal("READY", agent.Connect());
        using (var browser = SiteProcess.Browser())
        {
            var wait = SignInToConsole(browser, _site, "tom", "Tom");
            string id = new ChatVisitor(_site).Wait("Val", "Transfer me");
            agent.WaitFor("CUSTOMER", "UPDATED", c => c[5] == id && c[11] == "WAIT");
            agent.Sync(new[] { "ACCEPTCUSTOMER", null, null, id });
            var chat = new ChatProtocolClient(_site, "SupportSession:" + id, _site.SignIn("ann", "pw"));
            Assert.Equal("READY", chat.Connect());
            chat.Sync(new[] { "MESSAGE", null, null, "Ann here", null });
            // Ann asks for a transfer of the session to Tom's user id over her agent connection.
            agent.Sync(new[] { "GOSESSION", null, null, id, tom, "TRANSFER" });

            // The console is asked, takes the chat over and sees what was said.
            wait.Until(b => b.FindElement(By.Id("requests")).Text.Contains("Ann transfers the chat with Val"));
            browser.FindElement(By.XPath("//div[@id='requests']//button[text()='Accept']")).Click();
            wait.Until(b => b.FindElements(By.Id("messages_1")).Count == 1 && b.FindElement(By.Id("messages_1")).Text.Contains("Ann: Ann here"));
            // Accepting the request clears it from the console's request list.
            Assert.Equal("", browser.FindElement(By.Id("requests")).Text);

            // And hands it back: the chat leaves the console once Ann accepts.
            browser.FindElement(By.XPath("//select[@id='agents_1']/option[text()='Ann']")).Click();
            browser.FindElement(By.Id("transfer_1")).Click();
            // The console's hand-back reaches Ann as an ITEM/ADDED GOSESSION item addressed to
            // her. Its field 4 is the id that she answers with "1".
            string guid = agent.WaitFor("ITEM", "ADDED", i => i[2] == "GOSESSION" && i[7] == ann)[4];
            agent.Sync(new[] { "ANSWERGOSESSION", null, null, guid, "1" });
            wait.Until(b => b.FindElement(By.Id("messages_1")).Text.Contains("The chat has ended."));
            // After the hand-back, field 9 of the customer entry holds Ann's user id.
            agent.WaitFor("CUSTOMER", "UPDATED", c => c[5] == id && c[9] == ann);
        }
    }

    [Fact]
    public void ConsoleServiceAndUploaderNeedAnAgentInTheChat()
    {
        // Without a session, InitTimeZone answers "Session Expired", while LoadTemplates returns a
        // null value with no error.
        Assert.Contains("\"Session Expired\"", Console(null, "InitTimeZone", "[\"-60\"]"));
        Assert.Equal("{\"ReturnValue\":null,\"Error\":null}", Console(null, "LoadTemplates", "[]"));
        NewAgent("sam", "Sam");
        var sam = _site.SignIn("sam", "pw");
        Assert.Contains("\"Exists\"", Console(sam, "InitTimeZone", "[\"-60\"]"));
        // An agent who is not in the named session gets "Session Expired" from SendMail.
        Assert.Contains("\"Session Expired\"", Console(sam, "SendMail", "[\"SupportSession:Guest:nobody\",\"x@example.com\"]"));
        Assert.Contains("no license is available", Console(sam, "GetLicenseInfo", "[]"));
        // Snippets never saved on the dashboard: the console's default file, empty.
        Assert.Equal("", (string)JObject.Parse(Console(sam, "LoadTemplates", "[]"))["ReturnValue"]["snippets"]["@"]);
        // The uploader redirects to the not-ready page for a session the agent is not in.
        using (var response = _site.Get("/webconsole/uploader.aspx?PlaceName=SupportSession:Guest:nobody&MyGuid=x", sam))
            Assert.Equal("/webconsole/uploadernotready.htm", response.Headers["Location"]);
    }
}
