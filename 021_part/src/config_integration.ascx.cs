/*
 * Loads, validates and saves the chat API settings for the current customer. SaveConfig first
 * normalises every field with TrimToNull. It then checks the user page format and the Basic
 * encryption key, and calls SiteUtility.SaveConfig only when both checks pass. A failed check
 * returns a ConfigResult with Ready left false, Field naming the offending member and Message for
 * display.
 */
using System;

public class dashboard_config_integration : SydeLioController
{
    [Serializable]
    public class ConfigResult
    {
        public bool   Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }

    [Serializable]
    public class ConfigParam
    {
        public string SS_AllowMoreApiData;

        public string UserKeyInfoPageFormat;

        public string UserKeyEncryptMode;
        public string UserKeyEncryptBasicKey;

        public string ProductKeyPageFormat;
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        Title = "Chat API";

        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);

        _siteid = acc.Customer.CustomerId.ToString();

        SydeLio.SydeLioAjax.Register(this);
    }

    string _siteid;
    string subsitepath;

    Account acc;

    [SydeLio.SydeLioAjaxMethod]
	public ConfigParam LoadConfig()
	{
        ConfigParam config = new ConfigParam();
        SiteUtility.LoadConfig(config);
        return config;
    }

    static string TrimToNull(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;
        str = str.Trim();
        if (str.Length == 0)
            return null;
        return str;
    }

    static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval)
            str = null;
    }

    [SydeLio.SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult result = new ConfigResult();

        // Trimming runs before validation, so surrounding whitespace never counts toward the
        // checks below and a blank format or key is treated as absent.
        TrimToNull(ref param.SS_AllowMoreApiData, "");

        // A mode of "None", after trimming, is stored as null, so it never matches "Basic" below.
        TrimToNull(ref param.UserKeyEncryptMode, "None");
        TrimToNull(ref param.UserKeyEncryptBasicKey, "");

        TrimToNull(ref param.UserKeyInfoPageFormat, "");
        TrimToNull(ref param.ProductKeyPageFormat, "");

        // A null or empty format is allowed, but a non-empty one must contain the literal {0}. For
        // example, "page.aspx?id={0}" passes and "page.aspx?id=" is rejected.
        if (!string.IsNullOrEmpty(param.UserKeyInfoPageFormat) &&
            param.UserKeyInfoPageFormat.IndexOf("{0}") == -1)
        {
            result.Field = "UserKeyInfoPageFormat";
            result.Message = "UserPageFormat must contains '{0}'";
            return result;
        }


        if (param.UserKeyEncryptMode == "Basic")
        {
            // The key length is counted after trimming and must be between 8 and 15 inclusive: a
            // 7-character key fails, while 8 and 15 characters pass.
            if (string.IsNullOrEmpty(param.UserKeyEncryptBasicKey)
                || param.UserKeyEncryptBasicKey.Length < 8
                || param.UserKeyEncryptBasicKey.Length > 15)
            {
                result.Field = "UserKeyEncryptBasicKey";
                result.Message = "The encryption key must be at least 8 characters, and cannot be more than 15 characters.";
                return result;
            }
        }

        SiteUtility.SaveConfig(param);

        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";
        return result;
    }
}
