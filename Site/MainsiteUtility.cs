using System;
using System.IO;
using System.Web;
using System.Web.Security;

/// <summary>Sign-in of agents and administrators (forms authentication), and the licence texts.</summary>
public static class MainsiteUtility
{
    /// <summary>
    /// Signs the agent in when the login name and password match an enabled agent; errMsg is null on
    /// success, else why it failed.
    /// </summary>
    public static void LoginAs(string loginName, string password, out string errMsg)
    {
        SydeLioAgent agent = SubsiteUtility.GetCurrentPortal().GetAgentWithCache(loginName, true);
        if (agent == null || agent.Disabled || agent.Password != password)
        {
            errMsg = "Invalid login name or password.";
            return;
        }
        FormsAuthentication.SetAuthCookie(agent.LoginName, false);
        errMsg = null;
    }

    /// <summary>The installed licence file (~/App_Data/sydelio.lic) as HTML.</summary>
    public static string GetLicenseHTML(HttpContext context)
    {
        return GetLicenseHTML(context, context.Server.MapPath("~/App_Data/sydelio.lic"));
    }

    /// <summary>
    /// A licence file as HTML: its name, size and time. Only the maker's licence service can tell
    /// what a licence file grants.
    /// </summary>
    public static string GetLicenseHTML(HttpContext context, string path)
    {
        var file = new FileInfo(path);
        if (!file.Exists)
            return "<p>No license file is installed.</p>";
        return "<p>License file " + HttpUtility.HtmlEncode(file.Name) + ": " + file.Length + " bytes, "
            + file.LastWriteTime.ToString("yyyy-MM-dd HH:mm") + ". It can only be verified by the license service.</p>";
    }

    /// <summary>The signed-in account's subscription, as the licence service answers, as HTML.</summary>
    public static string GetSubscriptionHTML(HttpContext context)
    {
        SydeLioAgent agent = SubsiteUtility.GetCurrentPortal().GetAgentWithCache(GetCurrentUsername(context), false);
        try
        {
            string license;
            DateTime expires;
            new mlcws().LoadLicense("5800", agent.LoginName, agent.Password, out license, out expires);
            return "<p>" + HttpUtility.HtmlEncode(license) + ", expires " + expires.ToString("yyyy-MM-dd") + ".</p>";
        }
        catch (System.Web.Services.Protocols.SoapException x)
        {
            return "<p>No subscription: " + HttpUtility.HtmlEncode(x.Message) + "</p>";
        }
    }

    /// <summary>The licence dialog's licence text (/mlclicense.aspx): the subscription, as the licence service answers.</summary>
    public static string GetLicenseDialogHTML(HttpContext context)
    {
        return GetSubscriptionHTML(context);
    }

    /// <summary>The signed-in login name, or null.</summary>
    public static string GetCurrentUsername(HttpContext context)
    {
        return context.User != null && context.User.Identity.IsAuthenticated ? context.User.Identity.Name : null;
    }
}
