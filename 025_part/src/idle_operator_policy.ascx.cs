/*
 * Backs an idle agent policy dashboard panel with two Ajax methods: LoadConfig fills a ConfigParam
 * through SiteUtility, and SaveConfig normalizes some fields before passing the object to
 * SiteUtility.SaveConfig. Each policy pairs an enabled flag with a timeout, and all of them are
 * carried as strings.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using SydeLio;
using SydeLioSubsite;

public class dashboard_idle_operator_policy_ascx: SydeLioController
{
    string _siteid;
    string subsitepath;

    Account acc;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        this.Title = "Idle Agent Policy";

        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        // register SydeLioAjaxMethod
        SydeLioAjax.Register(this);
    }

    [Serializable]
    public class ConfigParam
    {
        public string IdlePolicyAwayEnabled;
        public string IdlePolicyAwayTimeout;
        public string IdlePolicyLockEnabled;
        public string IdlePolicyLockTimeout;
        public string IdlePolicyLogoutEnabled;
        public string IdlePolicyLogoutTimeout;
        public string IdlePolicyDisconnectEnabled;
        public string IdlePolicyDisconnectTimeout;
    }

    [Serializable]
    public class ConfigResult
    {
        public bool Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }

    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam info = new ConfigParam();
        SiteUtility.LoadConfig(info);

        return info;
    }

    /// <summary>
    /// Maps null, empty and whitespace-only input to null and returns anything else trimmed.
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
    /// After trimming, a value equal to defval is also cleared, so with "0" both " 0 " and "" end
    /// up null while " 30 " becomes "30".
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

        // Only the lock and logout fields are normalized; a "0" flag or timeout is stored as null,
        // and the away and disconnect fields are saved exactly as received.
        TrimToNull(ref param.IdlePolicyLockEnabled, "0");
        TrimToNull(ref param.IdlePolicyLockTimeout, "0");
        TrimToNull(ref param.IdlePolicyLogoutEnabled, "0");
        TrimToNull(ref param.IdlePolicyLogoutTimeout, "0");
        SiteUtility.SaveConfig(param);

        rs.Ready = true;
        rs.Message = "Your configuration has been successfully saved!";

        return rs;
    }
}
