/*
 * Backs the settings page for an embedded chat invitation, including an optional uploaded photo.
 * An upload is staged in two steps. UploadFile stores the file under a temporary
 * "InvitePhoto.uploading.gif" name and returns InvitePhoto = "uploading". A later SaveConfig sees
 * that marker, commits the staged file to "InvitePhoto.gif" and records "upload" instead. Before
 * saving, SaveConfig turns blank or default field values into null and checks that the offsets are
 * integers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SydeLio;

public class dashboard_config_embedinvitation_ascx : SydeLioController
{
    protected CuteWebUI.UploadPersistedFile upload_photo;
    protected string _siteid;
    protected string subsitepath;
    Account acc;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        acc = SiteUtility.GetCurrentAccount();
        subsitepath = acc.Customer.GetSubsiteRoot();
        _siteid = acc.Customer.CustomerId.ToString();
        SydeLioAjax.Register(this);

        // These limits are applied at init, before the upload control handles any posted file.
        upload_photo.ValidateOption.MaxSizeKB = 200;
        upload_photo.ValidateOption.AllowedFileExtensions = "jpg,gif,png";
    }

    [Serializable]
    public class ConfigParam
    {
        public string InviteTemplate;
        public string InviteStartPos;
        public string InvitePosition;
        public string InviteOffsetX;
        public string InviteOffsetY;

        public string InvitePhoto;
        public string InviteHeadline;
        public string InviteMessage;

        public string InviteSoundFile;
        public string InvitePlaySound;
        public string InviteShowTimeout;
        public string InviteHideTimeout;

        public string InviteAcceptTooltip;
        public string InviteRejectTooltip;

        public string InviteUseAgentPhoto;
        public string InviteUseTemplate;
        public string TriggerUseTemplate;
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

    /// <summary>
    /// Null, empty and whitespace-only input all give null; any other input comes back trimmed.
    /// </summary>
    private static string TrimToNull(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;
        str = str.Trim();
        if (str.Length == 0)
            return null;
        return str;
    }

    /// <summary>
    /// Also clears the value when the trimmed text equals defval; for example, " 0 " with defval
    /// "0" becomes "0" and then null. With defval "" the second check never matches, because the
    /// first step never returns an empty string.
    /// </summary>
    private static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval)
            str = null;
    }


    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult ret = new ConfigResult();
        // The defaults passed here are compared after trimming. The sound, timeout and tooltip
        // fields are not normalized and are saved as received.
        TrimToNull(ref param.InviteTemplate, "0");
        TrimToNull(ref param.InviteStartPos, "");
        TrimToNull(ref param.InvitePosition, "");
        TrimToNull(ref param.InviteOffsetX, "0");
        TrimToNull(ref param.InviteOffsetY, "0");
        TrimToNull(ref param.InvitePhoto, "1");
        TrimToNull(ref param.InviteHeadline, "");
        TrimToNull(ref param.InviteMessage, "");
        TrimToNull(ref param.InviteUseAgentPhoto, "0");
        TrimToNull(ref param.InviteUseTemplate, "0");
        TrimToNull(ref param.TriggerUseTemplate, "0");
        
        int tmp;
        // A null offset skips the check. " 12 " was already trimmed to "12" and passes, while
        // "1.5" fails. On failure Field names the input and Ready stays false.
        if (!string.IsNullOrEmpty(param.InviteOffsetX) && !int.TryParse(param.InviteOffsetX, out tmp))
        {
            ret.Field = "InviteOffsetX";
            ret.Message = "Invalid offsetx value. Please enter an integer value.";
            return ret;
        }
        if (!string.IsNullOrEmpty(param.InviteOffsetY) && !int.TryParse(param.InviteOffsetY, out tmp))
        {
            ret.Field = "InviteOffsetY";
            ret.Message = "Invalid InviteOffsetY value. Please enter an integer value.";
            return ret;
        }

        // "uploading" is the marker returned by UploadFile. The staged file is committed before
        // SaveConfig, so the saved "upload" value refers to the committed file.
        if (param.InvitePhoto == "uploading")
        {
            SiteUtility.CommitCustomizationFile("InvitePhoto.uploading.gif", "InvitePhoto.gif");
            param.InvitePhoto = "upload";
        }

        SiteUtility.SaveConfig(param);
        ret.Ready = true;
        ret.Message = "Your configuration has been successfully saved!";
        return ret;
    }

    [SydeLioAjaxMethod]
    public ConfigParam UploadFile()
    {
        ConfigParam param = new ConfigParam();
        if (upload_photo.File != null)
        {
            ProcessFile(upload_photo.File, "InvitePhoto");
            param.InvitePhoto = "uploading";
            // The persisted upload is deleted only after ProcessFile has copied its stream to the
            // staged name.
            upload_photo.File.Delete();
        }
        return param;
    }

    private void ProcessFile(CuteWebUI.PersistedFile file, string name)
    {
        // The staged name always ends in ".gif", whichever allowed extension was uploaded.
        SiteUtility.UploadCustomizationFile(name + ".uploading.gif", file.OpenStream());
    }
}
