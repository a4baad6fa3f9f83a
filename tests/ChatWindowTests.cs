/*
 * Checks the dashboard's chat-window settings pages through the same ajax methods their script
 * calls. RoundTrip confirms that the page renders the field, calls SaveConfig with one JSON
 * object, requires Ready, then returns what LoadConfig reads back. The asserts record case by case
 * which values come back trimmed, verbatim or null. A refused save reports the failing field and a
 * message and stores none of the payload. Call and RoundTrip are internal static, so other test
 * classes can reuse them with their own site and cookies. The photo upload goes through a
 * multipart helper, and the layout page is also driven in a real browser.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using Xunit;

/// <summary>
/// The chat window's look and behaviour: window mode, mobile chat, embedded chat layout, CSS,
/// messages, texts, invitation, triggers, pre-chat form, post-chat survey and offline messages; each
/// through its page's own LoadConfig and SaveConfig.
/// </summary>
public class ChatWindowTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    readonly CookieContainer _admin;
    public ChatWindowTests(InstalledSite site) { _site = site; _admin = site.SignIn("admin", "secret"); }

    JToken Call(string page, string method, string args) { return Call(_site, _admin, page, method, args); }

    JToken RoundTrip(string page, string field, string param) { return RoundTrip(_site, _admin, page, field, param); }

    /// <summary>A SydeLioAjax call of the method of a dashboard page's control, which must not fail; gives what it returns.</summary>
    internal static JToken Call(SiteProcess site, CookieContainer cookies, string page, string method, string args)
    {
        // The reply carries Error and ReturnValue; Error must be JSON null, and the whole reply is
        // shown when it is not.
        var reply = JObject.Parse(site.Ajax("/dashboard/" + page, "*", method, args, cookies));
        Assert.True(reply["Error"].Type == JTokenType.Null, reply.ToString());
        return reply["ReturnValue"];
    }

    /// <summary>Shows the dashboard page (with the field of this id), saves through its SaveConfig and gives what its LoadConfig then loads.</summary>
    internal static JToken RoundTrip(SiteProcess site, CookieContainer cookies, string page, string field, string param)
    {
        // Checking for the field's id makes a page that renders without that field fail before
        // anything is saved.
        Assert.Contains("id=\"" + field + "\"", SiteProcess.Text(site.Get("/dashboard/" + page, cookies)));
        // The argument list is a JSON array whose only element is the settings object.
        var saved = Call(site, cookies, page, "SaveConfig", "[" + param + "]");
        Assert.True((bool)saved["Ready"], saved.ToString());
        return Call(site, cookies, page, "LoadConfig", "[]");
    }

    [Fact]
    public void WindowModeAndMobileChatAreSavedAndLoaded()
    {
        // " Modern " comes back trimmed, a whitespace-only value comes back null, and "1" is kept.
        var mode = RoundTrip("config_modesettings.ascx", "UIDialogMode",
            "{\"UIDialogMode\":\" Modern \",\"UIMobileMode\":\"  \",\"ButtonOpenNewWindow\":\"1\",\"InPageTemplateMobile\":\"2\"}");
        Assert.Equal("Modern", (string)mode["UIDialogMode"]);
        Assert.Equal(JTokenType.Null, mode["UIMobileMode"].Type);
        Assert.Equal("1", (string)mode["ButtonOpenNewWindow"]);

        // " 1 " is stored as "1".
        var mobile = RoundTrip("config_mobile.ascx", "MobileDisabled", "{\"MobileDisabled\":\" 1 \"}");
        Assert.Equal("1", (string)mobile["MobileDisabled"]);
    }

    [Fact]
    public void LookOfTheEmbeddedChatIsSavedAndLoaded()
    {
        // A negative offset is kept after trimming, "0" and "15px" come back null, and
        // InPageTemplate loads as "5" although it was not sent.
        var layout = RoundTrip("config_embedlayout.ascx", "InPageOffsetX",
            "{\"InPageOffsetX\":\" -5 \",\"InPageOffsetY\":\"0\",\"InPageHeadSize\":\"15px\",\"InPageHeadOnline\":\"Talk to us\",\"InlineChatEnableDrag\":\"0\"}");
        Assert.Equal("-5", (string)layout["InPageOffsetX"]);
        Assert.Equal(JTokenType.Null, layout["InPageOffsetY"].Type);
        Assert.Equal(JTokenType.Null, layout["InPageHeadSize"].Type);
        Assert.Equal("Talk to us", (string)layout["InPageHeadOnline"]);
        Assert.Equal("0", (string)layout["InlineChatEnableDrag"]);
        Assert.Equal("5", (string)layout["InPageTemplate"]);

        // The C# "\\n" is a JSON escape, so the stored CSS ends in a real newline, which is not
        // trimmed.
        var style = RoundTrip("config_embedstyle.ascx", "StyleCode", "{\"StyleCode\":\".chat { color: red }\\n\"}");
        Assert.Equal(".chat { color: red }\n", (string)style["StyleCode"]);

        // Here " 1 " for the print button comes back null, unlike MobileDisabled above.
        var messenger = RoundTrip("config_embedmessenger.ascx", "InlineChatShowMailButton",
            "{\"InlineChatShowMailButton\":\"0\",\"InlineChatShowPrintButton\":\" 1 \",\"InlineChatOperatorNameStyle\":\"color: blue\"}");
        Assert.Equal("0", (string)messenger["InlineChatShowMailButton"]);
        Assert.Equal(JTokenType.Null, messenger["InlineChatShowPrintButton"].Type);
        Assert.Equal("color: blue", (string)messenger["InlineChatOperatorNameStyle"]);
    }

    [Fact]
    public void LayoutResetPutsTheDefaultsBack()
    {
        // Stores a width first so the reset has something to remove.
        Call("config_embedlayout.ascx", "SaveConfig", "[{\"InPageWidth\":\"300\"}]");
        var reset = _site.Get("/dashboard/config_embedlayout.ascx?reset=1", _admin);
        // The reset answers 302 to the page without its query string, which shows that Get does
        // not follow redirects.
        Assert.Equal(HttpStatusCode.Found, reset.StatusCode);
        Assert.EndsWith("/dashboard/config_embedlayout.ascx", reset.Headers["Location"]);
        Assert.Equal(JTokenType.Null, Call("config_embedlayout.ascx", "LoadConfig", "[]")["InPageWidth"].Type);
    }

    [Fact]
    public void ChatTextsAreSavedAndLoaded()
    {
        // Texts are a LangItems array rather than flat fields, so RoundTrip is not used; Contains
        // allows other loaded items.
        Assert.Contains("id=\"text_list\"", SiteProcess.Text(_site.Get("/dashboard/config_embedtext.ascx", _admin)));
        Call("config_embedtext.ascx", "SaveConfig", "[{\"LangItems\":[{\"Culture\":\"fr-fr\",\"Name\":\"ChatNow\",\"Value\":\"Discutons\"}]}]");
        var items = (JArray)Call("config_embedtext.ascx", "LoadConfig", "[]")["LangItems"];
        Assert.Contains(items, i => (string)i["Culture"] == "fr-fr" && (string)i["Name"] == "ChatNow" && (string)i["Value"] == "Discutons");
    }

    [Fact]
    public void FormsAndTriggersAreSavedAndLoaded()
    {
        // A padded number is trimmed, whitespace-only becomes null, and the lock preset is kept.
        var prechat = RoundTrip("config_inlineprechat.ascx", "InlineChatmaxWaitTime",
            "{\"InlineChatmaxWaitTime\":\" 120 \",\"SmartNotificationMails\":\" \",\"InlineChatWaitingLockPreset\":\"1\"}");
        Assert.Equal("120", (string)prechat["InlineChatmaxWaitTime"]);
        Assert.Equal(JTokenType.Null, prechat["SmartNotificationMails"].Type);
        Assert.Equal("1", (string)prechat["InlineChatWaitingLockPreset"]);

        // An empty string also comes back null.
        var survey = RoundTrip("config_embedpostchat.ascx", "InlineChatSurveyVisible",
            "{\"InlineChatSurveyVisible\":\"1\",\"InlineChatSurveyUseEmail\":\"\"}");
        Assert.Equal("1", (string)survey["InlineChatSurveyVisible"]);
        Assert.Equal(JTokenType.Null, survey["InlineChatSurveyUseEmail"].Type);

        // The timeout is trimmed, and the trigger definition is kept as written.
        var trigger = RoundTrip("config_inlinetrigger.ascx", "InlineTriggerDefinition",
            "{\"InviteShowTimeout\":\" 10 \",\"InlineTriggerDefinition\":\"url contains /pricing\"}");
        Assert.Equal("10", (string)trigger["InviteShowTimeout"]);
        Assert.Equal("url contains /pricing", (string)trigger["InlineTriggerDefinition"]);
    }

    [Fact]
    public void OfflineMessageSettingsKeepTheFeedbackAddress()
    {
        // The address list is trimmed only at its ends, the behaviour value comes back null, and
        // the stop flag is kept.
        var config = RoundTrip("config_inlineoffline.ascx", "FeedbackMailAddress",
            "{\"FeedbackMailAddress\":\" sales@example.com,help@example.org \",\"InlineChatFeedbackBehavior\":\"Show\",\"SS_STOPSAVEFEEDBACK\":\"1\"}");
        Assert.Equal("sales@example.com,help@example.org", (string)config["FeedbackMailAddress"]);
        Assert.Equal(JTokenType.Null, config["InlineChatFeedbackBehavior"].Type);
        Assert.Equal("1", (string)config["SS_STOPSAVEFEEDBACK"]);
        // A space after the comma is kept as given.
        config = RoundTrip("config_inlineoffline.ascx", "FeedbackMailAddress", "{\"FeedbackMailAddress\":\"sales@example.com, help@example.org\"}");
        Assert.Equal("sales@example.com, help@example.org", (string)config["FeedbackMailAddress"]);
    }

    /// <summary>
    /// Each row gives the page, the payload, the field that should be reported, a message fragment,
    /// and a valid key sent alongside that must still load as null; the second row shows that the
    /// reported field need not be a key of the payload.
    /// </summary>
    [Theory]
    [InlineData("config_inlineoffline.ascx", "{\"FeedbackMailAddress\":\"sales@example.com,bad\",\"InlineChatFeedbackRedirectUrl\":\"http://example.com/\"}", "FeedbackMailAddress", "incorrect email", "InlineChatFeedbackRedirectUrl")]
    [InlineData("config_inlineoffline.ascx", "{\"FeedbackMailAddress\":\"Sales <sales@example.com>\",\"InlineChatFeedbackRedirectUrl\":\"http://example.com/\"}", "SecondEmail", "special characters", "InlineChatFeedbackRedirectUrl")]
    [InlineData("config_embedinvitation.ascx", "{\"InviteOffsetX\":\"12px\",\"InviteHeadline\":\"Hello\"}", "InviteOffsetX", "integer", "InviteHeadline")]
    [InlineData("config_embedinvitation.ascx", "{\"InviteOffsetY\":\"1.5\",\"InviteHeadline\":\"Hello\"}", "InviteOffsetY", "integer", "InviteHeadline")]
    [InlineData("config_embedlayout.ascx", "{\"InPageOffsetX\":\"abc\",\"InPageHeight\":\"400\"}", "InPageOffsetX", "integer", "InPageHeight")]
    [InlineData("config_embedlayout.ascx", "{\"InPageOffsetY\":\"10 px\",\"InPageHeight\":\"400\"}", "InPageOffsetY", "integer", "InPageHeight")]
    public void BadAddressesAndOffsetsAreRefusedAndNothingIsSaved(string page, string param, string field, string message, string unsaved)
    {
        var result = Call(page, "SaveConfig", "[" + param + "]");
        Assert.False((bool)result["Ready"]);
        Assert.Equal(field, (string)result["Field"]);
        Assert.Contains(message, (string)result["Message"]);
        // A null for the valid key shows that the whole save was refused, not only the bad field.
        Assert.Equal(JTokenType.Null, Call(page, "LoadConfig", "[]")[unsaved].Type);
    }

    [Fact]
    public void InvitationPhotoIsUploadedAndKeptWhenSaved()
    {
        string page = SiteProcess.Text(_site.Get("/dashboard/config_embedinvitation.ascx", _admin));
        // The bytes begin with the letters GIF, and the test only compares them back byte for
        // byte.
        var image = new byte[] { (byte)'G', (byte)'I', (byte)'F', 4, 5, 6 };
        using (var client = new HttpClient(new HttpClientHandler { CookieContainer = _admin }))
        {
            // The upload targets the upload_photo control's UploadFile method and answers
            // "uploading", marking a photo not yet saved.
            var reply = JObject.Parse(DashboardTests.Upload(client, _site.Url("/dashboard/config_embedinvitation.ascx"), page, "upload_photo", "UploadFile", "[]", image, "me.gif"));
            Assert.Equal("uploading", (string)reply["ReturnValue"]["InvitePhoto"]);

            // Saving with "uploading" stores the file under the customer's customization folder,
            // read back with the same admin cookies.
            var saved = Call("config_embedinvitation.ascx", "SaveConfig", "[{\"InvitePhoto\":\"uploading\",\"InviteOffsetX\":\" 20 \"}]");
            Assert.True((bool)saved["Ready"]);
            Assert.Equal(image, client.GetByteArrayAsync(_site.Url("/Customization/Customer/1/InvitePhoto.gif")).Result);
        }
        var config = Call("config_embedinvitation.ascx", "LoadConfig", "[]");
        // After saving, LoadConfig reports the photo as "upload" and the offset trimmed.
        Assert.Equal("upload", (string)config["InvitePhoto"]);
        Assert.Equal("20", (string)config["InviteOffsetX"]);
    }

    [Fact]
    public void LayoutPageRefusesABadOffsetAndSavesAGoodOne()
    {
        using (var browser = SiteProcess.Browser())
        {
            var wait = TextsTests.SignedInAt(browser, _site, "/dashboard/config_embedlayout.ascx");
            // Waiting for InPageTemplate to read "5" ensures LoadConfig has filled the form before
            // fields are edited.
            wait.Until(b => b.FindElement(By.Id("InPageTemplate")).GetAttribute("value") == "5");
            var offset = browser.FindElement(By.Id("InPageOffsetY"));
            offset.Clear();
            offset.SendKeys("ten");
            browser.FindElement(By.Id("config_submit")).Click();
            var alert = wait.Until(b => b.SwitchTo().Alert());
            Assert.Contains("Please enter an integer value", alert.Text);
            // The alert must be accepted before WebDriver lets the page be used again.
            alert.Accept();

            offset.Clear();
            offset.SendKeys("25");
            var title = browser.FindElement(By.Id("InPageHeadOnline"));
            title.Clear();
            title.SendKeys("Ask us");
            browser.FindElement(By.Id("config_submit")).Click();
            alert = wait.Until(b => b.SwitchTo().Alert());
            Assert.Contains("successfully saved", alert.Text);
            alert.Accept();
            browser.Navigate().Refresh();
            // Waiting for "25" after the refresh confirms that the value was stored and reloaded,
            // not just left in the form.
            wait.Until(b => b.FindElement(By.Id("InPageOffsetY")).GetAttribute("value") == "25");
            Assert.Equal("Ask us", browser.FindElement(By.Id("InPageHeadOnline")).GetAttribute("value"));
        }
    }
}
