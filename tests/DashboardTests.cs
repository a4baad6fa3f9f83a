/*
 * End-to-end tests of the admin dashboard against one installed site that the class fixture
 * shares. Some tests drive a browser through Selenium to sign in, read the home page and create an
 * agent. The others call the customer service over HTTP with the cookie container that SignIn
 * returns. Call parses each JSON reply, fails the test when its Error member is not null, and
 * hands back ReturnValue, so a chain of calls stops at the first server error. Later steps reuse
 * ids from earlier replies, such as a created agent's UserId or a department id looked up by name.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>Sign in and out, the dashboard and its home, agents and departments.</summary>
public class DashboardTests : IClassFixture<InstalledSite>
{
    /// <summary>
    /// One fixture instance serves every test in this class, so agents and departments created by
    /// one test stay on the site for the others; each test here uses its own login names.
    /// </summary>
    readonly InstalledSite _site;
    public DashboardTests(InstalledSite site) { _site = site; }

    /// <summary>
    /// A fresh wait per call, polling for up to 30 seconds; Until returns once the condition gives
    /// a non-null, non-false value and throws a timeout exception otherwise.
    /// </summary>
    static WebDriverWait Wait(IWebDriver browser) { return new WebDriverWait(browser, TimeSpan.FromSeconds(30)); }

    /// <summary>
    /// args is the JSON text of the positional argument array, for example "[3,\"Support\"]"; the
    /// result is the reply's ReturnValue token, which may be a JSON null.
    /// </summary>
    JToken Call(System.Net.CookieContainer cookies, string method, string args)
    {
        var reply = JObject.Parse(_site.CustomerService(cookies, method, args));
        // The assert message is the whole reply, so a server-side error shows up in the test
        // output; a reply with no Error member makes reply["Error"] null and .Type throws instead.
        Assert.True(reply["Error"].Type == JTokenType.Null, reply.ToString());
        return reply["ReturnValue"];
    }

    [Fact]
    public void BrowserSignsInSeesHomeAndSignsOut()
    {
        // The using block disposes the driver even when an assert in the middle throws.
        using (var browser = SiteProcess.Browser())
        {
            // A browser with no session that asks for the dashboard home ends up on the login
            // page; the case-insensitive check accepts any casing of the path.
            browser.Navigate().GoToUrl(_site.Url("/dashboard/Home.aspx"));
            Assert.Contains("/Login.aspx", browser.Url, StringComparison.OrdinalIgnoreCase);
            browser.FindElement(By.Id("inp_loginname")).SendKeys("admin");
            // A wrong password first: the page reports it in a JavaScript alert, which the wait
            // picks up once it is open.
            browser.FindElement(By.Id("inp_password")).SendKeys("wrong");
            browser.FindElement(By.Id("btn_login")).Click();
            var alert = Wait(browser).Until(b => b.SwitchTo().Alert());
            Assert.Equal("Invalid login name or password.", alert.Text);
            // The alert has to be closed before the page's elements can be used again.
            alert.Accept();

            // Without Clear the second attempt would append to the wrong password already in the
            // field.
            browser.FindElement(By.Id("inp_password")).Clear();
            browser.FindElement(By.Id("inp_password")).SendKeys("secret");
            browser.FindElement(By.Id("btn_login")).Click();
            // A good sign-in ends on the dashboard home; EndsWith ignores the host and port of the
            // site URL.
            Wait(browser).Until(b => b.Url.EndsWith("/dashboard/Home.aspx"));
            Assert.Contains("agent profiles", browser.FindElement(By.TagName("body")).Text);
            // Only the last path segment of the Agents link is compared, so the check does not
            // depend on how the href is made absolute.
            Assert.Equal("agents.ascx", browser.FindElement(By.LinkText("Agents")).GetAttribute("href").Split('/').Last());
            // Waits until the chats chart has drawn all of its rows, which the page fills in after
            // load.
            Wait(browser).Until(b => b.FindElements(By.CssSelector("#chart_chats tr")).Count == 8);

            // After signing out, the same home URL sends the browser back to the login page,
            // showing the session no longer admits it.
            browser.FindElement(By.LinkText("Sign out")).Click();
            browser.Navigate().GoToUrl(_site.Url("/dashboard/Home.aspx"));
            Assert.Contains("/Login.aspx", browser.Url, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Fact]
    public void BrowserCreatesAnAgentOnTheAgentsPage()
    {
        using (var browser = SiteProcess.Browser())
        {
            // Signs in through the shared helper in TextsTests and opens the agents page, keeping
            // the wait it returns for the steps below.
            var wait = TextsTests.SignedInAt(browser, _site, "/dashboard/agents.ascx", 30);
            // A row in the list shows the page script has loaded the agents before the new agent
            // form is filled.
            wait.Until(b => b.FindElements(By.CssSelector("#agents_list tbody tr")).Count > 0);
            browser.FindElement(By.Id("agent_login")).SendKeys("carol");
            browser.FindElement(By.Id("agent_password")).SendKeys("pw");
            browser.FindElement(By.Id("agent_display")).SendKeys("Carol");
            browser.FindElement(By.Id("agent_save")).Click();
            // Saving adds the new display name to the list in place, so the test waits on the
            // list's text rather than on a page load.
            wait.Until(b => b.FindElement(By.Id("agents_list")).Text.Contains("Carol"));
        }
    }

    [Fact]
    public void CustomerServiceManagesAgentsAndDepartments()
    {
        // SignIn gives a cookie container holding the admin session; every Call below reuses it.
        var admin = _site.SignIn("admin", "secret");
        // CreateAgent takes login, password, display name, a boolean and an email, and its
        // ReturnValue object carries the new UserId.
        int bob = (int)Call(admin, "CreateAgent", "[\"bob\",\"pw\",\"Bob\",false,\"bob@example.com\"]")["UserId"];
        Call(admin, "AddDepartment", "[\"Sales\"]");
        // AddDepartment returns no id, so the department is found by listing and matching its
        // name; Single throws if no department or more than one has that name.
        int sales = (int)Call(admin, "LoadDepartments", "[]").Single(d => (string)d["Name"] == "Sales")["DepartmentId"];
        Call(admin, "AddDepartmentAgent", "[" + sales + "," + bob + "]");
        // Renaming keeps the DepartmentId, which is why the department is looked up by id from
        // here on.
        Call(admin, "RenameDepartment", "[" + sales + ",\"Support\"]");
        var department = Call(admin, "LoadDepartments", "[]").Single(d => (int)d["DepartmentId"] == sales);
        Assert.Equal("Support", (string)department["Name"]);
        // Agents must hold exactly one entry, the agent added above; Single throws on zero or
        // several.
        Assert.Equal(bob, (int)department["Agents"].Single()["UserId"]);

        // Before the update the new agent can sign in.
        _site.SignIn("bob", "pw");
        // UpdateAgent resends every field plus a trailing true; afterwards the same credentials
        // are expected to make SignIn throw InvalidOperationException.
        Call(admin, "UpdateAgent", "[" + bob + ",\"bob\",\"pw\",\"Bob\",false,\"bob@example.com\",true]");
        Assert.Throws<InvalidOperationException>(() => _site.SignIn("bob", "pw"));

        // Deleting the agent removes it both from GetAgents and from the department it belonged
        // to, whose Agents list becomes empty.
        Call(admin, "DeleteAgent", "[" + bob + "]");
        Assert.DoesNotContain(Call(admin, "GetAgents", "[]"), a => (int)a["UserId"] == bob);
        Assert.Empty(Call(admin, "LoadDepartments", "[]").Single(d => (int)d["DepartmentId"] == sales)["Agents"]);
    }

    [Fact]
    public void DashboardIsForSignedInAdministrators()
    {
        // Without cookies the service does not answer with JSON but with content naming the login
        // page, so the raw text is checked instead of going through Call.
        Assert.Contains("/Login.aspx", _site.CustomerService(null, "GetAgents", "[]"));
        var admin = _site.SignIn("admin", "secret");
        Call(admin, "CreateAgent", "[\"dave\",\"pw\",\"Dave\",false,\"\"]");
        // An agent that is not an administrator gets a session too, but not the dashboard.
        var agent = _site.SignIn("dave", "pw");
        // The response checked is the redirect itself; only its Location path before any query
        // string is compared.
        using (var response = _site.Get("/dashboard/agents.ascx", agent))
            Assert.Equal("/Login.aspx", response.Headers["Location"].Split('?')[0]);
        using (var response = _site.Get("/dashboard/agents.ascx", admin))
            Assert.Equal(200, (int)response.StatusCode);
    }

    [Fact]
    public void DepartmentDisplayOptionsAreSavedAndDefaultsDropped()
    {
        var admin = _site.SignIn("admin", "secret");
        // Ajax posts to the page's method with target "*" and an argument array holding one
        // settings object; the reply text carries the save message.
        string saved = _site.Ajax("/dashboard/departments.ascx", "*", "SaveConfig",
            "[{\"LS_ShowAllCustomers\":\"False\",\"SmartShowDepartments\":\"All\",\"WaitingShowOfflineText\":\" (offline) \"}]", admin);
        Assert.Contains("successfully saved", saved);
        // LoadConfig reads the settings back so the stored form of each saved value can be
        // checked.
        var config = JObject.Parse(_site.Ajax("/dashboard/departments.ascx", "*", "LoadConfig", "[]", admin))["ReturnValue"];
        Assert.Equal("False", (string)config["LS_ShowAllCustomers"]);
        // SmartShowDepartments was saved as "All" yet loads as null, so that value is not stored.
        Assert.Equal(JTokenType.Null, config["SmartShowDepartments"].Type);
        // The spaces around the saved offline text are trimmed.
        Assert.Equal("(offline)", (string)config["WaitingShowOfflineText"]);
    }

    [Fact]
    public void AgentPhotoIsUploadedAndCommitted()
    {
        var admin = _site.SignIn("admin", "secret");
        int id = (int)Call(admin, "CreateAgent", "[\"erin\",\"pw\",\"Erin\",false,\"\"]")["UserId"];
        // The agents page HTML is fetched first because Upload takes the file input's field name
        // from it.
        string page = SiteProcess.Text(_site.Get("/dashboard/agents.ascx", admin));
        // A short byte array serves as the photo; the final check compares it byte for byte.
        var photo = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 1, 2, 3 };
        // The HttpClient shares the admin cookie container, so both the upload and the later
        // download run in the admin session.
        using (var client = new HttpClient(new HttpClientHandler { CookieContainer = admin }))
        {
            // Posts the bytes as the agent's photo through SavePhotoForAgent, under the page input
            // whose name ends with uploadphoto.
            string reply = Upload(client, _site.Url("/dashboard/agents.ascx"), page, "uploadphoto", "SavePhotoForAgent", "[" + id + "]", photo, "me.png");
            // The whole reply must be exactly the JSON object with both ReturnValue and Error
            // null.
            Assert.Equal("{\"ReturnValue\":null,\"Error\":null}", reply);
            // After the commit, the file served under the customization folder of customer 1,
            // named after the agent id, must equal the uploaded bytes.
            Call(admin, "CommitPhotoForAgent", "[" + id + "]");
            Assert.Equal(photo, client.GetByteArrayAsync(_site.Url("/Customization/Customer/1/AgentPhoto_" + id + ".png")).Result);
        }
        // After the commit, the agent's public properties carry a non-null PhotoUploadVersion.
        Assert.NotNull((string)Call(admin, "LoadAgentPublicProperties", "[" + id + "]")["PhotoUploadVersion"]);
    }

    /// <summary>
    /// Posts a file as a page's script does: a SydeLioAjax call of the method, with the file under the
    /// name of the page's file input whose name ends with input; gives the JSON reply.
    /// </summary>
    internal static string Upload(HttpClient client, string url, string page, string input, string method, string args, byte[] file, string fileName)
    {
        // The first three fields name the target, method and argument array the same way the Ajax
        // helpers do; the file part's field name is the first name="..." attribute in the page
        // whose value ends with input, so for input uploadphoto a name such as x$uploadphoto is
        // taken whole.
        var form = new MultipartFormDataContent
        {
            { new StringContent("*"), "__SydeLioAjaxTarget" },
            { new StringContent(method), "__SydeLioAjaxMethod" },
            { new StringContent(args), "__SydeLioAjaxArgs" },
            { new ByteArrayContent(file), Regex.Match(page, "name=\"([^\"]*" + input + ")\"").Groups[1].Value, fileName }
        };
        // Blocks on both tasks and returns the body whatever the status code, so a failed upload
        // surfaces as a mismatch in the caller's assert.
        return client.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result;
    }
}
