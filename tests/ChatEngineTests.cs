/*
 * Drives the chat engine end to end as its clients do. ChatProtocolClient posts commands to the
 * ajax handler for agent, session and lobby places, and ChatVisitor polls the wait handler as a
 * visitor's page would. The fixture site and one signed-in admin cookie container are shared by
 * every test in the class. Most tests first bring an agent online so visitors have someone to wait
 * for. Outcomes are checked in the protocol items and also in dashboard reports filtered to today.
 * Tests that insert SupportRule or SupportSetting rows delete them again so later tests see the
 * usual behaviour.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

/// <summary>The chat engine through /livechat2/ChatAjax.ashx and the wait handler, as the clients call them.</summary>
public class ChatEngineTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    readonly CookieContainer _admin;
    public ChatEngineTests(InstalledSite site) { _site = site; _admin = site.SignIn("admin", "secret"); }

    object Sql(string sql, params object[] args) { return ReportsTests.Sql(_site.ConnectionString, sql, args); }

    /// <summary>
    /// Fills the target and option slots with null, so Command("ACCEPTCUSTOMER", id) gives
    /// ["ACCEPTCUSTOMER", null, null, id].
    /// </summary>
    static string[] Command(string type, params string[] args) { return new[] { type, null, null }.Concat(args).ToArray(); }

    /// <summary>
    /// Connects the admin to the SupportAgent place with the default ONLINE status and fails the
    /// test unless the handler answers READY.
    /// </summary>
    ChatProtocolClient OnlineAgent()
    {
        var agent = new ChatProtocolClient(_site, "SupportAgent", _admin);
        Assert.Equal("READY", agent.Connect());
        return agent;
    }

    /// <summary>
    /// Posts a dashboard report back with start and end both set to today's local date, extra
    /// fields appended as name/value pairs, and returns the response body.
    /// </summary>
    string Today(string page, string button, params string[] fields)
    {
        string day = DateTime.Now.ToString("yyyy-MM-dd");
        // The page is fetched first because PostBack is given its HTML along with the button and
        // field values.
        string html = SiteProcess.Text(_site.Get(page, _admin));
        using (var response = ReportsTests.PostBack(_site, _admin, page, html, button, new[] { "TB_Start", day, "TB_End", day }.Concat(fields).ToArray()))
            return new StreamReader(response.GetResponseStream()).ReadToEnd();
    }

    [Fact]
    public void AVisitorChatsWithAnAgentAndTheChatIsInTheHistory()
    {
        var agent = OnlineAgent();
        var visitor = new ChatVisitor(_site);
        string id = visitor.Wait("Vera", "Need help");
        // In CUSTOMER items, index 5 holds the visitor id, index 11 the state and index 15 the
        // question, as all three are matched here.
        agent.WaitFor("CUSTOMER", "UPDATED", c => c[5] == id && c[11] == "WAIT" && c[15] == "Need help");

        agent.Sync(Command("ACCEPTCUSTOMER", id));
        // After acceptance the visitor's next WAIT poll names the session place, "SupportSession:"
        // plus its id.
        Assert.Equal("READY:SupportSession:" + id, visitor.Ask("WAIT", "&Name=Vera"));
        var visitorChat = new ChatProtocolClient(_site, "SupportSession:" + id, visitor.Cookies, "Vera");
        var agentChat = new ChatProtocolClient(_site, "SupportSession:" + id, _admin);
        Assert.Equal("READY", visitorChat.Connect());
        Assert.Equal("READY", agentChat.Connect());
        visitorChat.Sync(Command("MESSAGE", "Hello from Vera", null));
        // In MESSAGE items, index 3 is the sender id (the visitor's own id here, "User:1" for the
        // admin) and index 7 is the text.
        agentChat.WaitFor("MESSAGE", "NEW", m => m[3] == id && m[7] == "Hello from Vera");
        agentChat.Sync(Command("MESSAGE", "Hello Vera", null));
        visitorChat.WaitFor("MESSAGE", "NEW", m => m[3] == "User:1" && m[7] == "Hello Vera");
        Assert.Equal("DISCONNECT", visitorChat.Disconnect());
        agentChat.Disconnect();
        // Once the visitor disconnects, its state goes from WAIT back to VISIT.
        agent.WaitFor("CUSTOMER", "UPDATED", c => c[5] == id && c[11] == "VISIT");

        string csv = Today("/dashboard/sessionlist.ascx", "ButtonExport", "DDL_ExportType", "sessionchat");
        Assert.Contains("\"Vera\",\"Hello from Vera\"", csv);
        Assert.Contains("\"admin\",\"Hello Vera\"", csv);
    }

    [Fact]
    public void AnInvitedVisitorWhoAcceptsIsInAChat()
    {
        var agent = OnlineAgent();
        var visitor = new ChatVisitor(_site);
        visitor.Ask("VISIT", "&Name=Ines");
        // A new visitor's first VISIT only sets its id, so the id is read from the second answer
        // after "READY:".
        string id = visitor.Ask("VISIT", "&Name=Ines").Substring("READY:".Length);
        agent.Sync(Command("INVITECUSTOMER", id, "May I help?"));
        Assert.Equal(new[] { "RAWSTCMSG", "LSAGENT_COMMAND", "INVITECUSTOMER", id, "INVITE" }, agent.WaitFor("RAWSTCMSG", "LSAGENT_COMMAND"));
        Assert.Equal("INVITE:May I help?", visitor.Ask("VISIT", "&Name=Ines"));
        Assert.Equal("READY:SupportSession:" + id, visitor.Ask("ACCEPT"));
        // An invitation can be accepted once; the second ACCEPT is EXPIRED.
        Assert.Equal("EXPIRED", visitor.Ask("ACCEPT"));
        agent.Sync(Command("INVITECUSTOMER", id, "Again?"));
        // A visitor already in a chat cannot be invited again, so the newest RAWSTCMSG carries
        // INVALIDSTATUS at index 4.
        Assert.Equal("INVALIDSTATUS", agent.Items.Last(i => i[0] == "RAWSTCMSG")[4]);
    }

    [Fact]
    public void AWaitingVisitorWhoLeavesIsAMissedChat()
    {
        var agent = OnlineAgent();
        string id = new ChatVisitor(_site).Wait("Milo", "Anyone?");
        // After Wait the visitor never polls again; the 16-second pause lets the engine drop it,
        // so it counts as missed.
        System.Threading.Thread.Sleep(16000);
        agent.WaitFor("CUSTOMER", "REMOVED", c => c[5] == id);
        Assert.Contains("Milo", Today("/dashboard/missed-chats.ascx", "ButtonSearch"));
    }

    [Fact]
    public void IPRulesRefuseOrAdmitVisitors()
    {
        var visitor = new ChatVisitor(_site);
        visitor.Ask("VISIT");
        try
        {
            // Both VISIT and WAIT are refused after this Deny rule, so one of its '|'-separated
            // expressions matches the test client's address.
            Sql("INSERT INTO SupportRule (Category, Mode, Expression, Sort) VALUES ('IPRule', 'Deny', '10.0.0.1|127.', 2)");
            Assert.Equal("ERROR:BLOCKED", visitor.Ask("VISIT"));
            Assert.Equal("ERROR:BLOCKED", visitor.Ask("WAIT"));
            // The READY below shows that this Allow, sorted at 1, admits the visitor ahead of the
            // Deny sorted at 2.
            Sql("INSERT INTO SupportRule (Category, Mode, Expression, Sort) VALUES ('IPRule', 'Allow', '127.0.0.0-127.0.0.9', 1)");
            Assert.StartsWith("READY:", visitor.Ask("VISIT"));
            // The visitor is still admitted after a Deny sorted at 0 whose expression begins with
            // a negated address.
            Sql("INSERT INTO SupportRule (Category, Mode, Expression, Sort) VALUES ('IPRule', 'Deny', '!127.0.0.1|127.0.0.*', 0)");
            Assert.StartsWith("READY:", visitor.Ask("VISIT"));
        }
        finally
        {
            // Runs even if an assert fails, so no rule left behind blocks visitors in other tests.
            Sql("DELETE FROM SupportRule");
        }
    }

    [Fact]
    public void WrongRequestsAreAnswered()
    {
        var request = (HttpWebRequest)WebRequest.Create(_site.Url("/livechat2/ChatAjax.ashx?PLACE=SupportAgent"));
        // HttpWebRequest throws WebException on an error status, and the 500 response is read from
        // the exception.
        var error = Assert.Throws<WebException>(() => request.GetResponse());
        var response = (HttpWebResponse)error.Response;
        Assert.Equal(500, (int)response.StatusCode);
        Assert.Equal("error Invalid Request!", SiteProcess.Text(response));

        // An unknown session place gives NOPLACE, a guest without sign-in at the agent place gives
        // NOTLOGIN, and syncing without a prior Connect gives DISCONNECT.
        Assert.Equal("NOPLACE", new ChatProtocolClient(_site, "SupportSession:Guest:nobody", _admin).Connect());
        Assert.Equal("NOTLOGIN", new ChatProtocolClient(_site, "SupportAgent", new CookieContainer(), "Gus").Connect());
        Assert.Equal("DISCONNECT", new ChatProtocolClient(_site, "SupportAgent", _admin).Sync());
    }

    [Fact]
    public void GuestsOfALobbySeeEachOther()
    {
        // Each guest gets a fresh cookie container, so only the guest name identifies it; USER
        // items carry the name at index 3, and lobby MESSAGE items carry the sender name at index
        // 4.
        var ann = new ChatProtocolClient(_site, "Lobby-7", new CookieContainer(), "Ann");
        var bob = new ChatProtocolClient(_site, "Lobby-7", new CookieContainer(), "Bob");
        Assert.Equal("READY", ann.Connect());
        Assert.Equal("READY", bob.Connect());
        ann.WaitFor("USER", "ADDED", u => u[3] == "Bob");
        bob.Sync(Command("MESSAGE", "hi all", null));
        ann.WaitFor("MESSAGE", "NEW", m => m[4] == "Bob" && m[7] == "hi all");
        bob.Disconnect();
        ann.WaitFor("USER", "REMOVED", u => u[3] == "Bob");
    }

    [Fact]
    public void AnAdministratorKeepsTheDepartments()
    {
        var agent = OnlineAgent();
        // The three commands go in one Sync; the unknown user yields a COMMAND_RETURN error while
        // the department and the admin are still added.
        agent.Sync(Command("NEWDEPARTMENT", "Sales"), Command("ADDAGENT", "Sales", "admin"), Command("ADDAGENT", "Sales", "nobody"));
        agent.WaitFor("RAWSTCMSG", "COMMAND_RETURN", r => r[2] == "MESSAGE_ADDAGENT_NOUSER");
        agent.WaitFor("RAWSTCMSG", "LSDEPARTMENTTREE", t => t[2].Contains("name=\"Sales\"><agent userid=\"User:1\" name=\"admin\" />"));
        agent.Sync(Command("RENAMEDEPARTMENT", "Sales", "Sales EU"), Command("REMOVEAGENT", "Sales EU", "User:1"));
        // With its only agent removed, the renamed department appears as a self-closed element.
        agent.WaitFor("RAWSTCMSG", "LSDEPARTMENTTREE", t => t[2].Contains("name=\"Sales EU\" />"));
        agent.Sync(Command("DELETEDEPARTMENT", "Sales EU"));
        agent.WaitFor("RAWSTCMSG", "LSDEPARTMENTTREE", t => !t[2].Contains("Sales"));
    }

    [Fact]
    public void OperatingHoursAndMaximumChatsTakeEffect()
    {
        var agent = OnlineAgent();
        // Setting names end in the day number from DayOfWeek, Sunday being 0.
        string today = "OperatingHoursCheckDay" + (int)DateTime.Now.DayOfWeek, hours = "OperatingHoursValDay" + (int)DateTime.Now.DayOfWeek;
        Sql("INSERT INTO SupportSetting (Name, Value) VALUES ('OperatingHoursEnable', '1'), ('OperatingHoursForceOffline', '1'), ('OperatingHoursSchedule', 'Days')");
        var early = new ChatVisitor(_site);
        early.Ask("WAIT");
        // With hours enabled and forced offline but no entry for today, a waiting visitor is told
        // OFFLINE; the first WAIT of a new visitor only sets its id.
        Assert.Equal("OFFLINE:", early.Ask("WAIT"));
        // Opening today from 00:00 to 23:59:59 lets both visitors below wait.
        Sql("INSERT INTO SupportSetting (Name, Value) VALUES (@p0, '1'), (@p1, '00:00-23:59:59')", today, hours);
        string first = new ChatVisitor(_site).Wait("First", "q"), second = new ChatVisitor(_site).Wait("Second", "q");
        Sql("DELETE FROM SupportSetting WHERE Name LIKE 'OperatingHours%'");

        // With the limit at 1, the first accept succeeds and the second yields the SYSMSG error.
        agent.Sync(Command("SETPUBLICPROPERTY", "MaxNumCustomerChat", "1"), Command("ACCEPTCUSTOMER", first), Command("ACCEPTCUSTOMER", second));
        Assert.Contains("maximum number of chats (1)", agent.WaitFor("SYSMSG", "ERROR")[2]);
        // The property is stored as a public SupportAgent row for user 1.
        Assert.Equal("1", Sql("SELECT Value FROM SupportAgent WHERE UserId=1 AND IsPublic=1 AND Name='MaxNumCustomerChat'"));
        // Clears the limit again.
        agent.Sync(Command("SETPUBLICPROPERTY", "MaxNumCustomerChat", null));
    }
}
