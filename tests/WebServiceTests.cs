/*
 * Runs the site's SOAP services over HTTP against an installed-site fixture, posting requests
 * shaped like those of generated proxies. Call builds the envelope from alternating name/value
 * pairs, posts it and hands back the single element inside soap:Body, whether a method response or
 * a fault. Support narrows Call to the support service and reads the method's Result text. A test
 * that passes one CookieContainer to several calls keeps the session cookie, so a sign-in carries
 * over to the calls after it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using Xunit;

/// <summary>The update service and the web services of the desktop client, called as its SOAP proxies call them.</summary>
public class WebServiceTests : IClassFixture<InstalledSite>
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Tns = "http://tempuri.org/";
    readonly InstalledSite _site;
    public WebServiceTests(InstalledSite site) { _site = site; }

    /// <summary>
    /// Posts a SOAP 1.1 request as a proxy generated from the service's WSDL sends it (document/literal,
    /// namespace http://tempuri.org/); gives the body's element: the method's response or a soap:Fault.
    /// </summary>
    XElement Call(string path, string method, CookieContainer cookies, params string[] namesAndValues)
    {
        var body = new XElement(Tns + method);
        // Pairs are read two at a time. An odd count makes i + 1 run past the array and throws.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            body.Add(new XElement(Tns + namesAndValues[i], namesAndValues[i + 1]));
        var request = (HttpWebRequest)WebRequest.Create(_site.Url(path));
        request.Method = "POST";
        request.ContentType = "text/xml; charset=utf-8";
        // ASMX picks the method from this quoted action URI, the namespace followed by the method
        // name.
        request.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
        // Null gives a fresh, empty container, so that call carries no session.
        request.CookieContainer = cookies ?? new CookieContainer();
        using (var stream = request.GetRequestStream())
            new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body", body))).Save(stream);
        HttpWebResponse response;
        try { response = (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
        using (response)
            return XDocument.Load(response.GetResponseStream()).Root.Element(Soap + "Body").Elements().Single();
    }

    string Support(string method, CookieContainer cookies, params string[] namesAndValues)
    {
        // The return value sits in an element named after the method plus "Result". Its text is
        // what comes back, e.g. "true" or "false" for booleans.
        return Call("/livechat2/SupportService.asmx", method, cookies, namesAndValues).Element(Tns + method + "Result").Value;
    }

    [Fact]
    public void LoginSydeLioSignsTheAgentInForLaterCalls()
    {
        var cookies = new CookieContainer();
        Assert.Equal("false", Support("SupportIsLogon", cookies));
        // With the wrong password the code is "3"; with an unknown user it is "2"; the right pair
        // gives "0".
        Assert.Equal("3", Support("LoginSydeLio", cookies, "username", "admin", "password", "wrong"));
        Assert.Equal("2", Support("LoginSydeLio", cookies, "username", "nobody", "password", "secret"));
        Assert.Equal("false", Support("SupportIsLogon", cookies));
        Assert.Equal("0", Support("LoginSydeLio", cookies, "username", "admin", "password", "secret"));
        Assert.Equal("true", Support("SupportIsLogon", cookies));
    }

    [Fact]
    public void GetServerTimeGivesTheServersClock()
    {
        // Local mode converts the serialized time to this machine's zone, so it can be compared
        // with DateTime.Now within a minute.
        DateTime time = XmlConvert.ToDateTime(Support("GetServerTime", null), XmlDateTimeSerializationMode.Local);
        Assert.InRange((time - DateTime.Now).TotalSeconds, -60, 60);
    }

    [Fact]
    public void LoadSettingsGivesAnAgentTheSiteSettings()
    {
        ReportsTests.Sql(_site.ConnectionString, "INSERT INTO SupportSetting (Name, Value) VALUES (@p0, @p1)", "InviteMessage", "Hello from the test");
        XElement reply = Call("/mlcws.asmx", "LoadSettings", null, "siteId", "5800", "username", "admin", "password", "secret");
        // Names and values come back as two parallel arrays, paired here by position.
        var settings = reply.Element(Tns + "names").Elements().Zip(reply.Element(Tns + "values").Elements(), (n, v) => new { n.Value, Setting = v.Value })
            .ToDictionary(s => s.Value, s => s.Setting);
        Assert.Equal("Hello from the test", settings["InviteMessage"]);
        Assert.Equal("", settings["IdlePolicyAwayEnabled"]);
        Assert.Equal(12, settings.Count);

        // Bad credentials produce a fault rather than an empty reply.
        Assert.Equal(Soap + "Fault", Call("/mlcws.asmx", "LoadSettings", null, "siteId", "5800", "username", "admin", "password", "wrong").Name);
    }

    [Fact]
    public void UpdateServiceServesTheClientRelease()
    {
        string dir = Path.Combine(_site.SiteDir, "App_Data", "ClientUpdate");
        // Before the release directory exists, the call faults.
        Assert.Equal(Soap + "Fault", Call("/update/service.asmx", "GetVersionXml", null).Name);
        Directory.CreateDirectory(dir);
        string version = "<x version=\"2\"><files><file filename=\"SydeLioWin.exe\" modify=\"1\" /></files></x>";
        File.WriteAllText(Path.Combine(dir, "version.xml"), version);
        File.WriteAllBytes(Path.Combine(dir, "SydeLioWin.exe"), new byte[] { 1, 2, 3 });
        File.WriteAllText(Path.Combine(dir, "other.txt"), "not listed");

        Assert.Equal(version, Call("/update/service.asmx", "GetVersionXml", null).Element(Tns + "GetVersionXmlResult").Value);
        // The file's bytes come back base64-encoded: 1, 2, 3 encode to "AQID".
        Assert.Equal("AQID", Call("/update/service.asmx", "GetFile", null, "filename", "SydeLioWin.exe").Element(Tns + "GetFileResult").Value);
        // A file present in the directory but not listed in version.xml is refused.
        Assert.Equal(Soap + "Fault", Call("/update/service.asmx", "GetFile", null, "filename", "other.txt").Name);
    }
}
