/*
 * Starts the desktop client on a DesktopUi thread, signs it in as admin through its LoginForm, and
 * waits until it is connected, then drives its records and offline-message forms. Test data is
 * made over HTTP with ChatVisitor and ChatProtocolClient, and each form is read by polling its
 * HTML table with DesktopUi.Until. Every control is touched through DesktopUi.On so the work runs
 * on the client's UI thread. A click that opens a modal dialog or message box is posted with
 * BeginInvoke instead, so the test thread stays free to answer it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using mshtml;
using SydeLio;
using SydeLio.Controls;
using SydeLio.Forms;
using Xunit;

/// <summary>The site, with the desktop client signed in as admin (MyApp.Run through its LoginForm) for a test class.</summary>
public class SignedInClient : InstalledSite, IDisposable
{
    /// <summary>
    /// The client's main window, found once sign-in has shown it; Menu clicks the items of its menu
    /// strip.
    /// </summary>
    public readonly MainForm Main;
    /// <summary>
    /// Kept so Dispose can put the process's working directory back after the client has run.
    /// </summary>
    readonly string _cwd = Environment.CurrentDirectory;

    public SignedInClient()
    {
        // The order matters: the UI thread must run before Form<LoginForm> can find the shown
        // login form, and SignIn queues its input after the form's own start-up.
        DesktopUi.Start(MyApp.Run);
        DesktopUi.SignIn(this, DesktopUi.Form<LoginForm>(), "admin", "secret");
        Main = DesktopUi.Form<MainForm>();
        // A shown MainForm is not yet enough: the wait goes on until AppClient reports a
        // connection and a Guid other than "0", so that tests start with the client online.
        DesktopUi.Until(() => DesktopUi.On(Main, () => MyApp.AppClient.IsConnected() && MyApp.AppClient.MyInfo.Guid != "0"), "signed in");
    }

    public void Menu(string name) { DesktopUi.Menu(Main, name); }

    /// <summary>Answers the open message box (its title) with one of its buttons.</summary>
    public static void Answer(string title, string button)
    {
        // Finds the box by its title, waiting up to 30 s (then TimeoutException), and clicks the
        // first of its buttons with exactly that text.
        Form box = DesktopUi.Form<Form>(title);
        DesktopUi.On(box, () => DesktopUi.Descendants(box).OfType<Button>().First(b => b.Text == button).PerformClick());
    }

    /// <summary>
    /// Hides InstalledSite's Dispose; because the class lists IDisposable again, disposal of the
    /// fixture through that interface reaches this method.
    /// </summary>
    public new void Dispose()
    {
        try
        {
            // Stop sits inside try, so the working directory is restored and the site is disposed
            // even if ending the UI thread throws.
            DesktopUi.Stop();
        }
        finally
        {
            Environment.CurrentDirectory = _cwd;
            base.Dispose();
        }
    }
}

/// <summary>The desktop client's chat records (SessionsForm, SessionList) and offline messages (FeedbacksForm).</summary>
[Collection("Desktop")]
public class DesktopRecordsTests : IClassFixture<SignedInClient>
{
    readonly SignedInClient _site;
    public DesktopRecordsTests(SignedInClient site) { _site = site; }

    /// <summary>
    /// Puts the type first, then two nulls, then the arguments; Command("ACCEPTCUSTOMER", id) gives
    /// ["ACCEPTCUSTOMER", null, null, id].
    /// </summary>
    static string[] Command(string type, params string[] args) { return new[] { type, null, null }.Concat(args).ToArray(); }

    /// <summary>A chat of a visitor with the agent bob over HTTP (the visitor writes text); the visitor's id.</summary>
    string Chat(ChatProtocolClient bob, string name, string text)
    {
        var visitor = new ChatVisitor(_site);
        string id = visitor.Wait(name, "Question of " + name);
        // Bob only accepts after his channel has seen the CUSTOMER UPDATED notice whose fields 5
        // and 11 are this visitor's id and WAIT.
        bob.WaitFor("CUSTOMER", "UPDATED", c => c[5] == id && c[11] == "WAIT");
        bob.Sync(Command("ACCEPTCUSTOMER", id));
        // Once accepted, the visitor's WAIT request answers with its session channel,
        // "SupportSession:" followed by the id, which the next line connects to.
        Assert.Equal("READY:SupportSession:" + id, visitor.Ask("WAIT", "&Name=" + name));
        var chat = new ChatProtocolClient(_site, "SupportSession:" + id, visitor.Cookies, name);
        Assert.Equal("READY", chat.Connect());
        chat.Sync(Command("MESSAGE", text, null));
        chat.Disconnect();
        return id;
    }

    static string Text(TableControl table) { return DesktopUi.On(table, () => table.Document.body.innerText); }

    [Fact]
    public void ChatsShowInTheRecordsByNameOrAllForAnEmptySearchAndOpenWithTheirMessages()
    {
        var admin = _site.SignIn("admin", "secret");
        _site.CustomerService(admin, "CreateAgent", "[\"bob\",\"pw\",\"Bob\",false,\"bob@example.com\"]");
        // Bob is connected so that there is an agent to accept the two chats below.
        var bob = new ChatProtocolClient(_site, "SupportAgent", _site.SignIn("bob", "pw"));
        Assert.Equal("READY", bob.Connect());
        Chat(bob, "Vera", "Hello from Vera");
        Chat(bob, "Walt", "Hello from Walt");

        _site.Menu("viewSessionsToolStripMenuItem");
        var form = DesktopUi.Form<SessionsForm>();
        var table = DesktopUi.Part<TableControl>(form);
        // Searching waits until the agent and department lists are filled.
        DesktopUi.Until(() => DesktopUi.On(form, () => DesktopUi.Find<ComboBox>(form, "departmentList").SelectedItem != null), "the agent and department lists");
        Action<string> search = name => DesktopUi.On(form, () =>
        {
            DesktopUi.Find<TextBox>(form, "customerTextBox").Text = name;
            DesktopUi.Find<Button>(form, "searchButton").PerformClick();
        });
        search("Vera");
        DesktopUi.Until(() => Text(table).Contains("Vera"), "Vera's chat");
        Assert.DoesNotContain("Walt", Text(table));
        // An empty name must list both chats, Vera's and Walt's.
        search("");
        DesktopUi.Until(() => Text(table).Contains("Vera") && Text(table).Contains("Walt"), "every chat of the last 7 days");

        IHTMLElement row = DesktopUi.On(form, () => ((IHTMLDocument3)table.Document).getElementsByTagName("TR").Cast<IHTMLElement>().First(r => r.innerText.Contains("Walt")));
        // Clicking a row of the table replaces the list with that chat's messages and question.
        DesktopUi.On(form, row.click);
        DesktopUi.Until(() => Text(table).Contains("Hello from Walt"), "the chat's messages");
        Assert.Contains("Question of Walt", Text(table));

        Func<string, IHTMLElement> button = text => DesktopUi.On(form, () => ((IHTMLDocument3)table.Document).getElementsByTagName("BUTTON").Cast<IHTMLElement>().First(b => b.innerText == text));
        // Posted rather than invoked: Export opens a modal save dialog, and On's Invoke would not
        // return until that dialog closed.
        form.BeginInvoke((Action)button("Export").click);
        Form save = DesktopUi.Until(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.Modal), "the save dialog");
        string file = Path.Combine(Path.GetTempPath(), "records-" + Guid.NewGuid().ToString("N") + ".html");
        DesktopUi.On(save, () =>
        {
            // The file name goes into the combo box that holds the suggested "chatsession" name; a
            // unique temp path keeps runs apart.
            DesktopUi.Descendants(save).OfType<ComboBox>().Single(c => c.Text.StartsWith("chatsession")).Text = file;
            DesktopUi.Descendants(save).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
        });
        DesktopUi.Until(() => File.Exists(file) && File.ReadAllText(file).Contains("Hello from Walt"), "the exported transcript");
        File.Delete(file);

        // Also posted, since Delete opens the Confirm box that Answer then closes.
        form.BeginInvoke((Action)button("Delete").click);
        SignedInClient.Answer("Confirm", "OK");
        DesktopUi.Until(() => !Text(table).Contains("Walt"), "the chat deleted");
        // The deletion must also reach the site's database, not only the table.
        DesktopUi.Until(() => Convert.ToInt32(ReportsTests.Sql(_site.ConnectionString, "SELECT COUNT(*) FROM SupportSession WHERE DisplayName='Walt'")) == 0, "Walt's chat deleted on the site");
        DesktopUi.On(form, form.Close);
    }

    [Fact]
    public void AnOfflineMessageShowsInTheOfflineMessagesIsMarkedReadAndDeleted()
    {
        var visitor = new ChatVisitor(_site);
        // The visitor's cookies send the offline message as that visitor would.
        string reply = _site.Ajax("/livechat2/ChatAjax2.aspx", "", "SendFeedback",
            "[{\"Name\":\"Olga\",\"Email\":\"olga@example.com\",\"Subject\":\"Prices\",\"Message\":\"Please call me back.\"}]", visitor.Cookies);
        Assert.Contains("\"Ready\":true", reply);

        _site.Menu("viewFeedbacksToolStripMenuItem");
        var form = DesktopUi.Form<FeedbacksForm>();
        var table = DesktopUi.Part<TableControl>(form);
        DesktopUi.Until(() => Text(table).Contains("Prices"), "the offline message");
        Func<string, IHTMLElement> find = text => DesktopUi.On(form, () => ((IHTMLDocument3)table.Document).getElementsByTagName("BUTTON").Cast<IHTMLElement>().FirstOrDefault(b => b.innerText.Contains(text)));
        IHTMLElement row = DesktopUi.On(form, () => ((IHTMLDocument3)table.Document).getElementsByTagName("TR").Cast<IHTMLElement>().First(r => r.innerText.Contains("Prices")));
        DesktopUi.On(form, row.click);
        Assert.Contains("Please call me back.", Text(table));

        // The Mark button only exists once the row is open, so Until waits for it; once clicked,
        // the table shows admin as the reader.
        DesktopUi.On(form, DesktopUi.Until(() => find("Mark"), "Mark as read").click);
        DesktopUi.Until(() => Text(table).Contains("admin"), "read by admin");

        // Posted because Delete opens the Confirm box answered on the next line.
        form.BeginInvoke((Action)DesktopUi.Until(() => find("Delete"), "Delete").click);
        SignedInClient.Answer("Confirm", "OK");
        DesktopUi.Until(() => !Text(table).Contains("Prices"), "the message deleted");
        DesktopUi.On(form, form.Close);
    }
}
