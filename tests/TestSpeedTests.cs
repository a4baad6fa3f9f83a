using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

/// <summary>TestSpeed's Form1 runs guest clients in a Lobby place of the site.</summary>
[Collection("Desktop")]
public class TestSpeedTests
{
    [Fact]
    public void ClientsJoinALobbyAndSendThenCountErrorsWhenTheSiteStops()
    {
        TestSpeedForm form;
        using (var site = new InstalledSite())
        {
            form = TestSpeedForm.Open(site.Url("/livechat2/ChatAjax.ashx"));
            form.Add("7", "10");
            // Columns: name, connection, messages sent, items received, users in the lobby, errors, last error.
            var connected = DesktopUi.Until(() => form.Rows().All(r => r[1] == "R" && r[4] == "10") ? form.Rows() : null, "10 clients in Lobby-7");
            Assert.All(connected, r => Assert.StartsWith("7:Name", r[0]));
            DesktopUi.Until(() => form.Rows().Sum(r => int.Parse(r[2])) > 0, "a message sent");
        }
        var failed = DesktopUi.Until(() => form.Rows().All(r => r[1] == "N" && r[5] != "0") ? form.Rows() : null, "errors counted");
        Assert.All(failed, r => Assert.NotEqual("", r[6]));
        form.Close();
    }
}

/// <summary>
/// TestSpeed's Form1 on a UI thread of its own application domain, whose config file is TestSpeed.exe.config with
/// the setting Url (Config.Url) pointing at the site; its buttons clicked and its rows read there.
/// </summary>
public class TestSpeedForm : MarshalByRefObject
{
    TestSpeed.Form1 _form;
    string _config;

    public static TestSpeedForm Open(string url)
    {
        string dir = Path.GetDirectoryName(typeof(TestSpeedForm).Assembly.Location), config = Path.GetTempFileName();
        XDocument doc = XDocument.Load(Path.Combine(dir, "TestSpeed.exe.config"));
        doc.Descendants("add").Single(a => (string)a.Attribute("key") == "Url").SetAttributeValue("value", url);
        doc.Save(config);
        var domain = AppDomain.CreateDomain("TestSpeed", null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = config });
        var form = (TestSpeedForm)domain.CreateInstanceAndUnwrap(typeof(TestSpeedForm).Assembly.FullName, typeof(TestSpeedForm).FullName);
        form.Start(config);
        return form;
    }

    public void Start(string config)
    {
        _config = config;
        DesktopUi.Start(() => Application.Run(new TestSpeed.Form1()));
        _form = DesktopUi.Form<TestSpeed.Form1>();
    }

    /// <summary>Adds count clients of the lobby (Add), then connects them (Connect).</summary>
    public void Add(string lobby, string count)
    {
        DesktopUi.On(_form, () =>
        {
            DesktopUi.Find<TextBox>(_form, "textBox1").Text = lobby;
            DesktopUi.Find<TextBox>(_form, "textBox2").Text = count;
            DesktopUi.Find<Button>(_form, "buttonAdd").PerformClick();
            DesktopUi.Find<Button>(_form, "buttonKeep").PerformClick();
        });
    }

    /// <summary>The rows' texts after Update UI.</summary>
    public string[][] Rows()
    {
        return DesktopUi.On(_form, () =>
        {
            DesktopUi.Find<Button>(_form, "buttonUpdateUI").PerformClick();
            return DesktopUi.Find<ListView>(_form, "listView1").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        });
    }

    public void Close()
    {
        DesktopUi.On(_form, _form.Close);
        File.Delete(_config);
    }
}
