/*
 * Loads and saves a list of ConfigLangItem entries for a dashboard page that sets no title. OnInit
 * resolves the account and registers the control with SydeLioAjax. LoadConfig fills a ConfigParam
 * through SiteUtility and adds ConfigLangItem.LoadLangList as an array, and SaveConfig passes the
 * object to SiteUtility.SaveConfig before saving the list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;

using SydeLio;

public class dashboard_config_localinline : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        acc = SiteUtility.GetCurrentAccount(true);

        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);
    }

    private string _siteid;
    private string subsitepath;
    private Account acc;

    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam result = new ConfigParam();
        SiteUtility.LoadConfig(result);
        result.LangItems = ConfigLangItem.LoadLangList().ToArray();
        return result;
    }

    private static string TrimToNull(string str)
    {
        if (String.IsNullOrEmpty(str))
            return null;

        str = str.Trim();
        if (str.Length == 0)
            return null;
        else
            return str;
    }

    [Serializable]
    public class ConfigParam
    {
        public ConfigLangItem[] LangItems;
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
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult result = new ConfigResult();

        // A null param fails here with ArgumentNullException before anything is saved, whereas on
        // the routing and offline form pages it would surface as a NullReferenceException.
        if (param == null)
            throw new ArgumentNullException("param");

        SiteUtility.SaveConfig(param);
        // A null LangItems leaves the stored list untouched, while an empty array is still passed
        // on to SaveLangList.
        if (param.LangItems != null)
        {
            ConfigLangItem.SaveLangList(param.LangItems);
        }

        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";

        return result;
    }
}
