using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;

/// <summary>
/// /mlcws.asmx of the installed site, the service the desktop client's mlcws proxy calls at the
/// address of the site it signs in to: the agent's settings. (The maker's licence service, which the
/// site itself calls, is the class mlcws.)
/// </summary>
[WebService(Name = "mlcws")]
public class MainsiteService : WebService
{
    /// <summary>The site settings the client reads after signing in (idle policy, invitation text, sounds).</summary>
    static readonly string[] SettingNames =
    {
        "IdlePolicyAwayEnabled", "IdlePolicyAwayTimeout", "IdlePolicyLockEnabled", "IdlePolicyLockTimeout",
        "IdlePolicyLogoutEnabled", "IdlePolicyLogoutTimeout", "IdlePolicyDisconnectEnabled", "IdlePolicyDisconnectTimeout",
        "InviteMessage", "SoundMessage", "SoundRequest", "SoundVisitor",
    };

    /// <summary>
    /// The site's settings for an agent (login name and password of an enabled agent), by name; a
    /// setting that is not set is "". The site is the one installed here, whatever siteId says.
    /// </summary>
    [WebMethod]
    public void LoadSettings(string siteId, string username, string password, out string[] names, out string[] values)
    {
        if (SydeLioSupportService.CheckAgent(username, password) != 0)
            throw new SoapException("Invalid login name or password.", SoapException.ClientFaultCode);
        SydeLioPortal portal = SubsiteUtility.GetCurrentPortal();
        names = SettingNames;
        values = SettingNames.Select(name => portal.GetProperty(name) ?? "").ToArray();
    }
}
