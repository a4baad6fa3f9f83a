/*
 * Runs the installer at /install/init.aspx against a fresh SiteProcess, both in a browser and by
 * direct ajax calls. The first class fills in the form and is stopped by a password mismatch
 * alert. It then installs, checks the admin row and web.config, and finds that init.aspx now
 * redirects to stop.aspx. The second class checks the connection test button's alerts, the refusal
 * to install into master, and the error reply for a method that is not registered.
 */
using System.Data.SqlClient;
using System.IO;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>Install the site from /install/init.aspx into the SQL Server stand-in.</summary>
public class InstallTests : IClassFixture<SiteProcess>
{
    readonly SiteProcess _site;
    public InstallTests(SiteProcess site) { _site = site; }

    [Fact]
    public void BrowserInstallsThenInitRedirectsToStop()
    {
        using (var browser = SiteProcess.Browser())
        {
            browser.Navigate().GoToUrl(_site.Url("/install/init.aspx"));
            var connstr = browser.FindElement(By.Id("inp_connstr"));
            connstr.Clear();
            connstr.SendKeys(_site.ConnectionString);
            browser.FindElement(By.Id("inp_username")).SendKeys("admin");
            browser.FindElement(By.Id("inp_password")).SendKeys("secret");
            // The confirmation differs from the password, so the first submit ends at the mismatch
            // alert instead of installing.
            browser.FindElement(By.Id("inp_password2")).SendKeys("other");
            browser.FindElement(By.Id("btnsubmit")).Click();
            var alert = browser.SwitchTo().Alert();
            Assert.Equal("The passwords you typed are not match", alert.Text);
            alert.Accept();

            var password2 = browser.FindElement(By.Id("inp_password2"));
            password2.Clear();
            password2.SendKeys("secret");
            browser.FindElement(By.Id("btnsubmit")).Click();
            // The install can take a while, so the test waits up to 60 seconds for the browser to
            // reach done.aspx.
            new WebDriverWait(browser, System.TimeSpan.FromSeconds(60)).Until(b => b.Url.EndsWith("/install/done.aspx"));
        }

        using (var conn = new SqlConnection(_site.ConnectionString))
        {
            conn.Open();
            var cmd = new SqlCommand("SELECT [Password], [IsAdmin] FROM SampleUsers WHERE LoginName='admin'", conn);
            using (var reader = cmd.ExecuteReader())
            {
                Assert.True(reader.Read());
                // The installer stores the admin password in SampleUsers as typed, with IsAdmin
                // set.
                Assert.Equal("secret", (string)reader["Password"]);
                Assert.True((bool)reader["IsAdmin"]);
            }
        }
        // The chosen connection string has been written into the site's web.config.
        Assert.Contains(_site.ConnectionString, File.ReadAllText(Path.Combine(_site.SiteDir, "web.config")));
        var response = _site.Get("/install/init.aspx");
        // Once installed, init.aspx answers with a redirect; the test reads its Location header
        // rather than following it.
        Assert.Equal("/install/stop.aspx", response.Headers["Location"]);
    }
}

/// <summary>The installer's connection test and the SydeLioAjax call it goes through.</summary>
public class InstallConnectionTests : IClassFixture<SiteProcess>
{
    readonly SiteProcess _site;
    public InstallConnectionTests(SiteProcess site) { _site = site; }

    [Fact]
    public void TestConnectionAnswersForEmptyAndGoodStrings()
    {
        using (var browser = SiteProcess.Browser())
        {
            browser.Navigate().GoToUrl(_site.Url("/install/init.aspx"));
            var connstr = browser.FindElement(By.Id("inp_connstr"));
            connstr.Clear();
            // With the connection box emptied, the green test button must raise an alert instead
            // of trying to connect.
            browser.FindElement(By.CssSelector("button.btn-success")).Click();
            var alert = new WebDriverWait(browser, System.TimeSpan.FromSeconds(60)).Until(b => b.SwitchTo().Alert());
            Assert.Equal("Please specify the ConnectionString", alert.Text);
            alert.Accept();

            connstr.SendKeys(_site.ConnectionString);
            browser.FindElement(By.CssSelector("button.btn-success")).Click();
            alert = new WebDriverWait(browser, System.TimeSpan.FromSeconds(60)).Until(b => b.SwitchTo().Alert());
            Assert.Equal("ConnectionString Test Succeed!", alert.Text);
        }
    }

    [Fact]
    public void InstallIntoMasterIsRefused()
    {
        // Rewrites the connection string so it names the master database. The call's arguments are
        // the connection string, the admin name and the password, as a JSON array.
        string reply = _site.Ajax("/install/init.aspx", "", "InitConfig",
            "[\"" + _site.ConnectionString.Replace("SYDELIO", "master") + "\", \"admin\", \"secret\"]");
        Assert.Contains("You can't install SydeLio into the master database.", reply);
        // The refusal comes back as the method's return value with Error null, not as an ajax
        // error.
        Assert.Contains("\"Error\":null", reply);
    }

    [Fact]
    public void UnknownMethodComesBackAsError()
    {
        string reply = _site.Ajax("/install/init.aspx", "", "CheckConnStr", "[\"x\"]");
        // A method name the page has not registered yields a null ReturnValue and an Error object
        // carrying the message.
        Assert.Equal("{\"ReturnValue\":null,\"Error\":{\"message\":\"No SydeLioAjax method CheckConnStr is registered.\"}}", reply);
    }
}
