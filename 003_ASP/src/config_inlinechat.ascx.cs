/*
 * Backs the embedded-chat code panel with the same flow as the chat-button panel. OnInit resolves
 * the account and registers the Ajax methods. OnPreRender reads the shared script template, points
 * it at chatinline.aspx instead of chatbutton.aspx, and fills in the URL base and the upper-cased
 * customer id. ConfigParam has no fields, so LoadConfig and SaveConfig exchange an empty object.
 */
using System;
using System.IO;
using SydeLio;

public partial class dashboard_config_inlinechat_ascx : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Embedded Chat Code";
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);
    }

    protected override void OnPreRender(EventArgs e)
    {
        Customer cust = acc.Customer;

        _urlbase = SiteUtility.MakeUrlBase();

        string templateCode;
        using (StreamReader reader = new StreamReader(Server.MapPath("template_script1.txt")))
            templateCode = reader.ReadToEnd();
        // The page swap runs before the placeholders are replaced, so the embed script targets the
        // inline page while keeping the same URL base and customer id.
        templateCode = templateCode.Replace("chatbutton.aspx", "chatinline.aspx");

        _code = templateCode.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", cust.CustomerId.ToString().ToUpper());
    }

    private string _urlbase;
    private string _code;
    public string TemplateCode { get { return _code; } }

    #region Load Config
    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam acc = new ConfigParam();
        SiteUtility.LoadConfig(acc);
        return acc;
    }

    private static string TrimToNull(string str)
    {
        if (string.IsNullOrEmpty(str)) return null;
        str = str.Trim();
        if (str.Length == 0) return null;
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
        // Nothing is trimmed or validated here, and success is reported as soon as
        // SiteUtility.SaveConfig returns.
        ConfigResult e = new ConfigResult();

        SiteUtility.SaveConfig(param);
        e.Ready = true;
        e.Message = "Your configuration has been successfully saved!";
        return e;
    }

    [Serializable]
    public class ConfigParam
    {
    }

    [Serializable]
    public class ConfigResult
    {
        public bool Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }

    #endregion

    private string _siteid;
    private string subsitepath;

    private Account acc;
}
