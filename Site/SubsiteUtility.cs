/// <summary>Helpers of the agent side (sign-in, web console).</summary>
public static class SubsiteUtility
{
    /// <summary>The signed-in agent (administrator or not), or null.</summary>
    public static SydeLioAgent GetCurrentAgent()
    {
        string username = MainsiteUtility.GetCurrentUsername(System.Web.HttpContext.Current);
        SydeLioAgent agent = username == null ? null : GetCurrentPortal().GetAgentWithCache(username, false);
        return agent == null || agent.Disabled ? null : agent;
    }

    /// <summary>Ends the request with 403 unless an agent is signed in.</summary>
    public static void DemandAgentPermission(System.Web.HttpContext context)
    {
        if (GetCurrentAgent() != null) return;
        context.Response.StatusCode = 403;
        context.Response.End();
    }

    /// <summary>The language of the request: its "culture" (or "lang"), else "en-us".</summary>
    public static string CurrentCulture
    {
        get { return SydeLio.ChatApi.CurrentCulture; }
    }

    /// <summary>The content type of a file by its extension (application/octet-stream when it is not known).</summary>
    public static string GetMimeType(string fileName)
    {
        return System.Web.MimeMapping.GetMimeMapping(fileName);
    }

    public static SydeLioPortal GetCurrentPortal()
    {
        return (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();
    }
}
