using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OpenQA.Selenium.Chrome;

/// <summary>
/// Starts the assembled site (a fresh copy of out/site in a temporary folder, with the uninstalled
/// web.config) and the SQL Server stand-in as the README's start command does, on free ports, and stops
/// them when the tests are done.
/// </summary>
public class SiteProcess : IDisposable
{
    public static readonly string Root = FindRoot();
    public readonly int Port;
    public readonly int SqlPort;
    public readonly string SiteDir = Path.Combine(Path.GetTempPath(), "backend-test-site-" + Guid.NewGuid().ToString("N"));
    readonly Process _process;
    static readonly Random Ports = new Random();

    public SiteProcess()
    {
        CopyDir(Path.Combine(Root, "out", "site"), SiteDir);
        File.Copy(Path.Combine(Root, "web", "web.config"), Path.Combine(SiteDir, "web.config"), true);
        // A port another program took meanwhile ends start.sh: then again on other ports.
        for (int attempt = 0; attempt < 3; attempt++)
        {
            Port = FreePort();
            SqlPort = FreePort();
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "start.sh") + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["PORT"] = Port.ToString();
            psi.EnvironmentVariables["SITE"] = SiteDir;
            psi.EnvironmentVariables["SQLPORT"] = SqlPort.ToString();
            psi.EnvironmentVariables["DATA"] = Path.Combine(SiteDir, "App_Data", "sqlserver");
            _process = Process.Start(psi);
            for (int i = 0; i < 750 && !_process.HasExited; i++)
            {
                using (var response = Get("/update/SydeLio-Validate.aspx"))
                    if (response != null && response.StatusCode == HttpStatusCode.OK) return;
                Thread.Sleep(200);
            }
            if (!_process.HasExited) break;
        }
        Dispose();
        throw new TimeoutException("the site did not start");
    }

    public string ConnectionString { get { return "server=127.0.0.1," + SqlPort + ";database=SYDELIO;uid=sa;pwd=sydelio"; } }

    public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

    public HttpWebResponse Get(string path, CookieContainer cookies = null)
    {
        var request = (HttpWebRequest)WebRequest.Create(Url(path));
        request.AllowAutoRedirect = false;
        request.CookieContainer = cookies;
        request.Timeout = 120000;
        try { return (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
        catch (WebException) { return null; }
    }

    /// <summary>Headless Chromium (Debian's chromium and chromium-driver), driven by Selenium.</summary>
    public static ChromeDriver Browser()
    {
        var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
        options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--no-first-run", "--disable-background-networking");
        return new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
    }

    /// <summary>Posts a SydeLioAjax call as the page's script does; gives the JSON reply.</summary>
    public string Ajax(string path, string target, string method, string jsonArgs, CookieContainer cookies = null)
    {
        return Post(path, "__SydeLioAjaxTarget=" + Uri.EscapeDataString(target) + "&__SydeLioAjaxMethod=" + method
            + "&__SydeLioAjaxArgs=" + Uri.EscapeDataString(jsonArgs), cookies);
    }

    /// <summary>Calls a method of the dashboard's CustomerService as its script proxy does; gives the JSON reply.</summary>
    public string CustomerService(CookieContainer cookies, string method, string jsonArgs)
    {
        return Post("/dashboard/Dashboard.ashx?var=CustomerService", "method=" + method + "&args=" + Uri.EscapeDataString(jsonArgs), cookies);
    }

    /// <summary>Signs in through the sign-in page's LoginAs; gives the cookies of the session.</summary>
    public CookieContainer SignIn(string login, string password)
    {
        var cookies = new CookieContainer();
        string reply = Ajax("/Login.aspx", "", "LoginAs", "[\"" + login + "\",\"" + password + "\"]", cookies);
        if (!reply.Contains("\"Error\":null")) throw new InvalidOperationException(reply);
        return cookies;
    }

    public string Post(string path, string form, CookieContainer cookies)
    {
        var request = (HttpWebRequest)WebRequest.Create(Url(path));
        request.Method = "POST";
        request.AllowAutoRedirect = false;
        request.CookieContainer = cookies ?? new CookieContainer();
        request.ContentType = "application/x-www-form-urlencoded";
        using (var writer = new StreamWriter(request.GetRequestStream()))
            writer.Write(form);
        return Text((HttpWebResponse)request.GetResponse());
    }

    public static string Text(HttpWebResponse response)
    {
        using (response)
        using (var reader = new StreamReader(response.GetResponseStream()))
            return reader.ReadToEnd();
    }

    public void Dispose()
    {
        Process.Start("kill", "-TERM " + _process.Id).WaitForExit();
        _process.WaitForExit(10000);
        try { Directory.Delete(SiteDir, true); } catch (IOException) { }
    }

    static string FindRoot()
    {
        string dir = Path.GetDirectoryName(typeof(SiteProcess).Assembly.Location);
        while (!File.Exists(Path.Combine(dir, "BackEnd.slnx")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>A free port below Linux's ephemeral range (32768 up), so no outgoing connection takes it meanwhile.</summary>
    static int FreePort()
    {
        while (true)
        {
            int port;
            lock (Ports) port = Ports.Next(10000, 32768);
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); listener.Stop(); return port; }
            catch (SocketException) { }
        }
    }

    static void CopyDir(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to));
    }
}

/// <summary>The site, installed through its installer (admin "admin", password "secret").</summary>
public class InstalledSite : SiteProcess
{
    public InstalledSite()
    {
        string reply = Ajax("/install/init.aspx", "", "InitConfig", "[\"" + ConnectionString + "\",\"admin\",\"secret\"]");
        if (reply != "{\"ReturnValue\":\"OK\",\"Error\":null}") throw new InvalidOperationException(reply);
    }
}
