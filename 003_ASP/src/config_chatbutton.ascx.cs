/*
 * Backs the chat-button settings panel. OnInit resolves the current account and registers the
 * control so its SydeLioAjax methods can be called. OnPreRender fills a script template that the
 * page reads through TemplateCode. Button images are saved in two steps: UploadFile stores each
 * posted image under a pending name and returns the marker "uploading", and a later SaveConfig
 * that receives that marker commits the pending file. The other settings are normalized by
 * TrimToNull before SiteUtility.SaveConfig stores them.
 */
using System;
using CuteWebUI;
using System.IO;
using SydeLio;

public partial class dashboard_config_chatbutton_ascx : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Chat Button";
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);

        // Both upload controls accept jpg, gif or png images of at most 200 KB, although the
        // pending copy is always named with a .gif ending.
        upload_online.ValidateOption.MaxSizeKB = 200;
        upload_online.ValidateOption.AllowedFileExtensions = "jpg,gif,png";

        upload_offline.ValidateOption.MaxSizeKB = 200;
        upload_offline.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
    }

    protected override void OnPreRender(EventArgs e)
    {
        Customer cust = acc.Customer;

        _urlbase = SiteUtility.MakeUrlBase();

        string templateCode;
        // The template is read from disk on every render, and this step relies on acc having been
        // set in OnInit.
        using (StreamReader reader = new StreamReader(Server.MapPath("template_script1.txt")))
            templateCode = reader.ReadToEnd();

        // #URLBASE# becomes the current URL base and #HCCID# the customer id in upper case.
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

    /// <summary>
    /// Stores null when the value is null, blank or whitespace, or when its trimmed form equals
    /// defval; for example, " 1 " with defval "1" becomes null, so default choices are saved as
    /// absent.
    /// </summary>
    private static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult e = new ConfigResult();
        // The visibility, offline and image fields treat "1" as the default, while the tooltips
        // are cleared only when blank.
        TrimToNull(ref param.ButtonVisible, "1");
        TrimToNull(ref param.MonitorShowOffline, "1");
        TrimToNull(ref param.ButtonOnlineImage, "1");
        TrimToNull(ref param.ButtonOfflineImage, "1");
        TrimToNull(ref param.ButtonOnlineTooltip, "");
        TrimToNull(ref param.ButtonOfflineTooltip, "");

        // "uploading" only arrives after UploadFile has stored a pending file, and switching the
        // value to "upload" keeps a later save from committing again.
        if (param.ButtonOnlineImage == "uploading")
        {
            SiteUtility.CommitCustomizationFile("ButtonOnlineImage.uploading.gif", "ButtonOnlineImage.gif");
            param.ButtonOnlineImage = "upload";
        }
        if (param.ButtonOfflineImage == "uploading")
        {
            SiteUtility.CommitCustomizationFile("ButtonOfflineImage.uploading.gif", "ButtonOfflineImage.gif");
            param.ButtonOfflineImage = "upload";
        }
        SiteUtility.SaveConfig(param);
        e.Ready = true;
        e.Message = "Your configuration has been successfully saved!";
        return e;
    }

    [Serializable]
    public class ConfigParam
    {
        public string ButtonVisible;
        public string MonitorShowOffline;
        public string ButtonOnlineImage;
        public string ButtonOfflineImage;
        public string ButtonOnlineTooltip;
        public string ButtonOfflineTooltip;
        public string ButtonOpenNewWindow;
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

    #region Test Save Picture
    [SydeLioAjaxMethod]
    public ConfigParam UploadFile()
    {
        ConfigParam re = new ConfigParam();
        // Each control is handled on its own, so a field whose control has no file stays null in
        // the result. The posted file is deleted once its stream has been copied to the pending
        // name.
        if (upload_online.File != null)
        {
            ProcessFile(upload_online.File, "ButtonOnlineImage");
            re.ButtonOnlineImage = "uploading";
            upload_online.File.Delete();
        }
        if (upload_offline.File != null)
        {
            ProcessFile(upload_offline.File, "ButtonOfflineImage");
            re.ButtonOfflineImage = "uploading";
            upload_offline.File.Delete();
        }

        return re;
    }

    private void ProcessFile(PersistedFile file, string name)
    {
        SiteUtility.UploadCustomizationFile(name + ".uploading.gif", file.OpenStream());
    }

    #endregion

    private string _siteid;
    private string subsitepath;

    private Account acc;
}
