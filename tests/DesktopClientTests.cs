using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using SydeLio;
using SydeLio.Controls;
using Xunit;

/// <summary>
/// The desktop client's forms in this process, on a WinForms (STA) thread that pumps AsyncManager as the
/// program's Main does; the display is test.sh's Xvfb. One such thread at a time (AsyncManager is one per process).
/// </summary>
public static class DesktopUi
{
    static bool _initialized;
    static Thread _last;

    /// <summary>
    /// Runs body on a new UI thread with the AsyncManager pump; the thread ends with body. The last such
    /// thread ends first: while it runs, its pump would take the new thread's work. One that still runs
    /// after 10 s (a main loop whose window is gone waits for a quit message that never comes) is aborted.
    /// </summary>
    public static Thread Start(Action body)
    {
        lock (typeof(DesktopUi))
            if (!_initialized) { AsyncManager.Initialize(); _initialized = true; }
        if (_last != null && !_last.Join(10000)) { Console.WriteLine("the last desktop UI thread did not end: aborted"); _last.Abort(); _last.Join(10000); }
        var thread = new Thread(() => { SydeLio.Program.StartAsyncPump(); body(); }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return _last = thread;
    }

    /// <summary>Polls (30 s at most) until the value is not null/false.</summary>
    public static T Until<T>(Func<T> value, string what)
    {
        for (int i = 0; i < 300; i++)
        {
            T v = default(T);
            try { v = value(); } catch (InvalidOperationException) { }
            if (v != null && !v.Equals(false)) return v;
            Thread.Sleep(100);
        }
        throw new TimeoutException(what);
    }

    /// <summary>The open form of this type (and title), once shown.</summary>
    public static T Form<T>(string title = null) where T : Form
    {
        return Until(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated && f.Visible && (title == null || f.Text == title)), typeof(T).Name);
    }

    /// <summary>Runs on the control's UI thread; what it gives.</summary>
    public static T On<T>(Control control, Func<T> action) { return (T)control.Invoke(action); }

    public static void On(Control control, Action action) { control.Invoke(action); }

    public static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
    {
        return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }

    public static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true).Single(); }

    /// <summary>Fills LoginForm (the site's address, user, password, status Online) and clicks Login.</summary>
    public static void SignIn(SiteProcess site, LoginForm login, string user, string password)
    {
        // Queued after the form's own start-up (FirstInit fills the fields with the saved account).
        On(login, () => AsyncManager.AddCallback(() =>
        {
            Find<TextBox>(login, "tb_url").Text = site.Url("/");
            Find<TextBox>(login, "textBox1").Text = user;
            Find<TextBox>(login, "textBox2").Text = password;
            Find<ComboBox>(login, "comboBox1").SelectedIndex = 0;
            login.BeginInvoke((Action)Find<Button>(login, "button1").PerformClick);
        }));
    }

    /// <summary>
    /// Ends the message loops of the open forms until none is left (30 s at most), so the UI thread ends,
    /// whether its test passed or not: modal forms are closed first, one loop at a time, as ending the
    /// thread's loop from a modal one would leave the main loop waiting for a quit that never comes.
    /// </summary>
    public static bool Stop()
    {
        for (int i = 0; i < 30; i++)
        {
            Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
            if (forms.Length == 0) return true;
            Form[] modal = forms.Where(f => f.Modal).ToArray();
            foreach (Form form in modal.Length > 0 ? modal : forms)
                try { form.BeginInvoke(modal.Length > 0 ? (Action)form.Close : Application.ExitThread); } catch (InvalidOperationException) { }
            Thread.Sleep(1000);
        }
        return false;
    }

    /// <summary>Chooses a menu item of the main window (its ToolStripMenuItem's name, or its text); a dialog it opens does not block.</summary>
    public static void Menu(Form main, string name)
    {
        On(main, () =>
        {
            var strip = Descendants(main).OfType<MenuStrip>().First();
            Func<ToolStripItemCollection, ToolStripMenuItem> find = null;
            find = items => items.OfType<ToolStripMenuItem>().Select(i => i.Name == name || i.Text == name ? i : find(i.DropDownItems)).FirstOrDefault(i => i != null);
            main.BeginInvoke((Action)find(strip.Items).PerformClick);
        });
    }

    /// <summary>The control of this type in the form, once there.</summary>
    public static T Part<T>(Control form) where T : Control
    {
        return Until(() => On(form, () => Descendants(form).OfType<T>().FirstOrDefault()), typeof(T).Name);
    }
}

/// <summary>The desktop client's start (MyApp.Run) signs in to the site; its main window; ChatClient.</summary>
[Collection("Desktop")]
public class DesktopClientTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    public DesktopClientTests(InstalledSite site) { _site = site; }

    [Fact]
    public void SignInShowsWrongPasswordThenMainWindowWithAgentTreeAndQueue()
    {
        var admin = _site.SignIn("admin", "secret");
        int bob = (int)JObject.Parse(_site.CustomerService(admin, "CreateAgent", "[\"bob\",\"pw\",\"Bob\",false,\"bob@example.com\"]"))["ReturnValue"]["UserId"];
        _site.CustomerService(admin, "AddDepartment", "[\"Sales\"]");
        int sales = (int)JObject.Parse(_site.CustomerService(admin, "LoadDepartments", "[]"))["ReturnValue"].Single(d => (string)d["Name"] == "Sales")["DepartmentId"];
        _site.CustomerService(admin, "AddDepartmentAgent", "[" + sales + "," + bob + "]");

        // A saved account of the same user, which a sign-in without Remember clears.
        const string account = @"HKEY_CURRENT_USER\Software\LorriVex\SydeLio\Login";
        Microsoft.Win32.Registry.SetValue(account, "UserName", LoginForm.Encrypt("admin"));
        string cwd = Environment.CurrentDirectory;
        DesktopUi.Start(MyApp.Run);
        try
        {
            var login = DesktopUi.Form<LoginForm>();
            DesktopUi.SignIn(_site, login, "admin", "wrong");
            Form box = DesktopUi.Form<Form>("Login failed");
            string text = DesktopUi.On(box, () => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            Assert.Equal("You have entered an invalid password.", text);
            DesktopUi.On(box, box.Close);

            DesktopUi.SignIn(_site, login, "admin", "secret");
            var main = DesktopUi.Form<MainForm>();
            Assert.Equal("", Microsoft.Win32.Registry.GetValue(account, "UserName", null));
            var tree = DesktopUi.Until(() => DesktopUi.On(main, () => DesktopUi.Descendants(main).OfType<MyAgentTree>().SelectMany(DesktopUi.Descendants).OfType<TreeView>().FirstOrDefault()), "agent tree");
            string nodes = DesktopUi.Until(() => DesktopUi.On(tree, () =>
            {
                TreeNode department = tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Sales");
                return department == null ? null : department.Text + ":" + string.Join(",", department.Nodes.Cast<TreeNode>().Select(n => n.Text));
            }), "Sales in the tree");
            Assert.StartsWith("Sales:Bob", nodes);

            new ChatVisitor(_site).Wait("Vera", "Hello?");
            var queue = DesktopUi.On(main, () => DesktopUi.Descendants(main).OfType<MyVisitorQueue>().Single());
            DesktopUi.Until(() => DesktopUi.On(main, () => DesktopUi.Descendants(queue).OfType<TableControl>().Single().Document.body.innerText.Contains("Vera")), "Vera in the queue");
            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
        }
    }

    /// <summary>The update check at sign-in, Options, the language menu and About.</summary>
    [Fact]
    public void TheUpdateCheckFindsANewReleaseThenOptionsLanguageAndAbout()
    {
        string release = Path.Combine(_site.SiteDir, "App_Data", "ClientUpdate");
        Directory.CreateDirectory(release);
        File.WriteAllText(Path.Combine(release, "version.xml"), "<x version=\"2\"><files /></x>");
        string cwd = Environment.CurrentDirectory, key = @"HKEY_CURRENT_USER\Software\LorriVex\SydeLio";
        object culture = Microsoft.Win32.Registry.GetValue(key, "Culture", "");
        DesktopUi.Start(MyApp.Run);
        try
        {
            DesktopUi.SignIn(_site, DesktopUi.Form<LoginForm>(), "admin", "secret");
            var main = DesktopUi.Form<MainForm>();
            SignedInClient.Answer("Update", "No");

            // Options: a setting saved goes to the site, which sends the agent's settings back.
            DesktopUi.Menu(main, "optionsToolStripMenuItem");
            var options = DesktopUi.Form<OptionsForm>();
            DesktopUi.On(options, () =>
            {
                DesktopUi.Descendants(options).OfType<TextBox>().Single(b => (string)b.Tag == "BalloonTimeoutWaiting").Text = "5000";
                DesktopUi.Descendants(options).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            DesktopUi.Until(() => DesktopUi.On(main, () => MyApp.AppClient.MyInfo.PrivateProperties["BalloonTimeoutWaiting"] == "5000"), "the setting");

            // The language menu lists Languages/en.xml; the choice is kept for the next start.
            DesktopUi.Menu(main, "English");
            SignedInClient.Answer("Language", "OK");
            Assert.Equal("en", Microsoft.Win32.Registry.GetValue(key, "Culture", null));

            DesktopUi.Menu(main, "aboutToolStripMenuItem");
            var about = DesktopUi.Form<AboutForm>();
            Assert.Equal("Version: " + MyApp.Version, DesktopUi.On(about, () => DesktopUi.Find<Label>(about, "lblVersion").Text));
            DesktopUi.On(about, about.Close);
            Assert.True(DesktopUi.Stop());
        }
        finally
        {
            DesktopUi.Stop();
            Environment.CurrentDirectory = cwd;
            Directory.Delete(release, true);
            Microsoft.Win32.Registry.SetValue(key, "Culture", culture ?? "");
        }
    }

    [Fact]
    public void ChatClientGoesOnlineAndSeesAWaitingVisitor()
    {
        var cookies = _site.SignIn("admin", "secret");
        DesktopUi.Start(() => Application.Run(new Form { Text = "agent" }));
        Form host = DesktopUi.Form<Form>("agent");
        ChatClient client = DesktopUi.On(host, () =>
        {
            var c = new ChatClient(_site.Url("/livechat2/ChatAjax.ashx"), "SupportAgent") { CookieContainer = cookies, ConnectAppearOffline = true };
            c.AttachChatEvent("CONNECTION", (name, type, a, b, d) => { if (type == "READY") c.SetOnlineStatus("online"); });
            c.Connect();
            return c;
        });
        DesktopUi.Until(() => DesktopUi.On(host, () => client.MyInfo.Guid != "0" && client.MyInfo.OnlineStatus == "ONLINE"), "ONLINE");

        string id = new ChatVisitor(_site).Wait("Vera", "Hello?");
        ChatCustomer visitor = DesktopUi.Until(() => DesktopUi.On(host, () => client.Customers.FirstOrDefault(c => c.UserId == id && c.Status == "WAIT")), "the visitor waits");
        Assert.Equal(new[] { "Vera", "Hello?" }, new[] { visitor.DisplayName, visitor.Question });
        DesktopUi.On(host, () => { client.Dispose(); host.Close(); });
    }
}
