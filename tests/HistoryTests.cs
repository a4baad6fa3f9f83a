/*
 * Tests the chat history dashboard pages, transcript downloads and mailing, and the licence pages
 * on an installed site, using admin cookies signed in for each test. AddChat seeds chats straight
 * into SupportSession and SupportMessage, and the session id it returns drives the transcript
 * URLs. List-page tests post the form back through ReportsTests.PostBack, passing the HTML of the
 * page they post from so that its hidden fields go with the request.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

/// <summary>The chat history (list, export, delete, transcript, transcript by mail) and the licence status.</summary>
public class HistoryTests : IClassFixture<InstalledSite>
{
    const string List = "/dashboard/sessionlist.ascx";
    readonly InstalledSite _site;
    readonly CookieContainer _admin;
    /// <summary>
    /// xUnit builds a new instance for each test, so every test signs in afresh while sharing the
    /// one InstalledSite fixture of the class.
    /// </summary>
    public HistoryTests(InstalledSite site) { _site = site; _admin = site.SignIn("admin", "secret"); }

    object Sql(string sql, params object[] args) { return ReportsTests.Sql(_site.ConnectionString, sql, args); }

    /// <summary>A chat of the customer named that began then, with two messages; its SessionId.</summary>
    int AddChat(DateTime begin, string customer)
    {
        // SCOPE_IDENTITY returns a numeric value, so Convert.ToInt32 turns it into the new
        // SessionId. The agent is stored as the id 'User:1', which the export and transcripts
        // below show as admin.
        int id = Convert.ToInt32(Sql("INSERT INTO SupportSession (BeginTime, ActiveTime, AgentUserId, DisplayName, Email, IPAddress, Comment) VALUES (@p0, @p0, 'User:1', @p1, 'guest@example.com', '10.0.0.7', 'Thanks'); SELECT SCOPE_IDENTITY()",
            begin, customer));
        Sql("INSERT INTO SupportMessage (SessionId, Sender, Text, Time) VALUES (@p0, @p1, 'Hello, I need help', @p2)", id, customer, begin);
        Sql("INSERT INTO SupportMessage (SessionId, Sender, Text, Time) VALUES (@p0, 'admin', 'Glad to help', @p1)", id, begin.AddMinutes(1));
        return id;
    }

    [Fact]
    public void ChatsAreFoundExportedAndDeleted()
    {
        AddChat(new DateTime(2022, 5, 2, 10, 0, 0), "Hista One");
        AddChat(new DateTime(2022, 5, 2, 11, 0, 0), "Hista Two");
        string page = SiteProcess.Text(_site.Get(List, _admin));
        // Field names and values in pairs, the form PostBack expects; both dates cover 2 May 2022
        // only.
        string[] day = { "TB_Start", "2022-05-02", "TB_End", "2022-05-02" };

        string found = SiteProcess.Text(ReportsTests.PostBack(_site, _admin, List, page, "ButtonSearch", day));
        Assert.Contains("Hista One", found);
        Assert.Contains("Hista Two", found);
        // With a start date and the customer filter "One" but no end date, only the first chat may
        // match.
        Assert.DoesNotContain("Hista Two", SiteProcess.Text(ReportsTests.PostBack(_site, _admin, List, page, "ButtonSearch", "TB_Start", "2022-05-02", "TB_Customer", "One")));

        using (var export = ReportsTests.PostBack(_site, _admin, List, page, "ButtonExport", "TB_Start", "2022-05-02", "TB_End", "2022-05-02", "DDL_ExportType", "sessionchat"))
        {
            Assert.Contains("sessionlist.csv", export.Headers["Content-disposition"]);
            var csv = new StreamReader(export.GetResponseStream()).ReadToEnd();
            // The CSV may begin with a byte-order mark, so that is trimmed before the header is
            // compared.
            Assert.StartsWith("ID,Agent,Customer,Email,IP Address,Start Time,End Time", csv.TrimStart('\uFEFF'));
            Assert.Contains("\"admin\",\"Hista Two\",\"guest@example.com\",\"10.0.0.7\",\"2022-05-02 11:00:00\"", csv);
            // In the sessionchat export, message rows follow their session: an empty first column,
            // then sender, text and the time of day alone.
            Assert.Contains("\"\",\"Hista Two\",\"Hello, I need help\",\"11:00:00\"", csv);
        }

        // Posts back from the search result page so the delete acts on the day just searched. The
        // database checks then show that both the sessions and their messages are gone.
        Assert.DoesNotContain("Hista", SiteProcess.Text(ReportsTests.PostBack(_site, _admin, List, found, "ButtonDelete", day)));
        Assert.Equal(0L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM SupportSession WHERE DisplayName LIKE 'Hista%'")));
        Assert.Equal(0L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM SupportMessage WHERE Sender LIKE 'Hista%'")));
    }

    [Fact]
    public void AgentDownloadsATranscriptFile()
    {
        int id = AddChat(new DateTime(2022, 7, 1, 9, 0, 0), "File Kript");
        // Without the admin cookies the transcript page must answer 403.
        using (var anonymous = _site.Get("/webconsole/aspx/sessionitem.aspx?sessionid=" + id))
            Assert.Equal(403, (int)anonymous.StatusCode);
        using (var file = _site.Get("/webconsole/aspx/sessionitem.aspx?sessionid=" + id, _admin))
        {
            Assert.Equal("attachment; filename=chatsession_" + id + ".html", file.Headers["content-disposition"]);
            string html = new StreamReader(file.GetResponseStream()).ReadToEnd();
            Assert.Contains("<td>Agent</td><td>admin</td>", html);
            // An IndexOf above zero shows the first message is present and not at the very start;
            // the html is passed as the failure message.
            Assert.True(html.IndexOf("Hello, I need help") > 0 && html.IndexOf("Hello, I need help") < html.IndexOf("Glad to help"), html);
        }
    }

    [Fact]
    public void TranscriptIsShownAndMailed()
    {
        int id = AddChat(new DateTime(2022, 6, 1, 9, 0, 0), "Trans Kript");
        string item = SiteProcess.Text(_site.Get("/dashboard/sessionitem.ascx?sessionid=" + id, _admin));
        Assert.Contains("Trans Kript", item);
        Assert.True(item.IndexOf("Hello, I need help") < item.IndexOf("Glad to help"), item);

        // The sink listens on a local port for this test, and disposing it at the end of the block
        // stops it.
        using (var sink = new SettingsTests.SmtpSink())
        {
            // Points the site's SMTP settings at the sink so the transcript mail lands there.
            _site.Ajax("/dashboard/config_smtp.ascx", "*", "SaveConfig",
                "[{\"SS_SmtpServerName\":\"127.0.0.1\",\"SS_SmtpServerPort\":\"" + sink.Port + "\",\"SS_SmtpMailUsername\":\"u\",\"SS_SmtpMailPassword\":\"p\",\"SS_SmtpMailAddress\":\"owner@example.com\"}]", _admin);
            // %40 is the URL-encoded @; the page answers "1" once it has sent the mail.
            Assert.Equal("1", SiteProcess.Text(_site.Get("/dashboard/sessionitem-email.aspx?sessionid=" + id + "&email=boss%40example.com", _admin)));
            string mail;
            // Waits up to ten seconds for the sink to receive one message.
            Assert.True(sink.Messages.TryTake(out mail, 10000));
            Assert.Contains("RCPT TO:<boss@example.com>", mail);
            // Each transcript line reads sender, colon, text.
            string text = SettingsTests.Decoded(mail);
            Assert.Contains("admin: Glad to help", text);
            Assert.Contains("Trans Kript: Hello, I need help", text);
        }
    }

    [Fact]
    public void LicencePagesShowTheRefusal()
    {
        // An empty licence and expires=0 make the dialog show the licence service's refusal
        // together with the Extend License action.
        string dialog = SiteProcess.Text(_site.Get("/mlclicense.aspx?license=&expires=0", _admin));
        Assert.Contains("No subscription: The license service refused the request", dialog);
        Assert.Contains("Extend License", dialog);

        // The licence dialog answers with a server error whose text says no licence is available.
        var response = _site.Get("/webconsole/dialogs/aspx/license.aspx", _admin);
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("no license is available", SiteProcess.Text(response));
    }
}
