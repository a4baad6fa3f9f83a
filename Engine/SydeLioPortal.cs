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
        HttpContext context = HttpContext.Current;
        var agents = reload || context == null ? null : context.Items[typeof(SydeLioPortal)] as SydeLioAgent[];
        if (agents == null)
        {
            agents = new SydeLioSubsite.SubsiteService().LoadAgents("-");
            if (context != null) context.Items[typeof(SydeLioPortal)] = agents;
        }
        return agents.FirstOrDefault(a => string.Equals(a.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
    }
}
