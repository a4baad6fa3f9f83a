using System;
using System.Linq;
using System.Web;

/// <summary>The installed site's portal: its agents.</summary>
public partial class SydeLioPortal : SydeLio.ChatPortal
{
    /// <summary>
    /// The agent with this login name (not case-sensitive, as SQL Server compares), or null; looked up
    /// once per request unless reload is set.
    /// </summary>
    public SydeLioAgent GetAgentWithCache(string loginName, bool reload)
    {
        return Agents(reload).FirstOrDefault(a => string.Equals(a.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The agent with this user id, or null.</summary>
    public SydeLioAgent GetAgentWithCache(int userId)
    {
        return Agents(false).FirstOrDefault(a => a.UserId == userId);
    }

    /// <summary>The agent of a chat user id ("User:n"), or null.</summary>
    internal SydeLioAgent GetAgent(string uniqueId)
    {
        int userId;
        return uniqueId != null && uniqueId.StartsWith("User:", StringComparison.OrdinalIgnoreCase) && int.TryParse(uniqueId.Substring(5), out userId)
            ? GetAgentWithCache(userId) : null;
    }

    static SydeLioAgent[] Agents(bool reload)
    {
        HttpContext context = HttpContext.Current;
        var agents = reload || context == null ? null : context.Items[typeof(SydeLioPortal)] as SydeLioAgent[];
        if (agents == null)
        {
            agents = new SydeLioSubsite.SubsiteService().LoadAgents("-");
            if (context != null) context.Items[typeof(SydeLioPortal)] = agents;
        }
        return agents;
    }
}
