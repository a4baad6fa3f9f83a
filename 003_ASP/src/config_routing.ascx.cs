/*
 * Loads and saves the auto-distribution settings through two AJAX methods, which are registered in
 * OnInit after the account, subsite root and site id are resolved. LoadConfig fills a new
 * ConfigParam from the stored site configuration. SaveConfig normalises the enable and timeout
 * fields with TrimToNull, writes the parameters back and returns a success ConfigResult.
 */
using System;
using SydeLio;

public class dashboard_config_routing_ascx : SydeLioController {

    string _siteid;
    string subsitepath;
    Account acc;

    [Serializable]
    public class ConfigParam {
        public string RoutingEnable;
        public string RoutingNoWait;
        public string RoutingTimeout;
    }

    [Serializable]
    public class ConfigResult {
        public bool Ready;
        public string Field, ErrCode, Message;
    }

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        Title = "Auto Distribution";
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
    /// example, " 30 " becomes "30".
    /// </summary>
    static string TrimToNull(string str) {
        if ( string.IsNullOrEmpty(str) ) return null;
        str = str.Trim();
        if ( str.Length == 0 ) return null;
        return str;
    }
    /// <summary>
    /// Trims str in place, then also sets it to null when the trimmed text equals defval.
    /// </summary>
    static void TrimToNull(ref string str, string defval) {
        str = TrimToNull(str);
        if ( str == defval ) str = null;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param) {
        ConfigResult result = new ConfigResult();

        // Only RoutingEnable and RoutingTimeout are normalised, so RoutingNoWait is saved exactly
        // as received.
        TrimToNull(ref param.RoutingEnable, "");
        TrimToNull(ref param.RoutingTimeout, "");
        SiteUtility.SaveConfig(param);

        // The result always reports success, and Field and ErrCode are left null.
        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";
        return result;
    }

}
