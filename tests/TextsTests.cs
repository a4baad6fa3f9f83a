/*
 * Browser and Ajax tests of the dashboard's text pages on an installed site: canned messages and
 * snippets, per-language texts, and language settings. SignedInAt, which SettingsTests also uses,
 * signs a Chromium browser in as admin and lands on the wanted page. ConsoleFile reads the XML
 * files those pages write under the site's folder, so the tests check both the service replies and
 * the files on disk. The canned-message test depends on the order of its steps: the snippet is
 * saved first, so the import at the end has one item to move.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>Canned messages and snippets, languages and texts.</summary>
public class TextsTests : IClassFixture<InstalledSite>
{
    /// <summary>
    /// One installed site is shared by the class, so each test uses its own text names and
    /// cultures.
    /// </summary>
    readonly InstalledSite _site;
    public TextsTests(InstalledSite site) { _site = site; }

    /// <summary>Signs the browser in as admin through the sign-in page, which then goes to the page; gives a wait of that many seconds.</summary>
    internal static WebDriverWait SignedInAt(IWebDriver browser, SiteProcess site, string page, int seconds = 60)
    {
        // The wait is returned, so the caller's later steps share the same timeout.
        var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(seconds));
        // ReturnUrl makes the sign-in page go on to the wanted page after login, and the Until
        // below waits for the URL to end with it.
        browser.Navigate().GoToUrl(site.Url("/Login.aspx?ReturnUrl=" + Uri.EscapeDataString(page)));
        browser.FindElement(By.Id("inp_loginname")).SendKeys("admin");
        browser.FindElement(By.Id("inp_password")).SendKeys("secret");
        browser.FindElement(By.Id("btn_login")).Click();
        wait.Until(b => b.Url.EndsWith(page));
        return wait;
    }

    /// <summary>A customer file as the web console's ConsoleService reads it.</summary>
    XmlElement ConsoleFile(string name)
    {
        // The files of customer 1. A missing file gives null, which the import step relies on to
        // show that the snippets file is gone.
        string path = Path.Combine(_site.SiteDir, "Customization", "Customer", "1", name + ".config");
        if (!File.Exists(path)) return null;
        // A null XmlResolver keeps the loader from fetching any external DTD or entity.
        var doc = new XmlDocument { XmlResolver = null };
        // The true argument lets the reader detect a byte-order mark, falling back to UTF-8
        // otherwise.
        using (var reader = new StreamReader(path, Encoding.UTF8, true))
            doc.LoadXml(reader.ReadToEnd());
        return doc.DocumentElement;
    }

    [Fact]
    public void CannedMessagesAndSnippetsSavedOnThePageAreTheConsolesFiles()
    {
        using (var browser = SiteProcess.Browser())
        {
            var wait = SignedInAt(browser, _site, "/dashboard/config_cannedmessage.ascx");
            // Waits until the folder list holds exactly one option, before any folder is added.
            wait.Until(b => b.FindElement(By.Id("cm_folder")).FindElements(By.TagName("option")).Count == 1);

            browser.FindElement(By.Id("sn_name")).SendKeys("hi");
            browser.FindElement(By.Id("sn_content")).SendKeys("Hello %%USER%%");
            browser.FindElement(By.Id("sn_add")).Click();
            // sn_name_0 appears once the first snippet row has been rendered.
            wait.Until(b => b.FindElements(By.Id("sn_name_0")).Count == 1);

            browser.FindElement(By.Id("cm_name")).SendKeys("Greetings");
            browser.FindElement(By.Id("cm_addfolder")).Click();
            // The new folder is selected, so the message below is added inside it.
            browser.FindElement(By.XPath("//select[@id='cm_folder']/option[text()='Greetings']")).Click();
            browser.FindElement(By.Id("cm_name")).Clear();
            browser.FindElement(By.Id("cm_name")).SendKeys("Welcome");
            // The %%USER%% marker, the ampersand and the tag show below that the text is stored
            // and returned unescaped.
            browser.FindElement(By.Id("cm_text")).SendKeys("Welcome, %%USER%% & co <b>");
            browser.FindElement(By.Id("cm_addmsg")).Click();
            browser.FindElement(By.Id("cm_save")).Click();
            // The page is waited on until the save's alert appears, so the files exist before they
            // are read.
            wait.Until(b => b.SwitchTo().Alert()).Accept();

            var admin = _site.SignIn("admin", "secret");
            // The same data is read back through the console's service, using a separate Ajax
            // session.
            var snippets = JObject.Parse(_site.CustomerService(admin, "GetSnippets", "[]"))["ReturnValue"];
            Assert.Equal("hi", (string)snippets[0]["Name"]);
            Assert.Equal("Hello %%USER%%", (string)snippets[0]["Content"]);
            var tree = JArray.Parse((string)JObject.Parse(_site.CustomerService(admin, "GetCannedMsg", "[]"))["ReturnValue"]);
            Assert.Equal("Greetings", (string)tree[0]["name"]);
            Assert.Equal("Welcome, %%USER%% & co <b>", (string)tree[0]["nodes"][0]["text"]);

            // The root element is cm, folders are folder elements with a name attribute, and
            // messages are msg elements whose text is the message.
            var cm = ConsoleFile("cannedmsg");
            Assert.Equal("cm", cm.Name);
            var folder = (XmlElement)cm.SelectSingleNode("folder[@name='Greetings']");
            Assert.Equal("Welcome, %%USER%% & co <b>", folder.SelectSingleNode("msg[@name='Welcome']").InnerText);
            Assert.Equal("Hello %%USER%%", ConsoleFile("snippets").SelectSingleNode("snippet[@name='hi']").InnerText);

            // The old snippets are offered for import: imported, they are canned messages and the snippets file is gone.
            browser.Navigate().Refresh();
            wait.Until(b => b.FindElement(By.Id("import_panel")).Displayed);
            browser.FindElement(By.XPath("//button[text()='Import Old Items']")).Click();
            var alert = wait.Until(b => b.SwitchTo().Alert());
            // The count of 1 is the one snippet saved above.
            Assert.Equal("1 items have been imported", alert.Text);
            alert.Accept();
            Assert.Null(ConsoleFile("snippets"));
            Assert.Equal("Hello %%USER%%", ConsoleFile("cannedmsg").SelectSingleNode("msg[@name='hi']").InnerText);
            // The folder's message is still there after the import has added hi at the root.
            Assert.NotNull(ConsoleFile("cannedmsg").SelectSingleNode("folder/msg[@name='Welcome']"));
        }
    }

    [Fact]
    public void TextsSavedOnTheLanguagePageAreInThatLanguagesStringScript()
    {
        using (var browser = SiteProcess.Browser())
        {
            // The culture in the query string selects the language the page edits, which the
            // config_culture field then shows.
            var wait = SignedInAt(browser, _site, "/dashboard/config_langtext.ascx?culture=fr-fr");
            Assert.Equal("fr-fr", browser.FindElement(By.Id("config_culture")).GetAttribute("value"));
            browser.FindElement(By.Id("langtext_name")).SendKeys("UI_HELLO");
            browser.FindElement(By.Id("langtext_value")).SendKeys("Bonjour toi");
            browser.FindElement(By.Id("langtext_add")).Click();
            // FirstOrDefault gives null until the row exists, so Until keeps polling.
            var row = wait.Until(b => b.FindElements(By.XPath("//tr[td='UI_HELLO']//input")).FirstOrDefault());
            Assert.Equal("Bonjour toi", row.GetAttribute("value"));
        }
        string french = SiteProcess.Text(_site.Get("/globalstrings.aspx?culture=fr-fr"));
        string english = SiteProcess.Text(_site.Get("/globalstrings.aspx?culture=en-us"));
        // In the French script, its own strings come before the English ones, so the new text must
        // lie between the two variable names.
        int cc = french.IndexOf("var __cc_strings="), en = french.IndexOf("var __en_strings=");
        Assert.True(cc >= 0 && en > cc);
        Assert.Contains("\"UI_HELLO\":\"Bonjour toi\"", french.Substring(cc, en - cc));
        // The text was saved for fr-fr only, so the English script must not have it.
        Assert.DoesNotContain("UI_HELLO", english);
        Assert.Contains("\"SS_MESSAGE_PLEASETYPENAME\":\"Please type your name.\"", english);
        // The string table lists each text as [culture, name, value].
        Assert.Contains("[\"fr-fr\",\"UI_HELLO\",\"Bonjour toi\"]", SiteProcess.Text(_site.Get("/globalstringtable.aspx")));
    }

    [Fact]
    public void LanguagePagesSaveTheCultureAndTheTextsOfEveryLanguage()
    {
        var admin = _site.SignIn("admin", "secret");
        // The culture is sent padded with spaces and must load back trimmed.
        Assert.Contains("successfully saved", _site.Ajax("/dashboard/config_language.ascx", "*", "SaveConfig", "[{\"CustomCulture\":\" de-de \",\"TextDirection\":\"\"}]", admin));
        var language = JObject.Parse(_site.Ajax("/dashboard/config_language.ascx", "*", "LoadConfig", "[]", admin))["ReturnValue"];
        Assert.Equal("de-de", (string)language["CustomCulture"]);
        Assert.Contains("successfully saved", _site.Ajax("/dashboard/config_localinline.ascx", "*", "SaveConfig",
            "[{\"LangItems\":[{\"Culture\":\"de-de\",\"Name\":\"UI_BYE\",\"Value\":\"Tschuess\"}]}]", admin));
        var items = JObject.Parse(_site.Ajax("/dashboard/config_localinline.ascx", "*", "LoadConfig", "[]", admin))["ReturnValue"]["LangItems"];
        // Contains with a predicate, because the list may also hold texts saved by other tests.
        Assert.Contains(items, i => (string)i["Culture"] == "de-de" && (string)i["Name"] == "UI_BYE" && (string)i["Value"] == "Tschuess");
    }

    [Fact]
    public void LocalizationPageSavesAndLoadsTheTextsOfALanguage()
    {
        var admin = _site.SignIn("admin", "secret");
        string page = SiteProcess.Text(_site.Get("/dashboard/config_localization.ascx", admin));
        Assert.Contains("id=\"culture\"", page);
        // The page writes the site id 1 into its script.
        Assert.Contains("var siteid=\"1\";", page);
        Assert.Contains("successfully saved", _site.Ajax("/dashboard/config_localization.ascx", "*", "SaveConfig",
            "[{\"LangItems\":[{\"Culture\":\"it-it\",\"Name\":\"UI_CIAO\",\"Value\":\"Ciao\"}]}]", admin));
        var items = JObject.Parse(_site.Ajax("/dashboard/config_localization.ascx", "*", "LoadConfig", "[]", admin))["ReturnValue"]["LangItems"];
        Assert.Contains(items, i => (string)i["Culture"] == "it-it" && (string)i["Name"] == "UI_CIAO" && (string)i["Value"] == "Ciao");
    }
}
