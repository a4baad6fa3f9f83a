/*
 * Loads and saves the embedded chat pre-chat settings, a flat set of string fields held in
 * ConfigParam. OnInit resolves the current account before registering the control. LoadConfig
 * fills a new ConfigParam through SiteUtility, and SaveConfig normalises most fields with
 * TrimToNull before handing the object to SiteUtility.SaveConfig and reporting success.
 */
using System;

public class dashboard_config_inlineprechat : SydeLioController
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
        public string InlineChatWaitingLockPreset;

        public string InlineChatWaitingFieldEmail;
        public string InlineChatWaitingFieldQuestion;
        public string InlineChatWaitingFieldDepartment;
        public string InlineChatWaitingShowForClick;

        public string InlineChatmaxWaitTime;
        public string InlineChatOnholdWaitTime;

        public string SmartNotificationMails;
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        Title = "Embedded Chat Pre-Chat Form";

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

    /// <summary>
    /// Trims the field in place and turns null, empty or whitespace-only text into null; it also
    /// sets the field to null when the trimmed value equals defval. For example, "  10 " becomes
    /// "10" and "   " becomes null.
    /// </summary>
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

        // InlineChatWaitingLockPreset and InlineChatWaitingShowForClick are not passed through
        // TrimToNull, so they are saved exactly as received.
        TrimToNull(ref param.InlineChatWaitingFieldEmail, "");
        TrimToNull(ref param.InlineChatWaitingFieldQuestion, "");
        TrimToNull(ref param.InlineChatWaitingFieldDepartment, "");

        TrimToNull(ref param.InlineChatmaxWaitTime, "");
        TrimToNull(ref param.InlineChatOnholdWaitTime, "");
        TrimToNull(ref param.SmartNotificationMails, "");

        // No field is validated here; result.Ready is set only after the save call returns.
        SiteUtility.SaveConfig(param);

        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";
        return result;
    }
}
