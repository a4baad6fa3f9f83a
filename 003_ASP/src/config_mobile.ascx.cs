/*
 * Serves the dashboard's mobile setting through two AJAX methods, which are registered in OnInit
 * once the account, subsite root and site id are resolved. LoadConfig fills a new ConfigParam from
 * the stored site configuration. SaveConfig normalises the incoming value with TrimToNull, writes
 * it back through SiteUtility.SaveConfig and reports success in a ConfigResult.
 */
using System;
using SydeLio;

public class dashboard_config_mobile_ascx : SydeLioController {

    string _siteid;
    string subsitepath;
    Account acc;

    [Serializable]
    public class ConfigParam {
        public string MobileDisabled;
    }

    [Serializable]
    public class ConfigResult {
        public bool Ready;
        public string Field, ErrCode, Message;
    }

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();
        SydeLioAjax.Register(this);
    }

    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig() {
        ConfigParam param = new ConfigParam();
        SiteUtility.LoadConfig(param);
        return param;
    }

    /// <summary>
    /// Gives null for null, empty or whitespace-only input and the trimmed text otherwise; for
    /// example, "  yes " becomes "yes".
    /// </summary>
    static string TrimToNull(string str) {
        if ( string.IsNullOrEmpty(str) ) return null;
        str = str.Trim();
        if ( str.Length == 0 ) return null;
        return str;
    }
    /// <summary>
    /// Trims str in place as above, then also sets it to null when the trimmed text equals defval.
    /// </summary>
    static void TrimToNull(ref string str, string defval) {
        str = TrimToNull(str);
        if ( str == defval ) str = null;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param) {
        ConfigResult result = new ConfigResult();

        // A blank or whitespace-only value is stored as null, not as an empty string.
        TrimToNull(ref param.MobileDisabled, "");
        SiteUtility.SaveConfig(param);

        // Ready is set on every call, and Field and ErrCode stay null.
        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";
        return result;
    }

}
