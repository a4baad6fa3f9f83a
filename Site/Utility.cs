using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using SydeLio;

/// <summary>Helpers shared by the pages.</summary>
public static partial class Utility
{
    /// <summary>The site's absolute root URL without a closing slash, e.g. http://host:8080.</summary>
    public static string GetAbsoluteUrlBase(HttpContext context)
    {
        return context.Request.Url.GetLeftPart(System.UriPartial.Authority) + HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
    }

    /// <summary>
    /// Mails a template (~/App_Data/MailTemplates/&lt;name&gt;.txt: a "Subject:" line, a blank line, the body)
    /// to an address with the site's SMTP settings. {Name} and {Name.Member} in the template stand for
    /// the values of args; see Fill.
    /// </summary>
    public static void SendMailTemplate(ChatPortal portal, string email, string templateName, string key, Dictionary<string, object> args)
    {
        string server = portal.GetProperty("SS_SmtpServerName");
        if (string.IsNullOrEmpty(server))
            throw new System.InvalidOperationException("Please configure the SMTP at first.");
        string address = portal.GetProperty("SS_SmtpMailAddress");
        string username = portal.GetProperty("SS_SmtpMailUsername");
        SmtpClient client = new SmtpClient(server, int.Parse(portal.GetProperty("SS_SmtpServerPort") ?? "25"));
        client.EnableSsl = portal.GetProperty("SS_SmtpUseSSL") == "True";
        client.Credentials = new NetworkCredential(string.IsNullOrEmpty(username) ? address : username, portal.GetProperty("SS_SmtpMailPassword"));

        string text = File.ReadAllText(HttpContext.Current.Server.MapPath("~/App_Data/MailTemplates/" + templateName + ".txt"));
        text = Fill(text, args);
        int split = text.IndexOf("\n\n");
        MailMessage message = new MailMessage(new MailAddress(address, portal.GetProperty("SS_SenderNickName") ?? address, Encoding.UTF8), new MailAddress(email));
        message.Subject = text.Substring(0, split).Substring("Subject:".Length).Trim();
        message.Body = text.Substring(split + 2);
        message.SubjectEncoding = message.BodyEncoding = Encoding.UTF8;
        client.Send(message);
    }
}
