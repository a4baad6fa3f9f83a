using System.IO;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

/// <summary>
/// The desktop client's updates (/update/service.asmx, served by the class service): the client
/// release kept in ~/App_Data/ClientUpdate, its version.xml
/// (&lt;x version="N"&gt;&lt;files&gt;&lt;file filename="..." modify="..."/&gt;&lt;/files&gt;&lt;/x&gt;) and the files it lists.
/// </summary>
public class UpdateService : WebService
{
    string ReleaseDir
    {
        get { return Server.MapPath("~/App_Data/ClientUpdate"); }
    }

    /// <summary>The release's version.xml.</summary>
    [WebMethod]
    public string GetVersionXml()
    {
        string path = Path.Combine(ReleaseDir, "version.xml");
        if (!File.Exists(path))
            throw new SoapException("No client release is installed on this site.", SoapException.ServerFaultCode);
        return File.ReadAllText(path);
    }

    /// <summary>A file that the release's version.xml lists.</summary>
    [WebMethod]
    public byte[] GetFile(string filename)
    {
        var version = new XmlDocument();
        version.LoadXml(GetVersionXml());
        if (!version.SelectNodes("/*/files/file").Cast<XmlElement>().Any(f => f.GetAttribute("filename") == filename))
            throw new SoapException("The client release has no file " + filename + ".", SoapException.ClientFaultCode);
        return File.ReadAllBytes(Path.Combine(ReleaseDir, filename));
    }
}
