/*
 * Publishes the inherited support service over ASMX; PostLogs accepts a string and ignores it.
 */
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Web.UI.WebControls;


[WebService(Name="SydeLioSupportService")]
public class SydeLioSupportServiceAsmx : SydeLioSupportService
{

    [WebMethod]
    public void PostLogs(string logs)
    {

    }

}
