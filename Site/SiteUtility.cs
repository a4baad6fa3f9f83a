using System.Web;
using System.Web.Security;

/// <summary>Dashboard helpers: the signed-in account.</summary>
public static class SiteUtility
{
    /// <summary>
    /// The signed-in administrator's account, or null; with redirect, a caller that is not signed in
    /// as an administrator is sent to the sign-in page instead.
    /// </summary>
    public static Account GetCurrentAccount(bool redirect)
    {
        string username = MainsiteUtility.GetCurrentUsername(HttpContext.Current);
        SydeLioAgent agent = username == null ? null : SubsiteUtility.GetCurrentPortal().GetAgentWithCache(username, false);
        if (agent != null && agent.IsAdmin)
            return new Account { Customer = Customer.Instance };
        if (redirect)
        {
            FormsAuthentication.RedirectToLoginPage();
            HttpContext.Current.Response.End();
        }
        return null;
    }

    public static Account GetCurrentAccount()
    {
        return GetCurrentAccount(false);
    }

    /// <summary>Sends a plain-HTTP request to HTTPS when forms authentication requires SSL.</summary>
    public static void TryRedirectSSL(HttpContext context)
    {
        if (FormsAuthentication.RequireSSL && !context.Request.IsSecureConnection)
            context.Response.Redirect("https://" + context.Request.Url.Host + context.Request.RawUrl, true);
    }
}
