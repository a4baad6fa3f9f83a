using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Security;
using SydeLioSubsite;

/// <summary>Dashboard helpers: the signed-in account, the site's settings, its customization files.</summary>
public static class SiteUtility
{
    /// <summary>
    /// The signed-in administrator's account, or null; with redirect, a caller that is not signed in
    /// as an administrator is sent to the sign-in page instead.
    /// </summary>
    public static Account GetCurrentAccount(bool redirect)
    {
        SydeLioAgent agent = SubsiteUtility.GetCurrentAgent();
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

    /// <summary>The site's absolute root URL without a closing slash, as embed codes name it (e.g. http://host:8080).</summary>
    public static string MakeUrlBase()
    {
        return Utility.GetAbsoluteUrlBase(HttpContext.Current);
    }

    /// <summary>Sends a plain-HTTP request to HTTPS when forms authentication requires SSL.</summary>
    public static void TryRedirectSSL(HttpContext context)
    {
        if (FormsAuthentication.RequireSSL && !context.Request.IsSecureConnection)
            context.Response.Redirect("https://" + context.Request.Url.Host + context.Request.RawUrl, true);
    }

    /// <summary>
    /// Fills the public string fields of a settings object (a control's ConfigParam) from the site's
    /// settings of the same names; a field with no setting stays as it is.
    /// </summary>
    public static void LoadConfig(object config)
    {
        System.Collections.Hashtable settings = SubsiteUtility.GetCurrentPortal().LoadProperties();
        foreach (FieldInfo field in config.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string value = settings[field.Name] as string;
            if (field.FieldType == typeof(string) && value != null)
                field.SetValue(config, value);
        }
    }

    /// <summary>Saves the public string fields of a settings object as the site's settings; null removes one.</summary>
    public static void SaveConfig(object config)
    {
        foreach (FieldInfo field in config.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType != typeof(string)) continue;
            Database.Execute("DELETE FROM SupportSetting WHERE Name=@Name; INSERT INTO SupportSetting (Name, Value) SELECT @Name, @Value WHERE @Value IS NOT NULL",
                "@Name", field.Name, "@Value", field.GetValue(config));
        }
    }

    /// <summary>Stores an uploaded file in the customer's customization folder under this name.</summary>
    public static void UploadCustomizationFile(string name, Stream stream)
    {
        var data = new MemoryStream();
        stream.CopyTo(data);
        new SubsiteService().SaveFile("-", name, data.ToArray());
    }

    /// <summary>An uploaded customization file takes the place of another (e.g. X.uploading.png becomes X.png).</summary>
    public static void CommitCustomizationFile(string from, string to)
    {
        new SubsiteService().CommitCustomizationFile("-", from, to);
    }
}
