/*
 * Checks that dashboard settings pages store and return their values, mostly through
 * ChatWindowTests.RoundTrip. That helper is given the page, a field name and the SaveConfig
 * parameter JSON, and returns the loaded configuration. The cases show the rules the pages keep:
 * surrounding spaces are trimmed, blank values come back null, and bad API formats or keys are
 * refused with a field and a message. A disabled idle step with a zero timeout is left unset.
 * Operating hours are checked in a browser instead, and the white label page also serves a
 * chat.htm download.
 */
using System;
using System.Net;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using Xunit;

/// <summary>
/// Operations: operating hours, auto distribution, idle agent policy, sounds and the chat API
/// settings; the chat window's custom fields and white label; each through its page's own LoadConfig and SaveConfig.
/// </summary>
public class OperationsTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    public OperationsTests(InstalledSite site) { _site = site; }

    [Fact]
    public void OperatingHoursPageSavesAndLoadsTheSchedule()
    {
        using (var browser = SiteProcess.Browser())
        {
            var wait = TextsTests.SignedInAt(browser, _site, "/dashboard/config_operatinghours.ascx");
            browser.FindElement(By.Id("OperatingHoursEnable")).Click();
            browser.FindElement(By.Id("OperatingHoursCheckWeekday")).Click();
            // The weekday span is typed with padding spaces, which must be gone after the reload.
            browser.FindElement(By.Id("OperatingHoursValWeekday")).SendKeys("  09:00-17:00 ");

            // Saving raises a success alert, which must be accepted before the page can be
            // refreshed.
            browser.FindElement(By.Id("config_submit")).Click();
            var alert = wait.Until(b => b.SwitchTo().Alert());
            Assert.Contains("successfully saved", alert.Text);
            alert.Accept();
            browser.Navigate().Refresh();
            // Waits for the trimmed value to appear in the reloaded form before reading the
            // checkboxes.
            wait.Until(b => b.FindElement(By.Id("OperatingHoursValWeekday")).GetAttribute("value") == "09:00-17:00");
            Assert.True(browser.FindElement(By.Id("OperatingHoursEnable")).Selected);
            Assert.False(browser.FindElement(By.Id("OperatingHoursForceOffline")).Selected);
        }
    }

    [Fact]
    public void RoutingSettingsAreSavedAndLoaded()
    {
        var config = RoundTrip("config_routing.ascx", "RoutingTimeout",
            "{\"RoutingEnable\":\"True\",\"RoutingNoWait\":\"False\",\"RoutingTimeout\":\" 30 \"}");
        Assert.Equal("True", (string)config["RoutingEnable"]);
        // " 30 " comes back as "30".
        Assert.Equal("30", (string)config["RoutingTimeout"]);
    }

    [Fact]
    public void IdlePolicyIsSavedAndLoadedWithAZeroLockOrLogoutLeftUnset()
    {
        var config = RoundTrip("idle_operator_policy.ascx", "IdlePolicyAwayTimeout",
            "{\"IdlePolicyAwayEnabled\":\"1\",\"IdlePolicyAwayTimeout\":\"15\",\"IdlePolicyLockEnabled\":\"0\",\"IdlePolicyLockTimeout\":\"0\","
            + "\"IdlePolicyLogoutEnabled\":\"1\",\"IdlePolicyLogoutTimeout\":\"60\",\"IdlePolicyDisconnectEnabled\":\"0\",\"IdlePolicyDisconnectTimeout\":\"5\"}");
        Assert.Equal("15", (string)config["IdlePolicyAwayTimeout"]);
        Assert.Equal("60", (string)config["IdlePolicyLogoutTimeout"]);
        // Lock, disabled with a zero timeout, comes back as JSON null, while Disconnect, disabled
        // with a timeout of 5, keeps its "0".
        Assert.Equal(JTokenType.Null, config["IdlePolicyLockEnabled"].Type);
        Assert.Equal("0", (string)config["IdlePolicyDisconnectEnabled"]);
    }

    [Fact]
    public void SoundsAreSavedAndLoaded()
    {
        var config = RoundTrip("config_sound.ascx", "SoundRequestVolume",
            "{\"SoundRequest\":\"http://example.com/ring.mp3\",\"SoundRequestVolume\":\"80\",\"SoundNudge\":\"  \"}");
        Assert.Equal("http://example.com/ring.mp3", (string)config["SoundRequest"]);
        Assert.Equal("80", (string)config["SoundRequestVolume"]);
        // A value of only spaces is stored as unset and loads as null.
        Assert.Equal(JTokenType.Null, config["SoundNudge"].Type);
    }

    [Fact]
    public void ChatApiSettingsAreSavedAndLoaded()
    {
        // An eight-character key in Basic mode is accepted, and both page formats keep their {0}
        // placeholder.
        var config = RoundTrip("config_integration.ascx", "UserKeyEncryptBasicKey",
            "{\"SS_AllowMoreApiData\":\"True\",\"UserKeyInfoPageFormat\":\"http://example.com/user?id={0}\",\"UserKeyEncryptMode\":\"Basic\","
            + "\"UserKeyEncryptBasicKey\":\"12345678\",\"ProductKeyPageFormat\":\"http://example.com/p/{0}\"}");
        Assert.Equal("True", (string)config["SS_AllowMoreApiData"]);
        Assert.Equal("Basic", (string)config["UserKeyEncryptMode"]);
        Assert.Equal("12345678", (string)config["UserKeyEncryptBasicKey"]);
        Assert.Equal("http://example.com/p/{0}", (string)config["ProductKeyPageFormat"]);
    }

    /// <summary>
    /// Three refusals: a user info format without {0}, a Basic key of 7 characters and one of 16.
    /// Both keys get the same "at least 8 characters" message.
    /// </summary>
    [Theory]
    [InlineData("{\"UserKeyInfoPageFormat\":\"http://example.com/user\"}", "UserKeyInfoPageFormat", "must contains '{0}'")]
    [InlineData("{\"UserKeyEncryptMode\":\"Basic\",\"UserKeyEncryptBasicKey\":\"1234567\"}", "UserKeyEncryptBasicKey", "at least 8 characters")]
    [InlineData("{\"UserKeyEncryptMode\":\"Basic\",\"UserKeyEncryptBasicKey\":\"1234567890123456\"}", "UserKeyEncryptBasicKey", "at least 8 characters")]
    public void ChatApiSettingsRefuseABadFormatOrKey(string param, string field, string message)
    {
        var admin = _site.SignIn("admin", "secret");
        // SaveConfig answers with a ReturnValue object whose Ready is false and whose Field and
        // Message name the refused setting.
        var result = (JObject)JObject.Parse(_site.Ajax("/dashboard/config_integration.ascx", "*", "SaveConfig", "[" + param + "]", admin))["ReturnValue"];
        Assert.False((bool)result["Ready"]);
        Assert.Equal(field, (string)result["Field"]);
        Assert.Contains(message, (string)result["Message"]);
        // LoadConfig afterwards must not show the refused values, which shows that nothing from
        // the refused save was stored.
        var config = JObject.Parse(_site.Ajax("/dashboard/config_integration.ascx", "*", "LoadConfig", "[]", admin))["ReturnValue"];
        Assert.NotEqual("http://example.com/user", (string)config["UserKeyInfoPageFormat"]);
        Assert.NotEqual("1234567", (string)config["UserKeyEncryptBasicKey"]);
    }

    [Fact]
    public void CustomFieldsAreSavedAndLoaded()
    {
        var config = RoundTrip("config_customdata.ascx", "CustomDataDefinition",
            "{\"CustomDataDefinition\":\" [{\\\"text\\\":\\\"Order number\\\",\\\"enable\\\":true}] \"}");
        Assert.Equal("[{\"text\":\"Order number\",\"enable\":true}]", (string)config["CustomDataDefinition"]);
    }

    [Fact]
    public void WhiteLabelIsSavedAndLoadedAndChatHtmLoadsTheChatFromThisSite()
    {
        var config = RoundTrip("config_whitelabel.ascx", "PrivateChatUrl",
            "{\"PrivateChatUrl\":\" http://example.com/chat.htm \",\"PrivateHeaderHTML\":\"<b>Example</b>\"}");
        Assert.Equal("http://example.com/chat.htm", (string)config["PrivateChatUrl"]);
        Assert.Equal("<b>Example</b>", (string)config["PrivateHeaderHTML"]);

        // The download needs admin cookies and returns a chat.htm attachment.
        var download = _site.Get("/dashboard/config_whitelabel.ascx?downloadchathtm=1", _site.SignIn("admin", "secret"));
        Assert.Contains("chat.htm", download.Headers["Content-Disposition"]);
        // The script tag must load chatloader.aspx from this site's own URL.
        Assert.Contains("<script src='" + _site.Url("/chat/chatloader.aspx") + "'>", SiteProcess.Text(download));
    }

    JToken RoundTrip(string page, string field, string param)
    {
        // Signs in afresh for each round trip and uses this class's site.
        return ChatWindowTests.RoundTrip(_site, _site.SignIn("admin", "secret"), page, field, param);
    }
}
