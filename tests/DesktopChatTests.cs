/*
 * Drives the desktop agent client inside the test process against the installed site. DesktopUi
 * starts the app and signs in through its login form, every read or change of a control goes
 * through DesktopUi.On, and DesktopUi.Until polls a condition until it yields a value. Visitors
 * are played by ChatVisitor over HTTP and, once in a chat, by ChatProtocolClient, whose Sync sends
 * a protocol message and WaitFor waits for a matching one. The helpers find the HTML buttons the
 * client draws in its tables by the visitor id and command in their onclick text. Each test stops
 * the client and restores the working directory in finally, and the Desktop collection keeps these
 * tests from running in parallel with others in it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using mshtml;
using Newtonsoft.Json.Linq;
using SydeLio;
using SydeLio.Controls;
using Xunit;

/// <summary>In the desktop client, an agent takes a waiting visitor from the queue and chats, invites a browsing visitor, transfers a chat.</summary>
[Collection("Desktop")]
public class DesktopChatTests : IClassFixture<InstalledSite>
{
    /// <summary>
    /// Shared by every test in this class, so agents and departments made by one test remain for
    /// the later ones.
    /// </summary>
    readonly InstalledSite _site;
    public DesktopChatTests(InstalledSite site) { _site = site; }

    /// <summary>
    /// Reads the rendered text of an HtmlControl from its MSHTML document body; transcript, panel
    /// and details checks search this text.
    /// </summary>
    static string Text(HtmlControl html)
    {
        // A control that has not made its document yet shows nothing.
        return html.Document == null ? "" : ((DispHTMLDocument)html.Document).body.innerText;
    }

    [Fact]
    public void AgentAcceptsAWaitingVisitorFromTheQueueAndTheyChat()
    {
        // Saved so the finally block can put the working directory back once the client has
        // stopped.
        string cwd = Environment.CurrentDirectory;
        DesktopUi.Start(MyApp.Run);
        try
        {
            DesktopUi.SignIn(_site, DesktopUi.Form<LoginForm>(), "admin", "secret");
            var main = DesktopUi.Form<MainForm>();
            var queue = DesktopUi.Part<MyVisitorQueue>(main);
            var visitor = new ChatVisitor(_site);
            // Puts a visitor in the waiting queue with a name and question and returns its id.
            string id = visitor.Wait("Vera", "Hello?");

            // The row's Accept button (its onclick calls the queue's ItemCommand).
            DesktopUi.On(main, RowButton(main, queue, id, "accept").click);
            // Once accepted, the visitor's WAIT poll answers READY followed by the chat channel
            // name; for id 42 that is "READY:SupportSession:42".
            DesktopUi.Until(() => visitor.Ask("WAIT", "&Name=Vera") == "READY:SupportSession:" + id, "the visitor's chat");

            // The visitor joins the chat channel with its own cookies and name.
            var vera = new ChatProtocolClient(_site, "SupportSession:" + id, visitor.Cookies, "Vera");
            Assert.Equal("READY", vera.Connect());
            ChannelMsg chat = ChatTab(main, id);
            // The chat tab holds exactly one HtmlControl, the transcript; Single throws if there
            // is none or more than one.
            HtmlControl transcript = DesktopUi.On(chat, () => DesktopUi.Descendants(chat).OfType<HtmlControl>().Single());
            // Protocol messages are arrays with the command first; the test leaves the other
            // positions null.
            vera.Sync(new[] { "TYPING", null, null });
            // The typing label has to be visible and begin with the visitor's name.
            DesktopUi.Until(() => DesktopUi.On(chat, () => DesktopUi.Find<Label>(chat, "labelTypingUsers").Visible && DesktopUi.Find<Label>(chat, "labelTypingUsers").Text.StartsWith("Vera")), "Vera is typing");
            vera.Sync(new[] { "MESSAGE", null, null, "Hello from Vera", null });
            DesktopUi.Until(() => DesktopUi.On(chat, () => Text(transcript).Contains("Hello from Vera")), "Vera's message");

            DesktopUi.On(chat, () =>
            {
                // The message input is the only TextBox under the chat's HtmlBox.
                DesktopUi.Descendants(chat.HtmlBox).OfType<TextBox>().Single().Text = "Hello Vera";
                DesktopUi.Find<Button>(chat, "buttonSend").PerformClick();
            });
            // The agent's text arrives as a NEW MESSAGE whose field 3 is the admin's id User:1 and
            // field 7 the text.
            vera.WaitFor("MESSAGE", "NEW", m => m[3] == "User:1" && m[7] == "Hello Vera");

            // A file the agent sends reaches the visitor as a link; one the chat does not take gives the types it takes, in the transcript.
            string file = Path.Combine(Path.GetTempPath(), "desktop-notes.txt"), tool = Path.ChangeExtension(file, ".exe");
            // Two files with the same base name: a .txt and an .exe.
            File.WriteAllText(file, "notes");
            File.WriteAllText(tool, "tool");
            DesktopUi.On(chat, () => chat.Client.OperatorSendFile(file));
            // The sent file arrives as a FILE message whose field 7 is the file name and field 8 a
            // link through DownloadFile.ashx.
            Assert.Contains("DownloadFile.ashx", vera.WaitFor("MESSAGE", "NEW", m => m[2] == "FILE" && m[7] == "desktop-notes.txt")[8]);
            DesktopUi.On(chat, () => chat.Client.OperatorSendFile(tool));
            DesktopUi.Until(() => DesktopUi.On(chat, () => Text(transcript).Contains("Allowed file types: txt,pdf")), "the refused file");
            // The refused file must not also produce the sent notice.
            Assert.DoesNotContain("The file was sent.", DesktopUi.On(chat, () => Text(transcript)));

            // The visitor's panel, and the details window from the current visitors' Details button, show the visitor's fields
            // (the templates filled through _set_property).
            var panel = DesktopUi.Part<MySupportPanel>(main);
            // The panel's fields render as label and value with no separator, so the question
            // label followed by the question reads as one run of text.
            DesktopUi.Until(() => DesktopUi.On(panel, () => Text(DesktopUi.Descendants(panel).OfType<HtmlControl>().First()).Contains("QuestionHello?")), "the visitor's panel");
            // Its log tab lists the visitor's chats: this one, started today (CustomerLognote).
            DesktopUi.On(panel, () => { var tabs = DesktopUi.Find<TabControl>(panel, "tabControl1"); tabs.SelectedTab = tabs.TabPages["lognotePage"]; });
            // The log tab's table; Single throws unless exactly one TableControl is under the log
            // part.
            var log = DesktopUi.Descendants(DesktopUi.Part<CustomerLognote>(panel)).OfType<TableControl>().Single();
            // A log row shows "Duration" directly followed by today's date in yy-MM-dd form and a
            // space.
            DesktopUi.Until(() => DesktopUi.On(panel, () => log.Document.body.innerText.Contains("Duration" + DateTime.Now.ToString("yy-MM-dd "))), "Vera's chat in the log");
            // The current visitors' row text begins with the visitor name run together with its
            // status.
            VisitorButton(main, "VeraSERVICE", id, "details");
            var details = DesktopUi.Form<CustomerDetailsForm>();
            // The details window lists the DisplayName label run together with the visitor's name.
            DesktopUi.Until(() => DesktopUi.On(details, () => Text(DesktopUi.Find<HtmlControl>(details, "hc_info")).Contains("DisplayNameVera")), "the details");
            DesktopUi.On(details, details.Close);

            // Stop must report true on the normal path; the call in finally also covers a failing
            // path and its result is ignored there.
            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
        }
    }

    [Fact]
    public void AnAgentInNoDepartmentFindsHerChatInTheChatRecords()
    {
        // An agent created in no department; the service reply is not checked.
        _site.CustomerService(_site.SignIn("admin", "secret"), "CreateAgent", "[\"dora\",\"pw\",\"Dora\",false,\"dora@example.com\"]");
        string cwd = Environment.CurrentDirectory;
        DesktopUi.Start(MyApp.Run);
        try
        {
            DesktopUi.SignIn(_site, DesktopUi.Form<LoginForm>(), "dora", "pw");
            var main = DesktopUi.Form<MainForm>();
            var visitor = new ChatVisitor(_site);
            string id = visitor.Wait("Quinn", "Hello Dora?");
            // The new agent accepts the visitor from the queue through the row's accept button.
            DesktopUi.On(main, RowButton(main, DesktopUi.Part<MyVisitorQueue>(main), id, "accept").click);
            DesktopUi.Until(() => visitor.Ask("WAIT", "&Name=Quinn") == "READY:SupportSession:" + id, "Quinn's chat");

            // Opens the chat records window through the main menu item of that name.
            DesktopUi.Menu(main, "viewSessionsToolStripMenuItem");
            var form = DesktopUi.Form<SydeLio.Forms.SessionsForm>();
            var table = DesktopUi.Part<TableControl>(form);
            // The search is started only once the department list has a selected item.
            DesktopUi.Until(() => DesktopUi.On(form, () => DesktopUi.Find<ComboBox>(form, "departmentList").SelectedItem != null), "the department list");
            DesktopUi.On(form, DesktopUi.Find<Button>(form, "searchButton").PerformClick);
            // The records must list the visitor's chat even though this agent belongs to no
            // department.
            DesktopUi.Until(() => DesktopUi.On(form, () => table.Document.body.innerText.Contains("Quinn")), "Dora's chat in the records");
            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
        }
    }

    /// <summary>The connected chat tab with this visitor in it (a chat left from another test may be open too).</summary>
    static ChannelMsg ChatTab(MainForm main, string visitorId)
    {
        // Skips the app's own client and takes the first connected chat client that knows this
        // visitor id, waiting until such a tab exists.
        return DesktopUi.Until(() => DesktopUi.On(main, () => DesktopUi.Descendants(main).OfType<ChannelMsg>()
            .FirstOrDefault(c => c.Client != MyApp.AppClient && c.Client.IsConnected() && c.Client.FindUser(visitorId) != null)), "the chat tab");
    }

    /// <summary>Clicks the current visitors' row that starts with this text, then its button of this command (it may open a dialog).</summary>
    static void VisitorButton(MainForm main, string rowText, string visitorId, string command)
    {
        var list = DesktopUi.Part<MyCustomerList>(main);
        var visitors = (IHTMLDocument3)DesktopUi.Descendants(list).OfType<TableControl>().Single().Document;
        // Waits for the first table row whose text starts with rowText; clicking it selects the
        // row before its button is looked up.
        IHTMLElement row = DesktopUi.Until(() => DesktopUi.On(main, () => visitors.getElementsByTagName("TR").Cast<IHTMLElement>().FirstOrDefault(r => r.innerText.StartsWith(rowText))), rowText);
        DesktopUi.On(main, row.click);
        IHTMLElement button = RowButton(main, list, visitorId, command);
        // BeginInvoke posts the click instead of waiting on it, so a modal dialog the button opens
        // does not block the test thread.
        DesktopUi.On(main, () => main.BeginInvoke((Action)button.click));
    }

    /// <summary>The button of this visitor and command in the control's table (its onclick calls the control's ItemCommand), once there.</summary>
    static IHTMLElement RowButton(MainForm main, Control part, string visitorId, string command)
    {
        // The table's document is read as IHTMLDocument3 for getElementsByTagName.
        var table = (IHTMLDocument3)DesktopUi.Descendants(part).OfType<TableControl>().Single().Document;
        // Matches a button whose onclick text holds the quoted id and command pair; for id 7 and
        // command accept it looks for '7','accept'. Convert.ToString turns a missing attribute
        // into an empty string, and Until retries until the table has drawn the button.
        return DesktopUi.Until(() => DesktopUi.On(main, () => table.getElementsByTagName("BUTTON").Cast<IHTMLElement>()
            .FirstOrDefault(b => Convert.ToString(b.getAttribute("onclick")).Contains("'" + visitorId + "','" + command + "'"))), command);
    }

    /// <summary>Presses OK in the message box (or dialog) of this title; its text.</summary>
    static string PressOK(string title)
    {
        // Finds the open form with this title; an empty title is used for the untitled
        // confirmation box.
        Form box = DesktopUi.Form<Form>(title);
        return DesktopUi.On(box, () =>
        {
            // The text is read through the private field msgbox_text before OK is pressed; a form
            // without that field gives null.
            var text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            string said = text == null ? null : (string)text.GetValue(box);
            DesktopUi.Descendants(box).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            return said;
        });
    }

    /// <summary>Clicks a tool bar button of the chat's input box (it may open a dialog).</summary>
    static void ToolBarClick(ChannelMsg chat, string text)
    {
        // Posted through BeginInvoke for the same reason as in VisitorButton; Single throws unless
        // exactly one toolbar item has this text.
        DesktopUi.On(chat, () => chat.BeginInvoke((Action)chat.HtmlBox.ToolBar.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick));
    }

    [Fact]
    public void AgentInvitesABrowsingVisitorThenSendsACannedTextABuzzAndTheTranscriptByMail()
    {
        string cwd = Environment.CurrentDirectory;
        // The canned texts file goes next to the app assembly; %%USER%% and %%OPERATOR%% in the
        // greet message are filled with the visitor's and the agent's names, and finally deletes
        // the file.
        string canned = Path.Combine(Path.GetDirectoryName(typeof(MyApp).Assembly.Location), "canned.xml");
        File.WriteAllText(canned, "<cm><folder name='Hello'><msg name='greet'>Hi %%USER%%, %%OPERATOR%% here</msg></folder></cm>");
        // The SMTP sink from SettingsTests lives across the whole try block and collects the mail
        // sent by the site.
        using (var sink = new SettingsTests.SmtpSink())
        try
        {
            // Points the site's SMTP settings at the sink's local port so the transcript mail can
            // be caught.
            _site.Ajax("/dashboard/config_smtp.ascx", "*", "SaveConfig",
                "[{\"SS_SmtpServerName\":\"127.0.0.1\",\"SS_SmtpServerPort\":\"" + sink.Port + "\",\"SS_SmtpMailUsername\":\"u\",\"SS_SmtpMailPassword\":\"p\",\"SS_SmtpMailAddress\":\"owner@example.com\"}]", _site.SignIn("admin", "secret"));
            DesktopUi.Start(MyApp.Run);
            DesktopUi.SignIn(_site, DesktopUi.Form<LoginForm>(), "admin", "secret");
            var main = DesktopUi.Form<MainForm>();
            var visitor = new ChatVisitor(_site);
            visitor.Ask("VISIT", "&Name=Ivy");
            // The id is whatever follows "READY:" in the second VISIT reply, so "READY:9" gives
            // "9".
            string id = visitor.Ask("VISIT", "&Name=Ivy").Substring("READY:".Length);

            // The current visitors' row, its Invite button, the invitation text asked for (MyApp.DoInviteCustomer).
            VisitorButton(main, "IvyVISIT", id, "invite");
            var prompt = DesktopUi.Form<PromptForm>("Chat Invitation");
            DesktopUi.On(prompt, () => prompt.Value = "May I help you?");
            PressOK("Chat Invitation");
            // Polls VISIT until an answer starts with INVITE: and returns that answer, whose rest
            // is the text typed into the prompt.
            Assert.Equal("INVITE:May I help you?", DesktopUi.Until(() => visitor.Ask("VISIT", "&Name=Ivy") is var answer && answer.StartsWith("INVITE:") ? answer : null, "the invitation"));
            // Accepting the invitation answers with the chat channel name for this visitor id.
            Assert.Equal("READY:SupportSession:" + id, visitor.Ask("ACCEPT"));

            var ivy = new ChatProtocolClient(_site, "SupportSession:" + id, visitor.Cookies, "Ivy");
            Assert.Equal("READY", ivy.Connect());
            ChannelMsg chat = ChatTab(main, id);

            // "/greet" sends the canned text of that name, with the visitor's and the agent's names.
            string me = DesktopUi.On(main, () => MyApp.AppClient.MyInfo.DisplayName);
            DesktopUi.On(chat, () =>
            {
                DesktopUi.Descendants(chat.HtmlBox).OfType<TextBox>().Single().Text = "/greet";
                DesktopUi.Find<Button>(chat, "buttonSend").PerformClick();
            });
            // Field 8 of the visitor's message holds the canned text with both names filled in.
            ivy.WaitFor("MESSAGE", "NEW", m => m[8] == "Hi Ivy, " + me + " here");
            // An emotion from the panel goes into the input box and out in the messages' notation.
            ToolBarClick(chat, "Insert Emotions");
            // Waits for an emotion panel that is visible after the toolbar click.
            var emotions = DesktopUi.Until(() => DesktopUi.On(chat, () => DesktopUi.Descendants(chat).OfType<EmotionPanel>().FirstOrDefault(p => p.Visible)), "the emotions");
            DesktopUi.On(chat, () =>
            {
                // OnClick is protected, so it is invoked by reflection on the panel's first
                // emotion to act as a click, which puts its notation into the input box.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(emotions.Controls[0], new object[] { EventArgs.Empty });
                DesktopUi.Find<Button>(chat, "buttonSend").PerformClick();
            });
            ivy.WaitFor("MESSAGE", "NEW", m => m[8] != null && m[8].Contains("[Emotion=blank.png]"));
            ToolBarClick(chat, "Nudge");
            PressOK("Nudge");
            // The nudge asks for confirmation in a box titled Nudge and reaches the visitor as an
            // EMOTION message whose field 7 is BUZZ.
            ivy.WaitFor("MESSAGE", "NEW", m => m[2] == "EMOTION" && m[7] == "BUZZ");

            // The transcript by mail, to the address asked for.
            DesktopUi.Until(() => DesktopUi.On(chat, () => chat.HtmlBox.ToolBar.Items.Cast<ToolStripItem>().Any(i => i.Text == "Email chat transcript")), "the mail button");
            ToolBarClick(chat, "Email chat transcript");
            var mailTo = DesktopUi.Form<PromptForm>("Send Mail");
            DesktopUi.On(mailTo, () => mailTo.Value = "ivy@example.com");
            PressOK("Send Mail");
            // After sending, an untitled box confirms the transcript mail.
            Assert.Equal("The chat transcript has been sent.", PressOK(""));
            string mail;
            // Waits for a mail caught by the sink, with 30000 as the timeout.
            Assert.True(sink.Messages.TryTake(out mail, 30000));
            // The recipient in the SMTP exchange is the address typed into the prompt, and the
            // mail names the visitor in its transcript heading.
            Assert.Contains("RCPT TO:<ivy@example.com>", mail);
            Assert.Contains("Chat transcript: Ivy", mail);

            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
            File.Delete(canned);
        }
    }

    [Fact]
    public void AcceptFirstPassesOverAnIgnoredVisitorTheBalloonAcceptsAndBlockOpensTheBanDialog()
    {
        string cwd = Environment.CurrentDirectory;
        DesktopUi.Start(MyApp.Run);
        try
        {
            DesktopUi.SignIn(_site, DesktopUi.Form<LoginForm>(), "admin", "secret");
            var main = DesktopUi.Form<MainForm>();
            var ida = new ChatVisitor(_site);
            ida.Ask("VISIT", "&Name=Ida");
            string id = ida.Ask("VISIT", "&Name=Ida").Substring("READY:".Length);

            // Ida's Ignore button in the current visitors, and the ignore dialog.
            VisitorButton(main, "IdaVISIT", id, "ignore");
            // Ticking checkboxID and pressing OK in the ignore dialog ignores this visitor.
            var dialog = DesktopUi.Form<SydeLio.Forms.IgnoreForm>();
            DesktopUi.On(dialog, () =>
            {
                DesktopUi.Find<CheckBox>(dialog, "checkboxID").Checked = true;
                DesktopUi.Find<Button>(dialog, "buttonOK").PerformClick();
            });

            // Ida waits first, then Max; "accept first" takes Max.
            ida.Ask("WAIT", "&Name=Ida&Question=Hi");
            var max = new ChatVisitor(_site);
            string maxId = max.Wait("Max", "Hello");
            var queue = DesktopUi.Part<MyVisitorQueue>(main);
            // Waits until the client knows the second visitor and the Accept First button is
            // enabled.
            DesktopUi.Until(() => DesktopUi.On(main, () => MyApp.AppClient.FindCustomer(maxId) != null && queue.Controls.Find("buttonAcceptFirst", true).Single().Enabled), "Max waits");
            DesktopUi.On(main, () => DesktopUi.Find<Button>(queue, "buttonAcceptFirst").PerformClick());
            DesktopUi.Until(() => max.Ask("WAIT", "&Name=Max") == "READY:SupportSession:" + maxId, "Max's chat");
            // Accept First took the second visitor; the ignored one is still waiting.
            Assert.Equal("WAIT", DesktopUi.On(main, () => MyApp.AppClient.FindCustomer(id).Status));

            // Nia waits: the balloon names her, and its Accept takes her.
            var nia = new ChatVisitor(_site);
            string niaId = nia.Wait("Nia", "Hi");
            // The balloon is any visible open form with a label starting with the visitor's name
            // and a space, and a visible Accept button.
            Button balloon = DesktopUi.Until(() => DesktopUi.On(main, () => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Controls.OfType<Label>().Any(l => l.Text.StartsWith("Nia ")))
                .SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Visible && b.Text == "Accept")), "Nia's balloon");
            DesktopUi.On(main, balloon.PerformClick);
            DesktopUi.Until(() => nia.Ask("WAIT", "&Name=Nia") == "READY:SupportSession:" + niaId, "Nia's chat");

            // Ida's Block button opens the ban page in a browser window (Mono's WebBrowser here has no engine to show it).
            IHTMLElement block = RowButton(main, queue, id, "block");
            // Posted through BeginInvoke since the ban window opens from this click.
            DesktopUi.On(main, () => main.BeginInvoke((Action)block.click));
            // The ban window's title names the visitor's address.
            Form ban = DesktopUi.Form<Form>("Ban 127.0.0.1");
            // Only checks that the window hosts a WebBrowser control.
            Assert.True(DesktopUi.On(ban, () => DesktopUi.Descendants(ban).OfType<WebBrowser>().Any()));
            DesktopUi.On(ban, ban.Close);

            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
        }
    }

    [Fact]
    public void AgentTransfersAChatFromTheAgentTreeAndIsInvitedBack()
    {
        var admin = _site.SignIn("admin", "secret");
        // The second agent's id as the protocol writes it: UserId 5 gives "User:5", and
        // Substring(5) below strips the five-character prefix back to "5".
        string tess = "User:" + JObject.Parse(_site.CustomerService(admin, "CreateAgent", "[\"tess\",\"pw\",\"Tess\",false,\"\"]"))["ReturnValue"]["UserId"];
        _site.CustomerService(admin, "AddDepartment", "[\"Support\"]");
        int support = (int)JObject.Parse(_site.CustomerService(admin, "LoadDepartments", "[]"))["ReturnValue"].Single(d => (string)d["Name"] == "Support")["DepartmentId"];
        // The admin, User:1, and the second agent both join the Support department.
        _site.CustomerService(admin, "AddDepartmentAgent", "[" + support + ",1]");
        _site.CustomerService(admin, "AddDepartmentAgent", "[" + support + "," + tess.Substring(5) + "]");
        // The second agent is a protocol client on the SupportAgent channel rather than a second
        // desktop client.
        var other = new ChatProtocolClient(_site, "SupportAgent", _site.SignIn("tess", "pw"));
        Assert.Equal("READY", other.Connect());

        string cwd = Environment.CurrentDirectory;
        DesktopUi.Start(MyApp.Run);
        try
        {
            DesktopUi.SignIn(_site, DesktopUi.Form<LoginForm>(), "admin", "secret");
            var main = DesktopUi.Form<MainForm>();
            // Waits for the TreeView inside the agent tree part of the main form.
            TreeView tree = DesktopUi.Until(() => DesktopUi.On(main, () => DesktopUi.Descendants(main).OfType<MyAgentTree>().SelectMany(DesktopUi.Descendants).OfType<TreeView>().FirstOrDefault()), "agent tree");
            string id = new ChatVisitor(_site).Wait("Una", "Transfer me");
            DesktopUi.Until(() => DesktopUi.On(main, () => MyApp.AppClient.FindCustomer(id) != null), "Una waits");
            // Accepts the visitor through the app's own method instead of a queue button.
            DesktopUi.On(main, () => MyApp.DoAcceptCustomer(id));
            // Looks two levels below the top nodes for the agent node whose XmlElement tag has
            // this userid, then among its children for the node whose ChatCustomer tag has the
            // visitor's id; null if none.
            Func<string, TreeNode> unaUnder = agent => DesktopUi.On(tree, () => tree.Nodes.Cast<TreeNode>().SelectMany(d => d.Nodes.Cast<TreeNode>())
                .Where(a => a.Tag is XmlElement && ((XmlElement)a.Tag).GetAttribute("userid") == agent).SelectMany(a => a.Nodes.Cast<TreeNode>())
                .FirstOrDefault(c => c.Tag is ChatCustomer && ((ChatCustomer)c.Tag).UserId == id));
            TreeNode una = DesktopUi.Until(() => unaUnder("User:1"), "Una under the agent");

            // The visitor's menu in the tree: Transfer to > Tess.
            DesktopUi.On(tree, () =>
            {
                tree.SelectedNode = una;
                // The node's context menu is shown before its Transfer to item is used, and closed
                // afterwards.
                una.ContextMenuStrip.Show(tree, Point.Empty);
                var transfer = (ToolStripMenuItem)una.ContextMenuStrip.Items["transferToolStripMenuItem"];
                transfer.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Tess").PerformClick();
                una.ContextMenuStrip.Close();
            });
            // The second agent is offered the chat as an ITEM ADDED of kind GOSESSION whose field
            // 5 is the visitor id.
            string[] item = other.WaitFor("ITEM", "ADDED", m => m[2] == "GOSESSION" && m[5] == id);
            // Fields 3, 7 and 9 give the sending agent, the receiving agent and "1".
            Assert.Equal(new[] { "User:1", tess, "1" }, new[] { item[3], item[7], item[9] });
            // Answers the offer by its field 4 with "1"; the visitor then moves under the second
            // agent and no longer appears under the admin.
            other.Sync(new[] { "ANSWERGOSESSION", null, null, item[4], "1" });
            DesktopUi.Until(() => unaUnder(tess), "Una under Tess");
            Assert.Null(unaUnder("User:1"));

            // Tess invites this agent to help: the client asks, and answers the invitation.
            other.Sync(new[] { "GOSESSION", null, null, id, "User:1", "INVITE" });
            Assert.Equal("Tess is inviting you to help Una.", PressOK("Invite"));
            // The client's answer shows up as a new GOSESSION item with field 9 "0"; its field 4
            // id is then seen removed.
            string guid = other.WaitFor("ITEM", "ADDED", m => m[2] == "GOSESSION" && m[9] == "0")[4];
            other.WaitFor("ITEM", "REMOVED", m => m[4] == guid);

            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
        }
    }
}
