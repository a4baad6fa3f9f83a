/*
 * Calls the site's handlers directly over HTTP, with files or cookies set up first, and checks the
 * headers and text of their replies.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

/// <summary>
/// The handlers that work without the chat engine: a sent file downloaded and shown, a saved
/// transcript, the console's reverse DNS look-up, and the desktop client's sign-in of its browser.
/// </summary>
public class HandlersTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    public HandlersTests(InstalledSite site) { _site = site; }

    [Fact]
    public void ASentFileIsDownloadedAndShown()
    {
        string guid = Guid.NewGuid().ToString();
        Directory.CreateDirectory(Path.Combine(_site.SiteDir, "SydeLioSendFiles"));
        // The stored name is the date, a hyphen and the guid with a .licx extension; the query
        // carries the same date and guid, plus the name and MIME type to serve.
        File.WriteAllText(Path.Combine(_site.SiteDir, "SydeLioSendFiles", "2024-03-05-" + guid + ".licx"), "the file's text");
        string query = "?date=2024-03-05&guid=" + guid + "&filename=notes.txt&mime=text/plain";
        using (var download = _site.Get("/livechat2/DownloadFile.ashx/notes.txt" + query))
        {
            Assert.Equal("attachment;filename=notes.txt", download.Headers["Content-Disposition"]);
            Assert.StartsWith("text/plain", download.ContentType);
            Assert.Equal("the file's text", new StreamReader(download.GetResponseStream()).ReadToEnd());
        }
        // The console's avatar handler, given the same query, serves the same file's text.
        Assert.Equal("the file's text", SiteProcess.Text(_site.Get("/webconsole/DrawAvatar.ashx" + query)));
    }

    [Fact]
    public void ASavedTranscriptIsShownAsTextThenDownloaded()
    {
        string transcript = "<p>Vic: Is 1 < 2?</p>";
        string shown = _site.Post("/livechat2/SaveTemplate.aspx", "input1=" + Uri.EscapeDataString(transcript), null);
        // Without saveas the transcript is shown HTML-encoded; with saveas, next, it is placed raw
        // inside the message list div.
        Assert.Contains(WebUtility.HtmlEncode(transcript), shown);
        string saved = _site.Post("/livechat2/SaveTemplate.aspx", "saveas=yes&input1=" + Uri.EscapeDataString(transcript), null);
        Assert.Contains("<div id=\"chat_messagelist\" style=\"padding: 8px\">" + transcript + "</div>", saved);
    }

    [Fact]
    public void TheConsoleLooksUpAVisitorsHostName()
    {
        // The expected name comes from this machine's own reverse look-up of the loopback address.
        Assert.Equal(Dns.GetHostEntry(IPAddress.Loopback).HostName, SiteProcess.Text(_site.Get("/webconsole/QueryDns.ashx?ip=127.0.0.1")));
    }

    [Fact]
    public void WinloginSignsTheClientsBrowserInWithItsCookie()
    {
        var client = _site.SignIn("admin", "secret");
        // The ticket is the HCUSER cookie of a signed-in client, passed to winlogin as a query
        // value.
        string ticket = client.GetCookies(new Uri(_site.Url("/")))["HCUSER"].Value;
        var browser = new CookieContainer();
        // winlogin redirects to ReturnUrl and leaves its cookie in the new container, so the
        // dashboard then answers OK for it.
        using (var login = _site.Get("/webconsole/winlogin.aspx?HCCID=1&HCUSER=" + Uri.EscapeDataString(ticket) + "&ReturnUrl=%2fdashboard%2fHome.aspx", browser))
            Assert.Equal("/dashboard/Home.aspx", login.Headers["Location"]);
        using (var home = _site.Get("/dashboard/Home.aspx", browser))
            Assert.Equal(HttpStatusCode.OK, home.StatusCode);
        // Without a ticket, a ReturnUrl to another host redirects to "/".
        using (var outsider = _site.Get("/webconsole/winlogin.aspx?ReturnUrl=http%3a%2f%2fexample.com%2f", new CookieContainer()))
            Assert.Equal("/", outsider.Headers["Location"]);
    }
}
