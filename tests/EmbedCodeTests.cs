/*
 * Checks that the dashboard's configuration pages show, HTML-encoded, the script tag of a visitor
 * page of customer 1, and that their LoadConfig and SaveConfig calls keep the settings. Code
 * builds the expected tag, Page fetches a page's text as admin, and Call runs a page method
 * through ChatWindowTests.Call. The chat box test drives a Selenium browser instead, since its
 * code is read from a form field.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using Xunit;

/// <summary>The embed codes of the dashboard, each the site's template pointed at a visitor page, and their settings.</summary>
public class EmbedCodeTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    readonly CookieContainer _admin;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test signs admin in again.
    /// </summary>
    public EmbedCodeTests(InstalledSite site) { _site = site; _admin = site.SignIn("admin", "secret"); }

    /// <summary>The code for the visitor page, as the dashboard shows it (HTML-encoded) for this site (customer 1).</summary>
    string Code(string page, string attributes = "") { return Code(_site, page + "?hccid=1", attributes); }

    /// <summary>The script tag that loads the site's page of this path and query, HTML-encoded as the dashboard shows it.</summary>
    internal static string Code(SiteProcess site, string query, string attributes = "")
    {
        // The attributes go in just before src and must end with a space; Code(site,
        // "chatbutton.aspx?hccid=1") encodes the tag whose src is the site's URL plus
        // "/chatbutton.aspx?hccid=1".
        return WebUtility.HtmlEncode("<script type=\"text/javascript\" " + attributes + "src=\"" + site.Url("/" + query) + "\"></script>");
    }

    string Page(string page)
    {
        return SiteProcess.Text(_site.Get("/dashboard/" + page, _admin));
    }

    JToken Call(string page, string method, string args) { return ChatWindowTests.Call(_site, _admin, page, method, args); }

    [Fact]
    public void ChatButtonShowsItsCodeTakesAnImageAndSaves()
    {
        string page = Page("config_chatbutton.ascx");
        Assert.Contains(Code("chatbutton.aspx"), page);
        var image = new byte[] { (byte)'G', (byte)'I', (byte)'F', 1, 2, 3 };
        using (var client = new HttpClient(new HttpClientHandler { CookieContainer = _admin }))
        {
            // The upload is stored as pending: the online image reads "uploading" while the
            // offline image stays null.
            var reply = JObject.Parse(DashboardTests.Upload(client, _site.Url("/dashboard/config_chatbutton.ascx"), page, "upload_online", "UploadFile", "[]", image, "online.gif"));
            Assert.Equal("uploading", (string)reply["ReturnValue"]["ButtonOnlineImage"]);
            Assert.Equal(JTokenType.Null, reply["ReturnValue"]["ButtonOfflineImage"].Type);

            // Saving with "uploading" makes the upload the customer's ButtonOnlineImage.gif, whose
            // bytes the next line reads back unchanged.
            Call("config_chatbutton.ascx", "SaveConfig", "[{\"ButtonOnlineImage\":\"uploading\",\"ButtonOfflineImage\":\"1\",\"ButtonOnlineTooltip\":\" Talk to us \",\"ButtonVisible\":\"0\"}]");
            Assert.Equal(image, client.GetByteArrayAsync(_site.Url("/Customization/Customer/1/ButtonOnlineImage.gif")).Result);
        }
        var config = Call("config_chatbutton.ascx", "LoadConfig", "[]");
        // After the save the pending value reads back as "upload", the offline "1" as null and the
        // padded tooltip trimmed.
        Assert.Equal("upload", (string)config["ButtonOnlineImage"]);
        Assert.Equal(JTokenType.Null, config["ButtonOfflineImage"].Type);
        Assert.Equal("Talk to us", (string)config["ButtonOnlineTooltip"]);
        Assert.Equal("0", (string)config["ButtonVisible"]);
    }

    [Fact]
    public void ChatLinkMonitorCodeAndWidgetShowTheirCodes()
    {
        Assert.Contains(Code("chatlink.aspx"), Page("config_chatlink.ascx"));
        Call("config_chatlink.ascx", "SaveConfig", "[{\"LinkOnlineCode\":\"<b>Chat now</b>\",\"LinkVisible\":\"1\"}]");
        var config = Call("config_chatlink.ascx", "LoadConfig", "[]");
        Assert.Equal("<b>Chat now</b>", (string)config["LinkOnlineCode"]);
        // A LinkVisible of "1" reads back as null.
        Assert.Equal(JTokenType.Null, config["LinkVisible"].Type);

        // The monitor code's tag also carries the async, defer and data-cfasync attributes.
        Assert.Contains(Code("chatapi.aspx", "async=\"async\" defer=\"defer\" data-cfasync=\"false\" "), Page("config_monitorcode.ascx"));

        Assert.Contains(Code("chatwidget.aspx"), Page("config_chatwidget.ascx"));
        Call("config_chatwidget.ascx", "SaveConfig", "[{\"WidgetPosition\":\"right\",\"WidgetOffsetX\":\"0\"}]");
        Assert.Equal("right", (string)Call("config_chatwidget.ascx", "LoadConfig", "[]")["WidgetPosition"]);
    }

    [Fact]
    public void ChatBoxShowsItsCodeAndSaves()
    {
        using (var browser = SiteProcess.Browser())
        {
            var wait = TextsTests.SignedInAt(browser, _site, "/dashboard/config_chatbox.ascx", 30);
            wait.Until(b => b.FindElement(By.Id("code")).GetAttribute("value").Contains("chatbox.aspx"));
            // The tag stands, decoded, on the second line of the code field.
            Assert.Equal(WebUtility.HtmlDecode(Code("chatbox.aspx")), browser.FindElement(By.Id("code")).GetAttribute("value").Split('\n')[1]);
            browser.FindElement(By.Id("BoxMessage")).SendKeys("We are here to help");
            browser.FindElement(By.Id("config_submit")).Click();
            // The save is confirmed by a browser alert, which is accepted.
            wait.Until(b => b.SwitchTo().Alert()).Accept();

            browser.Navigate().GoToUrl(_site.Url("/dashboard/config_chatnoscriptlink.ascx"));
            wait.Until(b => b.FindElement(By.Id("code")).GetAttribute("value").Contains(_site.Url("/chatnoscript.aspx?hccid=1")));
        }
        Assert.Equal("We are here to help", (string)Call("config_chatbox.ascx", "LoadConfig", "[]")["BoxMessage"]);
    }

    [Fact]
    public void DeploymentShowsTheCodeAndChecksTheServer()
    {
        Assert.Contains(Code("chatbutton.aspx"), Page("deployment.ascx"));
        // CheckInstalled returns 1 for this site.
        Assert.Equal(1, (int)Call("deployment.ascx", "CheckInstalled", "[]"));
    }
}
