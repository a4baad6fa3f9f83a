/*
 * Exposes two Ajax methods for a dashboard panel that edits embedded chat trigger settings:
 * LoadConfig fills a ConfigParam through SiteUtility, and SaveConfig trims every field to null
 * before passing the object to SiteUtility.SaveConfig. OnInit resolves the current account first
 * and then registers the Ajax methods.
 */
using System;
using SydeLio;
using SydeLioSubsite;

public class dashboard_config_inlinetrigger_ascx : SydeLioController
{
    string _siteid;
    string subsitepath;

    Account acc;														

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        this.Title = "Embedded Chat Triggers";

        // Account, subsite root and customer id are resolved once per request, before the Ajax
        // methods are registered below.
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();


        // register SydeLioAjaxMethod
        SydeLioAjax.Register(this);
	}

    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam info = new ConfigParam();
        SiteUtility.LoadConfig(info);

        return info;
    }

    [Serializable]
    public class ConfigParam
    {
        public string InviteShowTimeout;
        public string InviteHideTimeout;
        public string InlineTriggerCIPA;
        public string InlineTriggerMCPA;
		public string InlineTriggerDefinition;
    }

    [Serializable]
    public class ConfigResult
    {
        public bool Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }

    /// <summary>
    /// Returns null for null, empty or whitespace-only input and otherwise the trimmed string, e.g.
    /// "  abc " becomes "abc".
    /// </summary>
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
    /// Trims to null, then also clears a value equal to defval; with defval "" this is the same as
    /// plain trimming, because the first step never leaves an empty string.
    /// </summary>
    static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval)
            str = null;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult rs = new ConfigResult();


        // Blank or padded fields are stored as null or trimmed text, never as empty or whitespace
        // strings.
        TrimToNull(ref param.InlineTriggerDefinition, "");
        TrimToNull(ref param.InviteHideTimeout, "");
        TrimToNull(ref param.InviteShowTimeout, "");
        TrimToNull(ref param.InlineTriggerCIPA, "");
        TrimToNull(ref param.InlineTriggerMCPA, "");
        SiteUtility.SaveConfig(param);


        rs.Ready = true;
        rs.Message = "Your configuration has been successfully saved!";

        return rs;
    }
}
