/*
 * End-to-end tests of the dashboard's SMTP and notification settings, run against one installed
 * site that the whole class shares. The SMTP browser test points the settings at an in-process
 * SmtpSink on a loopback port and clicks the test button. It then reads the captured envelope and
 * body from the sink's blocking queue, and Decoded makes base64 body parts searchable as text. The
 * other two tests skip the browser and call the pages' Ajax methods directly with the admin
 * session cookies. SmtpSink accepts connections on a background thread until Dispose stops its
 * listener.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using OpenQA.Selenium;
using Xunit;

/// <summary>The SMTP settings with their test mail, and the notification switches.</summary>
public class SettingsTests : IClassFixture<InstalledSite>
{
    /// <summary>
    /// xunit builds one InstalledSite for this class, so settings saved by one test stay on the
    /// site for the others.
    /// </summary>
    readonly InstalledSite _site;
    public SettingsTests(InstalledSite site) { _site = site; }

    [Fact]
    public void SmtpPageSavesSettingsAndSendsATestMail()
    {
        // The sink is created before the browser and disposed after it, so it listens for the
        // whole test.
        using (var sink = new SmtpSink())
        using (var browser = SiteProcess.Browser())
        {
            var wait = TextsTests.SignedInAt(browser, _site, "/dashboard/config_smtp.ascx");
            browser.FindElement(By.Id("SS_SmtpServerName")).SendKeys("127.0.0.1");
            // The sink's port goes into the form, so the site's mailer connects to the sink rather
            // than to a real server.
            browser.FindElement(By.Id("SS_SmtpServerPort")).SendKeys(sink.Port.ToString());
            browser.FindElement(By.Id("SS_SmtpMailUsername")).SendKeys("mailer");
            browser.FindElement(By.Id("SS_SmtpMailPassword")).SendKeys("pw");
            browser.FindElement(By.Id("SS_SmtpMailAddress")).SendKeys("owner@example.com");

            browser.FindElement(By.Id("config_test")).Click();
            // Until keeps retrying SwitchTo().Alert(), which throws while no alert is open, up to
            // the wait's limit.
            var alert = wait.Until(b => b.SwitchTo().Alert());
            Assert.Contains("Your configuration is valid", alert.Text);
            alert.Accept();
            string mail;
            // The mail arrives on the sink's accept thread, so TryTake blocks up to 10000 ms for
            // it; false means nothing arrived, and the test fails.
            Assert.True(sink.Messages.TryTake(out mail, 10000));
            // The sink keeps RCPT lines verbatim, so this checks that the envelope recipient is
            // the configured address.
            Assert.Contains("RCPT TO:<owner@example.com>", mail);
            // Decoded appends the decoded base64 parts, so the phrase is found whether the body
            // was sent as plain text or as base64.
            Assert.Contains("SydeLio while testing the SMTP settings", Decoded(mail));

            browser.FindElement(By.Id("config_submit")).Click();
            alert = wait.Until(b => b.SwitchTo().Alert());
            Assert.Contains("successfully saved", alert.Text);
            alert.Accept();
            // After the refresh, the wait retries until the address field shows the saved value;
            // only then is the port compared, once.
            browser.Navigate().Refresh();
            wait.Until(b => b.FindElement(By.Id("SS_SmtpMailAddress")).GetAttribute("value") == "owner@example.com");
            Assert.Equal(sink.Port.ToString(), browser.FindElement(By.Id("SS_SmtpServerPort")).GetAttribute("value"));
        }
    }

    [Fact]
    public void SmtpTestWithABadSettingIsNotValid()
    {
        var admin = _site.SignIn("admin", "secret");
        // 99999 is above 65535, the highest TCP port. The arguments are one JSON object inside a
        // JSON array.
        string reply = _site.Ajax("/dashboard/config_smtp.ascx", "*", "TestConfig",
            "[{\"SS_SmtpServerName\":\"127.0.0.1\",\"SS_SmtpServerPort\":\"99999\",\"SS_SmtpMailUsername\":\"u\",\"SS_SmtpMailPassword\":\"p\",\"SS_SmtpMailAddress\":\"a@example.com\"}]", admin);
        Assert.Contains("Your configuration is NOT valid: Invalid Server Port", reply);
    }

    [Fact]
    public void NotificationSwitchesAreSavedAndLoaded()
    {
        var admin = _site.SignIn("admin", "secret");
        Assert.Contains("Email Notifications", SiteProcess.Text(_site.Get("/dashboard/notification.ascx", admin)));
        // The switches are one comma-joined string of #-delimited names, and LoadConfig must give
        // back exactly that string.
        _site.Ajax("/dashboard/notification.ascx", "*", "SaveConfig", "[\"#MissChat#,#Feedback#\"]", admin);
        var reply = JObject.Parse(_site.Ajax("/dashboard/notification.ascx", "*", "LoadConfig", "[]", admin));
        Assert.Equal("#MissChat#,#Feedback#", (string)reply["ReturnValue"]);
    }

    /// <summary>The mail with its base64 parts decoded.</summary>
    internal static string Decoded(string mail)
    {
        // Starting from the whole mail keeps the raw text searchable; any decoded text is appended
        // after it.
        var text = new StringBuilder(mail);
        // Splitting on blank lines separates the headers from the body parts. Each trimmed piece
        // that FromBase64String accepts is decoded as UTF-8 (for example "SGk=" adds "Hi"), and
        // any other piece throws FormatException and is skipped.
        foreach (string part in mail.Split(new[] { "\r\n\r\n" }, StringSplitOptions.None))
            try { text.Append(Encoding.UTF8.GetString(Convert.FromBase64String(part.Trim()))); }
            catch (FormatException) { }
        return text.ToString();
    }

    /// <summary>
    /// A tiny SMTP receiver on 127.0.0.1: answers 220, 250, 354 and 221, and keeps each mail's
    /// envelope (MAIL and RCPT lines) and DATA.
    /// </summary>
    internal sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Binding port 0 lets the OS pick a free loopback port; Port reads it back from
        /// LocalEndpoint once Start has bound it.
        /// </summary>
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The accept thread adds one entry per DATA command, holding the MAIL and RCPT lines seen
        /// since the previous DATA plus the message lines.
        /// </summary>
        public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public SmtpSink()
        {
            _listener.Start();
            new Thread(() =>
            {
                // Connections are served one at a time on this thread. Stop in Dispose makes
                // AcceptTcpClient throw, which ends the loop, and IsBackground keeps the thread
                // from holding the process open.
                try { while (true) Serve(_listener.AcceptTcpClient()); }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                // SMTP clients wait for the 220 greeting before sending a command.
                writer.WriteLine("220 sink");
                var mail = new StringBuilder();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The verb is the text before the first space, upper-cased, so "ehlo" and
                    // "EHLO" match alike; any verb not handled below just gets 250.
                    string command = line.Split(' ')[0].ToUpperInvariant();
                    if (command == "QUIT") { writer.WriteLine("221 bye"); return; }
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        // Lines are read until the lone "." terminator, or until the client closes
                        // the connection.
                        while ((line = reader.ReadLine()) != null && line != ".")
                            mail.Append(line).Append("\r\n");
                        Messages.Add(mail.ToString());
                        // Cleared so that a second message on the same connection starts a fresh
                        // envelope.
                        mail.Clear();
                    }
                    else if (command == "MAIL" || command == "RCPT")
                        mail.Append(line).Append("\r\n");
                    // Sent for every command except QUIT, including after DATA, where it
                    // acknowledges the message.
                    writer.WriteLine("250 ok");
                }
            }
        }

        /// <summary>
        /// Only the listener is stopped; a connection already being served runs on until its client
        /// ends it.
        /// </summary>
        public void Dispose() { _listener.Stop(); }
    }
}
