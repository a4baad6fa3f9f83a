/*
 * Loads and saves the chat API integration settings through Ajax methods, after OnInit resolves
 * the current account and registers the control. SaveConfig trims four string fields in place and
 * turns blanks and a "None" encryption mode into null. It then checks the user page format and, in
 * Basic mode, the key length before handing the same ConfigParam to SiteUtility.SaveConfig. A
 * failed check returns a ConfigResult that names the field, leaves Ready false and saves nothing.
 */
using System;
using SydeLio;

public partial class dashboard_config_integration_ascx : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        this.Title = "Chat API";
        
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);
    }
    private string _siteid;
    string subsitepath;
    Account acc;


    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam ret = new ConfigParam();
        SiteUtility.LoadConfig(ret);
        return ret;
    }

    private static string TrimToNull(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;
        str = str.Trim();
        if (str.Length == 0)
            return null;
        return str;
    }

    private static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult ret = new ConfigResult();

        // Normalising first matters because the checks below see trimmed values, so "  Basic "
        // matches "Basic" and a key padded with spaces is measured without them.
        TrimToNull(ref param.UserKeyEncryptMode, "None");
        TrimToNull(ref param.UserKeyEncryptBasicKey, "");
        TrimToNull(ref param.UserKeyInfoPageFormat, "");
        TrimToNull(ref param.ProductKeyPageFormat, "");

        if (!string.IsNullOrEmpty(param.UserKeyInfoPageFormat))
        {
            // A non-null format must hold the "{0}" placeholder, so "/user?id=" is rejected here
            // and "/user?id={0}" passes.
            if (param.UserKeyInfoPageFormat.IndexOf("{0}") == -1)
            {
                ret.Field = "UserKeyInfoPageFormat";
                ret.Message = "UserPageFormat must contains '{0}'";
                return ret;
            }
        }

        if (param.UserKeyEncryptMode == "Basic")
        {
            // Accepted key lengths are 8 to 15 inclusive after trimming, so in Basic mode a
            // 7-character key or a missing key is rejected.
            if (string.IsNullOrEmpty(param.UserKeyEncryptBasicKey) ||
                param.UserKeyEncryptBasicKey.Length < 8 ||
                param.UserKeyEncryptBasicKey.Length > 15)
            {
                ret.Field = "UserKeyEncryptBasicKey";
                ret.Message = "The encryption key must be at least 8 characters, and cannot be more than 15 characters.";
                return ret;
            }
        }

        SiteUtility.SaveConfig(param);
        ret.Ready = true;
        ret.Message = "Your configuration has been successfully saved!";
        return ret;
    }

    [Serializable]
    public class ConfigParam
    {
        public string UserKeyInfoPageFormat;
        public string UserKeyEncryptMode;
        public string UserKeyEncryptBasicKey;
        public string ProductKeyPageFormat;
    }

    [Serializable]
    public class ConfigResult
    {
        public bool Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }
}
