// Stand-in for the maker's licence web service client (mlcws), written for this project. The licence
// service can't be had here, so every request is refused: no licence is ever granted.
using System;
using System.Web.Services.Protocols;

public class mlcws
{
    /// <summary>The licence of a product for an account: always refused.</summary>
    public void LoadLicense(string productId, string loginName, string password, out string license, out DateTime expires)
    {
        throw new SoapException("The license service refused the request: no license is available.", SoapException.ClientFaultCode);
    }
}
