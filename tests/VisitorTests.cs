/*
 * Drives the visitor side of the chat from end to end. A browser loads a generated page that holds
 * embed code read from a dashboard page, while ChatProtocolClient instances signed in as admin
 * play the agent over the chat protocol. VisitorPage and OpenWindow do the shared browser setup.
 * Most tests connect an agent client before the visitor acts and disconnect it in a finally block,
 * so the agent's state (online or appearing offline) is set before the page loads. PostFile sends
 * raw multipart bodies, so the upload endpoints can be checked for status codes without a browser.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>
/// The visitor side: a plain page carrying the site's embed code shows the chat button; its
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
        // Signs in as admin and fetches the dashboard page. The first textarea's content is taken
        // as the embed code, and it is HTML-decoded because it is stored encoded inside the
        // textarea.
        string page = SiteProcess.Text(_site.Get("/dashboard/" + codePage, _site.SignIn("admin", "secret")));
        string code = WebUtility.HtmlDecode(Regex.Match(page, "<textarea[^>]*>([^<]*)</textarea>").Groups[1].Value);
        // The page is written into the site's own directory so that it is served by the site under
        // test. Each call overwrites shop.html, so the embed code comes from whichever dashboard
        // page was passed last.
        File.WriteAllText(Path.Combine(_site.SiteDir, "shop.html"), "<!DOCTYPE html><html><head><title>Shop</title></head><body><h1>Shop</h1>" + code + "</body></html>");
        return _site.Url("/shop.html");
    }

    /// <summary>Opens the page, clicks its chat button (whose text it checks) and switches to the chat window, which shows the field of this id.</summary>
    static WebDriverWait OpenWindow(IWebDriver browser, string page, string buttonText, string field)
    {
        var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(30));
        browser.Navigate().GoToUrl(page);
        // FirstOrDefault yields null until a visible button with the exact text exists, which
        // keeps Until polling. The text check therefore also confirms which mode the button is in,
        // such as "Live chat" or "Leave a message".
        var button = wait.Until(b => b.FindElements(By.Id("SydeLioButton")).FirstOrDefault(e => e.Displayed && e.Text == buttonText));
        button.Click();
        // The click opens a popup. Waiting for two handles assumes the browser began with a single
        // window, and Last is taken to be the new one.
        wait.Until(b => b.WindowHandles.Count == 2);
        browser.SwitchTo().Window(browser.WindowHandles.Last());
        // The named field only exists once the chat window's form has loaded, so later FindElement
        // calls can run without waiting.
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
        // The same admin cookies are used for the agent connection and for the per-session client
        // below, so both act as one signed-in agent.
        CookieContainer agentCookies = _site.SignIn("admin", "secret");
        var agent = new ChatProtocolClient(_site, "SupportAgent", agentCookies);
        Assert.Equal("READY", agent.Connect());
        string page = VisitorPage("config_monitorcode.ascx");
        using (var browser = SiteProcess.Browser())
        {
            try
            {
                var wait = OpenWindow(browser, page, "Live chat", "SydeLioName");
                // Starting with an empty name checks the window's own validation message before
                // the form is filled in.
                browser.FindElement(By.Id("SydeLioStart")).Click();
                Assert.Equal("Please type your name.", browser.FindElement(By.Id("SydeLioStatus")).Text);
                Type(browser, "SydeLioName", "Vic");
                Type(browser, "SydeLioQuestion", "Where is my order?");
                browser.FindElement(By.Id("SydeLioStart")).Click();

                // Waits for the customer entry whose field 11 is WAIT and field 8 is the typed
                // name. Its field 5 is then used as the session id, both in ACCEPTCUSTOMER and in
                // the place name SupportSession:<id>.
                string[] waiting = agent.WaitFor("CUSTOMER", "UPDATED", c => c[11] == "WAIT" && c[8] == "Vic");
                Assert.Equal("Where is my order?", waiting[15]);
                agent.Sync(new[] { "ACCEPTCUSTOMER", null, null, waiting[5] });
                // A second client joins the session place itself, so the test can see and send the
                // chat's messages as the agent.
                var chat = new ChatProtocolClient(_site, "SupportSession:" + waiting[5], agentCookies);
                Assert.Equal("READY", chat.Connect());

                // The input box appears only after the acceptance reaches the window, so this step
                // waits for it before typing.
                wait.Until(b => b.FindElements(By.Id("SydeLioInput")).Count == 1);
                Type(browser, "SydeLioInput", "Hello agent");
                browser.FindElement(By.Id("SydeLioSend")).Click();
                chat.WaitFor("MESSAGE", "NEW", m => m[7] == "Hello agent" && m[4] == "Vic");
                chat.Sync(new[] { "MESSAGE", null, null, "Hello Vic", null });
                wait.Until(b => b.FindElement(By.Id("SydeLioMessages")).Text.Contains("Hello Vic"));
                // The visitor's own line is shown prefixed with the name, as "Vic: Hello agent".
                Assert.Contains("Vic: Hello agent", browser.FindElement(By.Id("SydeLioMessages")).Text);

                string file = Path.Combine(_site.SiteDir, "notes.txt");
                // Taking each byte as i*7 truncated to a byte gives a non-text pattern: 0, 7, ...,
                // 252, then 259 wraps to 3. Any download that altered or re-encoded bytes would
                // then fail the equality check.
                byte[] bytes = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
                File.WriteAllBytes(file, bytes);
                browser.FindElement(By.Id("SydeLioSendFile")).Click();
                // Sending a path to the file input selects the file. No click follows, so the test
                // expects the upload to start from the selection alone.
                Type(browser, "SydeLioFile", file);
                string[] sent = chat.WaitFor("MESSAGE", "NEW", m => m[2] == "FILE" && m[7] == "notes.txt");
                // Field 8 of the FILE message holds HTML with a link. The href is HTML-decoded,
                // which turns an encoded & back into a real one, and it is then fetched without
                // any cookies.
                string link = WebUtility.HtmlDecode(Regex.Match(sent[8], "href=\"([^\"]*)\"").Groups[1].Value);
                using (var client = new WebClient())
                    Assert.Equal(bytes, client.DownloadData(link));
                wait.Until(b => b.FindElements(By.LinkText("notes.txt")).Count == 1);

                browser.FindElement(By.Id("SydeLioEnd")).Click();
                // Selects the rating option whose text is 4 through XPath, because the select is
                // addressed by the visible option text.
                browser.FindElement(By.XPath("//select[@id='SydeLioRating']/option[.='4']")).Click();
                Type(browser, "SydeLioComment", "Quick answer");
                browser.FindElement(By.Id("SydeLioSubmit")).Click();
                wait.Until(b => b.FindElement(By.Id("SydeLioStatus")).Text == "Thank you very much!");
                // Ending the chat removes the visitor from the session. Field 2 of the
                // USER/REMOVED item is matched against the session id.
                chat.WaitFor("USER", "REMOVED", u => u[2] == waiting[5]);

                // Returns to the first window, the shop page, and signs the browser in there to
                // view the rates chart.
                browser.SwitchTo().Window(browser.WindowHandles.First());
                wait = TextsTests.SignedInAt(browser, _site, "/dashboard/chart_rates.ascx");
                // The rates table is redrawn while Until polls, so stale element references are
                // ignored instead of failing the wait.
                wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
                browser.FindElement(By.CssSelector("button[onclick='LoadRates()']")).Click();
                // A row matches when it holds the visitor's name and ends with the rating and the
                // comment entered above.
                wait.Until(b => b.FindElements(By.CssSelector("#rates_sessions tbody tr")).Any(r => r.Text.Contains("Vic") && r.Text.EndsWith("4 Quick answer")));
            }
            finally
            {
                // Disconnecting in finally means a failed assertion does not leave the agent
                // connected for the next test in this class.
                agent.Disconnect();
            }
        }
    }

    [Fact]
    public void WithNoAgentOnlineTheWindowTakesAnOfflineMessage()
    {
        var agent = new ChatProtocolClient(_site, "SupportAgent", _site.SignIn("admin", "secret"));
        // The agent is connected but appears offline, which is what makes the button offer "Leave
        // a message" instead of a live chat.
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
                // Submitting without a name only shows the name prompt. The same form is then
                // completed and submitted again.
                wait.Until(b => b.FindElement(By.Id("SydeLioStatus")).Text == "Please type your name.");

                Type(browser, "SydeLioName", "Ann");
                browser.FindElement(By.Id("SydeLioSubmit")).Click();
                wait.Until(b => b.FindElement(By.Id("SydeLioStatus")).Text == "Thank you. Your message is sent.");
                // The offline message is pushed to the connected agent live as a FEEDBACK/NEW
                // item.
                string[] pushed = agent.WaitFor("FEEDBACK", "NEW");
                // Skip(5).Take(5) gives fields 5 to 9, and the Where drops the second of these,
                // field 6. That leaves the name, the e-mail address, and the message twice, at
                // fields 8 and 9.
                Assert.Equal(new[] { "Ann", "ann@example.com", "Please call me back.", "Please call me back." }, pushed.Skip(5).Take(5).Where((x, i) => i != 1));

                agent.Sync(new[] { "LOADFEEDBACKHISTORY", null, null });
                string[] stored = agent.WaitFor("FEEDBACKHISTORY", "NEW");
                // The stored history entry must equal the pushed one from field 2 onward. Field 22
                // holds the page address the message was left from.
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
        // Each mode page redirects to livechat2.aspx with apimode set to that mode's name and with
        // hccid carried over.
        foreach (string mode in new[] { "chatbutton", "chatapi", "chatbox", "chatinline", "chatwidget", "chatlink" })
            using (var response = _site.Get("/" + mode + ".aspx?hccid=1"))
                Assert.EndsWith("/livechat2/livechat2.aspx?apimode=" + mode + "&hccid=1", response.Headers["Location"]);
        using (var response = _site.Get("/chatnoscript.aspx?hccid=1"))
            Assert.EndsWith("/chat/?hccid=1", response.Headers["Location"]);
        // The chat page at /chat/ is served directly and contains the SydeLioDialog markup.
        Assert.Contains("SydeLioDialog", SiteProcess.Text(_site.Get("/chat/?hccid=1")));
    }
    [Fact]
    public void AnAgentInvitesABrowsingVisitorWhoTakesTheInvitationIntoAChat()
    {
        CookieContainer agentCookies = _site.SignIn("admin", "secret");
        var agent = new ChatProtocolClient(_site, "SupportAgent", agentCookies);
        Assert.Equal("READY", agent.Connect());
        // Records the customer ids that are already listed, so the wait below cannot match an
        // entry left over from an earlier test.
        var earlier = agent.Items.Where(c => c[0] == "CUSTOMER").Select(c => c[5]).ToList();
        string page = VisitorPage("config_monitorcode.ascx");
        using (var browser = SiteProcess.Browser())
        {
            try
            {
                var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(30));
                browser.Navigate().GoToUrl(page);
                // A visitor who is only browsing shows up as VISIT, with field 3 holding the
                // address of the page being viewed.
                string[] visiting = agent.WaitFor("CUSTOMER", "UPDATED", c => c[11] == "VISIT" && c[3] == page && !earlier.Contains(c[5]));
                agent.Sync(new[] { "INVITECUSTOMER", null, null, visiting[5], "Can I help you?" });
                // The server reports the invite command back to the agent as a RAWSTCMSG item,
                // which confirms it was handled before the browser is checked.
                agent.WaitFor("RAWSTCMSG", "LSAGENT_COMMAND", r => r[2] == "INVITECUSTOMER" && r[4] == "INVITE");

                // The invitation is shown inside the shop page itself, not in a popup. Accepting
                // it is what opens the second window.
                wait.Until(b => b.FindElements(By.Id("SydeLioInviteText")).Any(e => e.Displayed && e.Text == "Can I help you?"));
                browser.FindElement(By.Id("SydeLioInviteAccept")).Click();
                wait.Until(b => b.WindowHandles.Count == 2);
                browser.SwitchTo().Window(browser.WindowHandles.Last());
                wait.Until(b => b.FindElements(By.Id("SydeLioInput")).Count == 1);

                // Taking the invitation moves the customer straight to SERVICE. No ACCEPTCUSTOMER
                // is sent in this test.
                agent.WaitFor("CUSTOMER", "UPDATED", c => c[5] == visiting[5] && c[11] == "SERVICE");
                var chat = new ChatProtocolClient(_site, "SupportSession:" + visiting[5], agentCookies);
                Assert.Equal("READY", chat.Connect());
                chat.Sync(new[] { "MESSAGE", null, null, "Glad you came", null });
                wait.Until(b => b.FindElement(By.Id("SydeLioMessages")).Text.Contains("Glad you came"));
                // She typed no name: she chats under the name of her entry in the visitors' list.
                Type(browser, "SydeLioInput", "Thanks");
                browser.FindElement(By.Id("SydeLioSend")).Click();
                chat.WaitFor("MESSAGE", "NEW", m => m[7] == "Thanks" && m[4] == visiting[8]);
            }
            finally
            {
                agent.Disconnect();
            }
        }
    }

    /// <summary>Posts a file as multipart form data under this field; gives the status and the text of the answer.</summary>
    string PostFile(string url, string field, string name, byte[] bytes, CookieContainer cookies, out HttpStatusCode status)
    {
        // The GUID's N format has no hyphens, and a random boundary is unlikely to occur inside
        // the file's bytes.
        string boundary = Guid.NewGuid().ToString("N");
        // Absolute addresses, such as the one taken from the uploader script, are used as given.
        // Relative ones are resolved against the site.
        var request = (HttpWebRequest)WebRequest.Create(url.StartsWith("http") ? url : _site.Url(url));
        request.Method = "POST";
        // Redirects are not followed, so the caller sees a redirect status as it is.
        request.AllowAutoRedirect = false;
        request.CookieContainer = cookies;
        request.ContentType = "multipart/form-data; boundary=" + boundary;
        using (var body = request.GetRequestStream())
        {
            // The body is a single part: this header, then the raw bytes, then the closing
            // boundary with its trailing two hyphens.
            byte[] head = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + name
                + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] tail = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            body.Write(head, 0, head.Length);
            body.Write(bytes, 0, bytes.Length);
            body.Write(tail, 0, tail.Length);
        }
        HttpWebResponse response;
        // HttpWebRequest throws for error statuses. The response carried by the exception is used
        // so that callers can assert codes such as 400 or 403. Exceptions without a response, such
        // as connection failures, still propagate.
        try { response = (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
        status = response.StatusCode;
        return SiteProcess.Text(response);
    }

    [Fact]
    public void TheVisitorsSendFileDialogAndUploaderSendFilesIntoTheChatOnly()
    {
        CookieContainer agentCookies = _site.SignIn("admin", "secret");
        var agent = new ChatProtocolClient(_site, "SupportAgent", agentCookies);
        Assert.Equal("READY", agent.Connect());
        try
        {
            var visitor = new ChatVisitor(_site);
            string id = visitor.Wait("Fay", "Files");
            agent.WaitFor("CUSTOMER", "UPDATED", c => c[5] == id && c[11] == "WAIT");
            agent.Sync(new[] { "ACCEPTCUSTOMER", null, null, id });
            var chat = new ChatProtocolClient(_site, "SupportSession:" + id, agentCookies);
            Assert.Equal("READY", chat.Connect());
            // A third client joins the session with the visitor's cookies under the name Fay, in
            // order to read the visitor's own MYINFO.
            var mine = new ChatProtocolClient(_site, "SupportSession:" + id, visitor.Cookies, "Fay");
            Assert.Equal("READY", mine.Connect());
            // Field 5 of MYINFO is passed as MyGuid to the send-file dialog.
            string guid = mine.WaitFor("MYINFO", "")[5];
            HttpStatusCode status;

            // The dialog page: its uploader posts the page's own form.
            string dialog = "/livechat2/DialogSendFile.aspx?PlaceName=" + Uri.EscapeDataString("SupportSession:" + id) + "&MyGuid=" + guid;
            Assert.Contains("name=\"uploader1\"", SiteProcess.Text(_site.Get(dialog, visitor.Cookies)));
            byte[] report = Enumerable.Range(0, 5000).Select(i => (byte)(i * 3)).ToArray();
            Assert.Contains(">The file was sent.<", PostFile(dialog, "uploader1", "report.pdf", report, visitor.Cookies, out status));
            // An .exe with the same bytes gets no success text, and the FILE count at the end
            // checks that it produced no message.
            Assert.DoesNotContain(">The file was sent.<", PostFile(dialog, "uploader1", "tool.exe", report, visitor.Cookies, out status));
            string[] sent = chat.WaitFor("MESSAGE", "NEW", m => m[2] == "FILE" && m[7] == "report.pdf");
            using (var client = new WebClient())
                Assert.Equal(report, client.DownloadData(_site.Url(WebUtility.HtmlDecode(Regex.Match(sent[8], "href=\"([^\"]*)\"").Groups[1].Value))));

            // ChatAjax2's uploader posts to uploadurl.ashx, which finds the visitor's chat by the visitor's cookie.
            string uploader = JObject.Parse(_site.Ajax("/livechat2/ChatAjax2.aspx", "", "LoadUploader", "[]", visitor.Cookies))["ReturnValue"].ToString();
            // The uploader comes back as script text, and the upload address is read from its
            // open("POST", ...) call.
            string url = Regex.Match(WebUtility.HtmlDecode(uploader), "open\\(\"POST\", \"([^\"]*)\"").Groups[1].Value;
            Assert.EndsWith("/livechat2/uploadurl.ashx", url);
            byte[] photo = Enumerable.Range(0, 2000).Select(i => (byte)(i * 5)).ToArray();
            Assert.Equal("DONE", PostFile(url, "uploader", "photo.png", photo, visitor.Cookies, out status));
            sent = chat.WaitFor("MESSAGE", "NEW", m => m[2] == "FILE" && m[7] == "photo.png");
            using (var client = new WebClient())
                Assert.Equal(photo, client.DownloadData(WebUtility.HtmlDecode(Regex.Match(sent[8], "href=\"([^\"]*)\"").Groups[1].Value)));
            PostFile(url, "uploader", "tool.exe", photo, visitor.Cookies, out status);
            Assert.Equal(HttpStatusCode.BadRequest, status);
            // A new ChatVisitor's cookies belong to no chat, so the same valid file is refused
            // with 403.
            PostFile(url, "uploader", "photo.png", photo, new ChatVisitor(_site).Cookies, out status);
            Assert.Equal(HttpStatusCode.Forbidden, status);
            // A final Sync brings the client up to date. Exactly two FILE messages must then
            // exist, from the two accepted uploads.
            chat.Sync();
            Assert.Equal(2, chat.Items.Count(m => m[0] == "MESSAGE" && m[2] == "FILE"));
        }
        finally
        {
            agent.Disconnect();
        }
    }
}
