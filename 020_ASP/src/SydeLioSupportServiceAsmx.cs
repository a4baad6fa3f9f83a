using System.Web.Services;

/// <summary>
/// Publishes SydeLioSupportService members as an ASMX web service under the service name
/// SydeLioSupportService.
/// </summary>
[WebService(Name="SydeLioSupportService")]
public class SydeLioSupportServiceAsmx : SydeLioSupportService
{
    /// <summary>
    /// Accepts client logs and discards them; the body does nothing.
    /// </summary>
    [WebMethod]
    public void PostLogs(string logs)
    {
        
    }

}
