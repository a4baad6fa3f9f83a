using System.Web;

/// <summary>
/// The customer (the site) that the dashboard account belongs to. An installed site serves one
/// customer: Customer.Instance.
/// </summary>
public class Customer
{
    public static Customer Instance { get; } = new Customer();

    /// <summary>The site's id (HCCID in embed codes and visitor URLs); one site, id 1.</summary>
    public int CustomerId { get; set; } = 1;

    /// <summary>The site's root URL without a closing slash ("" at the server's root); absolute with the request's host.</summary>
    public string GetSubsiteRoot(bool absolute)
    {
        return absolute ? Utility.GetAbsoluteUrlBase(HttpContext.Current) : HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
    }

    public string GetSubsiteRoot()
    {
        return GetSubsiteRoot(false);
    }

    /// <summary>The live-chat version the chat window pages name in their script (setting LCVersion); null when not set.</summary>
    public string LCVersion
    {
        get { return SydeLio.ChatSystem.Instance.GetCurrentPortal().GetProperty("LCVersion"); }
    }

    /// <summary>The address offline messages are mailed to (setting FeedbackEmail), written as it is set.</summary>
    public string FeedbackEmail
    {
        get { return SydeLio.ChatSystem.Instance.GetCurrentPortal().GetProperty("FeedbackEmail"); }
        set { SiteUtility.SaveConfig(new CustomerSettings { FeedbackEmail = value }); }
    }

    /// <summary>The customer's settings are stored as they are set: nothing is left to write.</summary>
    public void Save()
    {
    }

    class CustomerSettings
    {
        public string FeedbackEmail;
    }
}
