/*
 * Handles the white-label settings and serves a downloadable chat.htm. OnInit first builds the
 * chat.htm markup; if the query string asks for the download it writes that markup as an
 * attachment and ends the request. Otherwise it resolves the account and registers the control
 * with SydeLioAjax for LoadConfig and SaveConfig, which pass the chat URL, icon URL and two HTML
 * fields through SiteUtility.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;

using SydeLio;

public class dashboard_config_whitelabel : SydeLioController
{
    private string _siteid;
    private string subsitepath;
    private Account acc;

    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        ConfigParam result = new ConfigParam();
        SiteUtility.LoadConfig(result);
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

    private static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval)
            str = null;
    }

    [Serializable]
    public class ConfigParam
    {
        public string PrivateChatUrl;
        public string PrivateIconUrl;
        public string PrivateHeaderHTML;
        public string PrivatePoweredByHTML;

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

        // Only PrivateChatUrl is trimmed, a blank one becoming null; the icon URL and both HTML
        // fields reach SiteUtility.SaveConfig unchanged.
        TrimToNull(ref param.PrivateChatUrl, "");

        SiteUtility.SaveConfig(param);

        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";

        return result;
    }

    /// <summary>
    /// Static, so one copy is shared by all instances and rebuilt at the start of every OnInit from
    /// the current request's absolute URL base.
    /// </summary>
    private static string chathtmcontent;

    private string downloadlinkurl;

    protected override void OnInit(EventArgs e)
    {
        // The page has no content of its own; its one script tag loads chat/chatloader.aspx from
        // the absolute site base.
        chathtmcontent = "<!DOCTYPE html><html>\r\n<head>\r\n\t<title>Loading..</title>\r\n</head>\r\n<body></body>\r\n<script src='" + Utility.GetAbsoluteUrlBase(this.Context) + "/chat/chatloader.aspx'></script>\r\n</html>";

        // Response.End stops the request here, so for a download the base OnInit, the account
        // lookup and the SydeLioAjax registration after this block do not run.
        if (Request.QueryString["downloadchathtm"] == "1")
        {
            Response.Clear();
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "text/htm";
            Response.AddHeader("Content-Disposition", "attachment;filename=\"chat.htm\"");

            Response.Write(chathtmcontent);

            Response.Flush();
            Response.End();
        }

        downloadlinkurl = Path.GetFileName(Request.FilePath) + "?downloadchathtm=1";

        base.OnInit(e);

        acc = SiteUtility.GetCurrentAccount(true);

        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);
    }
}
