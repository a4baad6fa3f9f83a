/*
 * Builds a script snippet from a text template for the no-JavaScript chat page, and exposes Ajax
 * load and save entry points for its settings. OnInit resolves the current account and its
 * customer, then OnPreRender reads template_script1.txt from the page folder, retargets it and
 * fills the placeholders, and TemplateCode returns the result. LoadConfig fills an empty
 * ConfigParam through SiteUtility, and SaveConfig reports success without reading its argument.
 */
using System;
using System.IO;

public class dashboard_config_chatnoscriptlink : SydeLioController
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
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // OnPreRender reads acc.Customer, so this assignment has to happen first; the page
        // lifecycle calls OnInit before OnPreRender.
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);

        _siteid = acc.Customer.CustomerId.ToString();

        SydeLio.SydeLioAjax.Register(this);

        Title = "Creating Chat Buttons Without JavaScript";
    }

    string _siteid;
    string subsitepath;
    Account acc;

    string _urlbase;
    string _code;

    protected override void OnPreRender(EventArgs e)
    {
        Customer cust = acc.Customer;
        _urlbase = SiteUtility.MakeUrlBase();

        string _strload;
        using (StreamReader sr = new StreamReader(Server.MapPath("template_script1.txt")))
        {
            _strload = sr.ReadToEnd();
        }

        // The page name is swapped before the placeholders are filled, so every chatbutton.aspx
        // reference in the template points to chatnoscript.aspx instead.
        _strload = _strload.Replace("chatbutton.aspx", "chatnoscript.aspx");

        _code= _strload.Replace
        (
                "#URLBASE#",_urlbase
            ).Replace
            (
                "#HCCID#", cust.CustomerId.ToString().ToUpper()
            );
    }

    public string TemplateCode
    {
        // Null until OnPreRender has run.
        get
        {
            return _code;
        }
    }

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

        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";
        return result;
    }
}
