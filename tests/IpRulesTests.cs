/*
 * Drives the dashboard's IP rule grid and the agent ban dialog in a browser, reading the
 * SupportRule table through Stored after each step. SignedIn signs the browser in and opens a
 * page, and Submit clicks a postback button and waits until the old page is gone. Find, Row and
 * Rows locate ASP.NET controls by the end of their generated name. Rule changes are checked both
 * in the grid after the postback and in the database, and refused input must leave stored rules
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>The IP access rules of the dashboard and the agents' block dialog.</summary>
public class IpRulesTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    public IpRulesTests(InstalledSite site) { _site = site; }

    [Fact]
    public void AdminAddsEditsAndRemovesARule()
    {
        using (var browser = SignedIn("/dashboard/config_iprules.ascx"))
        {
            Choose(Find(browser, "ddl_new_op"), "Allow");
            // The surrounding spaces must be trimmed before the expression is shown and stored.
            Find(browser, "tb_new_exp").SendKeys(" 172.16.0.0-172.16.255.255 ");
            Choose(Find(browser, "sel_new_sort"), "3");
            Submit(Find(browser, "ButtnAddNew"));
            var row = Row(browser, "172.16.0.0-172.16.255.255");
            Assert.Equal("3", Find(row, "TextBox2").GetAttribute("value"));
            // Stored gives category, mode, expression and sort; rules added on this page are
            // stored under the IPRule category.
            Assert.Equal(new[] { "IPRule", "Allow", "172.16.0.0-172.16.255.255", "3" }, Stored("172.16.0.0-172.16.255.255"));

            // In a grid row, TextBox1 holds the expression, TextBox2 the sort and DropDownList1
            // the mode.
            Find(row, "TextBox1").Clear();
            Find(row, "TextBox1").SendKeys("172.16.");
            Find(row, "TextBox2").Clear();
            Find(row, "TextBox2").SendKeys("4");
            Choose(Find(row, "DropDownList1"), "Deny");
            Submit(row.FindElement(By.CssSelector("input[value='Update']")));
            Assert.Equal(new[] { "IPRule", "Deny", "172.16.", "4" }, Stored("172.16."));

            // Reloads the page so the Deny mode is read from the saved rule, not from the edited
            // form.
            browser.Navigate().GoToUrl(_site.Url("/dashboard/config_iprules.ascx"));
            row = Row(browser, "172.16.");
            Assert.Equal("Deny", Find(row, "DropDownList1").GetAttribute("value"));
            Submit(row.FindElement(By.CssSelector("input[value='Delete']")));
            Assert.DoesNotContain(Rows(browser), r => Find(r, "TextBox1").GetAttribute("value") == "172.16.");
            Assert.Null(Stored("172.16."));
        }
    }

    [Fact]
    public void AnUpdateWithABadExpressionIsRefusedAndTheRuleKept()
    {
        using (var browser = SignedIn("/dashboard/config_iprules.ascx"))
        {
            Find(browser, "tb_new_exp").SendKeys("10.9.8.7");
            Submit(Find(browser, "ButtnAddNew"));
            var box = Find(Row(browser, "10.9.8.7"), "TextBox1");
            box.Clear();
            box.SendKeys("10.9.8.777");
            Submit(Find(browser, "ButtonUpdateAll"));
            // A refused row expression is flagged with a yellow style, and the rule stays stored
            // with its old expression.
            Assert.Contains("yellow", Find(Row(browser, "10.9.8.777"), "TextBox1").GetAttribute("style").ToLowerInvariant());
            Assert.NotNull(Stored("10.9.8.7"));

            box = Find(Row(browser, "10.9.8.777"), "TextBox1");
            box.Clear();
            box.SendKeys("10.9.8.6");
            // Clicked directly rather than through Submit, because a successful update-all raises
            // an alert, which is waited for and accepted here.
            Find(browser, "ButtonUpdateAll").Click();
            var alert = new WebDriverWait(browser, TimeSpan.FromSeconds(30)).Until(b => b.SwitchTo().Alert());
            Assert.Equal("All items have been updated.", alert.Text);
            alert.Accept();
            Assert.NotNull(Stored("10.9.8.6"));
        }
    }

    [Fact]
    public void TheExpressionFormsOfThePageAreAcceptedAndOthersRefused()
    {
        // Accepted forms: one address, a prefix ending in a dot, a hyphen range, a negated prefix,
        // a pipe-separated list and a wildcard address. Refused: an octet over 255, a prefix with
        // no trailing dot, five parts, letters, a three-part range, an empty list entry and an
        // empty string.
        var accepted = new[] { "192.168.1.20", "192.", "192.168.1.0-192.168.1.255", "!192.168.", "192.168.1.10|192.168.1.20|192.168.1.30", "10.1.*.*" };
        var refused = new[] { "192.168.1.256", "192.168", "1.2.3.4.5", "a.b.c.d", "1.2.3.4-5.6.7.8-9.9.9.9", "1.2.3.4||1.2.3.5", "" };
        using (var browser = SignedIn("/dashboard/config_iprules.ascx"))
        {
            foreach (string expression in accepted)
            {
                Find(browser, "tb_new_exp").Clear();
                Find(browser, "tb_new_exp").SendKeys(expression);
                Submit(Find(browser, "ButtnAddNew"));
                // Row waits up to 30 seconds and throws if no row shows the expression, so it
                // serves as the assertion.
                Row(browser, expression);
                Assert.NotNull(Stored(expression));
            }
            foreach (string expression in refused)
            {
                Find(browser, "tb_new_exp").Clear();
                Find(browser, "tb_new_exp").SendKeys(expression);
                Submit(Find(browser, "ButtnAddNew"));
                // A refused new expression stays in the box, highlighted yellow, and nothing is
                // stored for it.
                Assert.Contains("yellow", Find(browser, "tb_new_exp").GetAttribute("style").ToLowerInvariant());
                Assert.Equal(expression, Find(browser, "tb_new_exp").GetAttribute("value"));
                Assert.Null(Stored(expression));
            }
        }
    }

    [Fact]
    public void AnAgentBlocksAndUnblocksAnIP()
    {
        using (var browser = SignedIn("/webconsole/dialogs/aspx/ban.aspx"))
        {
            // Blocking stores a Deny rule with sort 0 and lists the address in datagrid1.
            Assert.Equal("This IP Address is blocked.", Block(browser, "10.20.30.40"));
            Assert.Contains("IP: 10.20.30.40", browser.FindElement(By.Id("datagrid1")).Text);
            Assert.Equal(new[] { "IPRule", "Deny", "10.20.30.40", "0" }, Stored("10.20.30.40"));
            // Blocking again reports the existing rule. The loopback address cannot be blocked,
            // and three octets or an octet of 400 fail validation.
            Assert.Equal("IPRule Exists.", Block(browser, "10.20.30.40"));
            Assert.Equal("This IP is not able to be blocked.", Block(browser, "127.0.0.1"));
            Assert.Equal("Please Enter a valid IP address!", Block(browser, "10.20.30"));
            Assert.Equal("Please Enter a valid IP address!", Block(browser, "10.20.30.400"));

            // Picks the grid row for this address so its Unblock button can be used.
            var row = browser.FindElements(By.CssSelector("#datagrid1 tr")).First(r => r.Text.Contains("IP: 10.20.30.40"));
            Submit(row.FindElement(By.CssSelector("input[value='Unblock']")));
            Assert.Equal("IP '10.20.30.40' has been removed.", Message(browser));
            Assert.DoesNotContain("10.20.30.40", browser.FindElement(By.Id("datagrid1")).Text);
            Assert.Null(Stored("10.20.30.40"));
        }
    }

    [Fact]
    public void TheBlockDialogNeedsASignedInAgent()
    {
        // Without sign-in cookies, the ban dialog answers 403.
        using (var response = _site.Get("/webconsole/dialogs/aspx/ban.aspx"))
            Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }

    /// <summary>
    /// Signs in at the IP rule page whatever path is asked for, then opens that path; the caller
    /// owns and disposes the browser.
    /// </summary>
    IWebDriver SignedIn(string path)
    {
        var browser = SiteProcess.Browser();
        TextsTests.SignedInAt(browser, _site, "/dashboard/config_iprules.ascx");
        browser.Navigate().GoToUrl(_site.Url(path));
        return browser;
    }

    /// <summary>
    /// Types the address into the ban dialog, submits it and returns the message shown on the new
    /// page.
    /// </summary>
    static string Block(IWebDriver browser, string ip)
    {
        browser.FindElement(By.Id("tbnewip")).Clear();
        browser.FindElement(By.Id("tbnewip")).SendKeys(ip);
        Submit(browser.FindElement(By.Id("btnbantb")));
        return Message(browser);
    }

    /// <summary>Clicks a button that posts the page back, and waits for the new page.</summary>
    static void Submit(IWebElement button)
    {
        button.Click();
        var wait = new DefaultWait<IWebElement>(button) { Timeout = TimeSpan.FromSeconds(30) };
        // The lambda returns true only once reading Enabled throws StaleElementReferenceException,
        // which happens when the click's postback has replaced the page. Until then it keeps
        // polling, and it times out after 30 seconds.
        wait.Until(b => { try { return !b.Enabled && false; } catch (StaleElementReferenceException) { return true; } });
    }

    static string Message(IWebDriver browser)
    {
        return browser.FindElement(By.CssSelector(".MessageContainer")).Text;
    }

    static void Choose(IWebElement select, string value)
    {
        // Selects the option whose value attribute equals value; the value goes into the CSS
        // selector unescaped.
        select.FindElement(By.CssSelector("option[value='" + value + "']")).Click();
    }

    static IWebElement Find(ISearchContext context, string id)
    {
        // ASP.NET names a control inside naming containers as its parents' ids joined by '$', so
        // matching the end of the name finds a control by its own id, in the whole page or within
        // one row.
        return context.FindElement(By.CssSelector("[name$='$" + id + "']"));
    }

    static IEnumerable<IWebElement> Rows(IWebDriver browser)
    {
        // Keeps only the rows of the DataGrid1 grid that contain a TextBox1 input, which leaves
        // out header and footer rows; ToList reads them at once.
        return browser.FindElements(By.CssSelector("[id$='DataGrid1'] tr")).Where(r => r.FindElements(By.CssSelector("[name$='$TextBox1']")).Count > 0).ToList();
    }

    static IWebElement Row(IWebDriver browser, string expression)
    {
        // Polls until some row's expression box holds exactly this expression. FirstOrDefault
        // returns null while none does, and that keeps the wait going.
        return new WebDriverWait(browser, TimeSpan.FromSeconds(30)).Until(b => Rows(b).FirstOrDefault(r => Find(r, "TextBox1").GetAttribute("value") == expression));
    }

    /// <summary>Category, Mode, Expression and Sort of the stored rule with this expression, or null.</summary>
    string[] Stored(string expression)
    {
        using (var connection = new SqlConnection(_site.ConnectionString))
        {
            connection.Open();
            var command = new SqlCommand("SELECT Category, Mode, Expression, Sort FROM SupportRule WHERE Expression=@e", connection);
            command.Parameters.AddWithValue("@e", expression);
            using (var reader = command.ExecuteReader())
                return reader.Read() ? new[] { (string)reader[0], (string)reader[1], (string)reader[2], reader[3].ToString() } : null;
        }
    }
}
