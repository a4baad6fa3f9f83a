using System;
using System.Web.Services;

/// <summary>
/// The desktop client's service (/livechat2/SupportService.asmx, served by SydeLioSupportServiceAsmx,
/// which names it "SydeLioSupportService" in namespace http://tempuri.org/). The client keeps the
/// cookies of its calls: LoginSydeLio signs the agent in with the site's sign-in cookie, which its
/// later calls (SupportIsLogon, ChatAjax.ashx) carry.
/// </summary>
public class SydeLioSupportService : WebService
{
    /// <summary>
    /// Signs the agent in. Returns what the client's LoginForm reads: 0 signed in, 2 no such login
    /// name, 3 wrong password, 12 disabled; errorMessage says why it failed.
    /// </summary>
    [WebMethod]
    public int LoginSydeLio(string username, string password, out string errorMessage)
    {
        MainsiteUtility.LoginAs(username, password, out errorMessage);
        return errorMessage == null ? 0 : CheckAgent(username, password);
    }

    /// <summary>Whether the caller is signed in as an enabled agent.</summary>
    [WebMethod]
    public bool SupportIsLogon()
    {
        return SubsiteUtility.GetCurrentAgent() != null;
    }

    /// <summary>The server's clock (local time, sent with its offset): the client measures its clock's skew from it.</summary>
    [WebMethod]
    public DateTime GetServerTime()
    {
        return DateTime.Now;
    }

    /// <summary>The LoginSydeLio code of a login name and password: 0 when they are an enabled agent's.</summary>
    internal static int CheckAgent(string username, string password)
    {
        SydeLioAgent agent = SubsiteUtility.GetCurrentPortal().GetAgentWithCache(username, false);
        if (agent == null) return 2;
        if (agent.Password != password) return 3;
        return agent.Disabled ? 12 : 0;
    }
}
