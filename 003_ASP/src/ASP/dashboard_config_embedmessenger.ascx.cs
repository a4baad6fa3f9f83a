/*
 * Loads and saves the embedded chat messenger settings through AJAX methods registered in OnInit.
 * LoadConfig fills an empty ConfigParam from SiteUtility. SaveConfig normalizes selected fields
 * before handing the object back to SiteUtility. Blank values become null, and show-button flags
 * equal to "1" are also stored as null, so they are saved the same as unset.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
public class dashboard_config_embedmessenger_ascx : SydeLioController
{
    string _siteid;
	string subsitepath;
    Account acc;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Title = "Embedded Chat Messenger";
        this.acc = SiteUtility.GetCurrentAccount(true);
		subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();
        SydeLio.SydeLioAjax.Register(this); // register AJAX
    }

    [SydeLio.SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        var param = new ConfigParam();
        SiteUtility.LoadConfig(param);

        return param;
    }

    /// <summary>
    /// Returns null for null, empty or whitespace-only input, and the trimmed text otherwise, so
    /// the result is never an empty string.
    /// </summary>
    private static string TrimToNull(string str)
    {
        if (string.IsNullOrEmpty(str)) return null;
        str = str.Trim();
        if (str.Length == 0) return null;
        return str;
    }

    /// <summary>
    /// Trims to null and also nulls a value equal to defval: " 1 " trims to "1", matches "1" and
    /// becomes null. With defval "" only blank-to-null applies, because the trimmed result is never
    /// "".
    /// </summary>
    private static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }

    [SydeLio.SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        var result = new ConfigResult();
        // Only the listed fields are normalized; timestamp, style and agent panel fields are saved
        // exactly as received.
        TrimToNull(ref param.InlineChatShowTopToolbar, "1");
        TrimToNull(ref param.InlineChatShowSaveButton, "1");
        TrimToNull(ref param.InlineChatShowMailButton, "1");
        TrimToNull(ref param.InlineChatShowPrintButton, "1");
        TrimToNull(ref param.InlineChatShowSoundButton, "1");
        TrimToNull(ref param.InlineChatShowUploadButton, "1");
        TrimToNull(ref param.InlineChatShowCloseButton, "1");
        TrimToNull(ref param.InlineChatShowEditToolbar, "1");
        TrimToNull(ref param.InlineChatShowBoldButton, "1");
        TrimToNull(ref param.InlineChatShowItalicButton, "1");
        TrimToNull(ref param.InlineChatShowUnderlineButton, "1");
        TrimToNull(ref param.InlineChatShowEmotionButton, "1");

        TrimToNull(ref param.InlineChatBubbleUIMode, "");

        TrimToNull(ref param.BrandLogo, "");

        SiteUtility.SaveConfig(param);
        // Only Ready and Message are set here; Field and ErrCode are left null.
        result.Ready = true;
        result.Message = "Your configuration has been successfully saved!";

        return result;
    }


    /// <summary>
    /// Carries every setting as a string field passed by ref to TrimToNull, so these must stay
    /// fields rather than properties.
    /// </summary>
    [Serializable]
    public class ConfigParam
    {
        public string InlineChatShowTopToolbar;
        public string InlineChatShowSaveButton;
        public string InlineChatShowMailButton;
        public string InlineChatShowPrintButton;
        public string InlineChatShowSoundButton;
        public string InlineChatShowUploadButton;
        public string InlineChatShowCloseButton;
        public string InlineChatShowEditToolbar;
        public string InlineChatShowBoldButton;
        public string InlineChatShowItalicButton;
        public string InlineChatShowUnderlineButton;
        public string InlineChatShowEmotionButton;

        public string InlineChatTimestampVisible;
        public string InlineChatTimestampStyle;
        public string InlineChatSystemTextStyle;
        public string InlineChatCustomerNameStyle;
        public string InlineChatCustomerTextStyle;
        public string InlineChatOperatorNameStyle;
        public string InlineChatOperatorTextStyle;

        public string InlineChatBubbleUIMode;
        public string InlineChatShowAgentPanel;
        public string InlineChatShowAgentPhoto;
        public string InlineChatShowBrandPhoto;

        public string BrandLogo;

    }

    [Serializable]
    public class ConfigResult
    {
        public bool Ready;
        public string Field;
        public string ErrCode;
        public string Message;
    }
}
}
