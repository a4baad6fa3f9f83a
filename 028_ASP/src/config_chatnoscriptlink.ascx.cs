/*
 * Backs a dashboard page that shows a chat-button code snippet which works without JavaScript.
 * OnInit looks up the current account, keeps its subsite root and customer id, registers the
 * control for SydeLioAjax calls and sets the title. OnPreRender reads a text template next to the
 * page, rewrites it and stores the result, which the markup reads through TemplateCode. LoadConfig
 * and SaveConfig are the Ajax endpoints and exchange ConfigParam and ConfigResult objects.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SydeLio;

public class dashboard_config_chatnoscriptlink_ascx : SydeLioController
{
    protected string _siteid;
    protected string subsitepath;
    Account acc;
    protected string _urlbase;
    string _code;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();
        SydeLioAjax.Register(this);
        Title = "Creating Chat Buttons Without JavaScript";
    }

    /// <summary>
    /// The snippet is built here, so TemplateCode stays null until PreRender has run for this
    /// request.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        Customer customer = acc.Customer;
        _urlbase = SiteUtility.MakeUrlBase();
        string code;
        // The template path is resolved relative to the current request's folder by
        // Server.MapPath.
        using (StreamReader reader = new StreamReader(Server.MapPath("template_script1.txt")))
        {
            code = reader.ReadToEnd();
        }
        // Every occurrence of the button page name is replaced, so the snippet points at the
        // no-script page.
        code = code.Replace("chatbutton.aspx", "chatnoscript.aspx");
        // Both placeholders are filled after the page-name swap; the customer id's text form is
        // upper-cased before it is inserted.
        _code = code.Replace("#URLBASE#", _urlbase).Replace("#HCCID#", customer.CustomerId.ToString().ToUpper());
    }

    public string TemplateCode
    {
        get { return _code; }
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

    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam param = new ConfigParam();
        SiteUtility.LoadConfig(param);
        return param;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult ret = new ConfigResult();
        ret.Ready = true;
        ret.Message = "Your configuration has been successfully saved!";
        return ret;
    }
}
