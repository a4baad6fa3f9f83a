/*
 * Loads and saves the embedded chat messenger settings through Ajax methods on a control that
 * OnInit ties to the current account and registers with SydeLioAjax. Settings travel as a flat
 * ConfigParam of strings to and from SiteUtility. Before saving, SaveConfig trims selected fields
 * in place and stores blanks, and values equal to a field's default, as null.
 */
using System;
using SydeLio;

public partial class dashboard_config_embedmessenger_ascx : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        this.Title = "Embedded Chat Messenger";

        // Caches the current account, its subsite root and the customer id as a string in instance
        // fields.
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);
    }

    private string _siteid;
    string subsitepath;
    Account acc;


    [SydeLioAjaxMethod]
    public ConfigParam LoadConfig()
    {
        // Hands a fresh ConfigParam to SiteUtility.LoadConfig and returns that same instance, so
        // the caller gets whatever values LoadConfig sets on it.
        ConfigParam ret = new ConfigParam();
        SiteUtility.LoadConfig(ret);
        return ret;
    }

    /// <summary>
    /// Null, empty or whitespace-only input gives null; anything else gives the trimmed text, e.g.
    /// "  on " becomes "on".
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
    /// Trims through the ref, then drops a value equal to defval, e.g. with defval "1" the input "
    /// 1 " trims to "1" and becomes null.
    /// </summary>
    private static void TrimToNull(ref string str, string defval)
    {
        str = TrimToNull(str);
        if (str == defval) str = null;
    }

    [SydeLioAjaxMethod]
    public ConfigResult SaveConfig(ConfigParam param)
    {
        ConfigResult ret = new ConfigResult();

        // A show flag equal to "1" after trimming is stored as null, while any other value such as
        // "0" is kept as trimmed text; fields not listed here reach SaveConfig unchanged.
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
        
        // With a "" default only the trim applies: blank logo text becomes null and other text is
        // kept trimmed.
        TrimToNull(ref param.BrandLogo, "");

        SiteUtility.SaveConfig(param);
        ret.Ready = true;
        ret.Message = "Your configuration has been successfully saved!";
        return ret;
    }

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
