/*
 * Backs the outgoing-mail settings panel through Ajax methods registered in OnInit. SaveConfig
 * trims every field to null and validates the settings only when a server name is given, then
 * stores them. TestConfig applies the same trimming and validation and then sends a real message
 * through the given server. Any failure during the test becomes a ConfigResult with Ready false,
 * while a validation failure in SaveConfig leaves as an exception before anything is stored.
 */
using System;
using System.Net;
using System.Net.Mail;
using CuteWebUI;
using System.Text;
using SydeLio;

public partial class dashboard_config_smtp_ascx : SydeLioController
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        acc = SiteUtility.GetCurrentAccount(true);
        subsitepath = acc.Customer.GetSubsiteRoot(true);
        _siteid = acc.Customer.CustomerId.ToString();

        SydeLioAjax.Register(this);
    }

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
        ConfigResult e = new ConfigResult();
        // Trimming comes first, so a whitespace-only server name counts as empty. In that case the
        // settings are saved without validation, which lets the SMTP settings be cleared.
        TrimToNull(param);
        if (!string.IsNullOrEmpty(param.SS_SmtpServerName))
        {
            ValidParam(param);
        }
        SiteUtility.SaveConfig(param);
        e.Ready = true;
        e.Message = "Your configuration has been successfully saved!";
        return e;
    }

    /// <summary>
    /// Passing "" as defval never matches, because TrimToNull never returns an empty string, so
    /// each of the eight fields is simply trimmed or set to null.
    /// </summary>
    private static void TrimToNull(ConfigParam param)
    {
        TrimToNull(ref param.SS_SmtpEnable, "");
        TrimToNull(ref param.SS_SmtpServerName, "");
        TrimToNull(ref param.SS_SmtpServerPort, "");
        TrimToNull(ref param.SS_SmtpUseSSL, "");
        TrimToNull(ref param.SS_SmtpMailUsername, "");
        TrimToNull(ref param.SS_SmtpMailPassword, "");
        TrimToNull(ref param.SS_SmtpMailAddress, "");
        TrimToNull(ref param.SS_SenderNickName, "");
    }

    [Serializable]
    public class ConfigParam
    {
        public string SS_SmtpEnable;
        public string SS_SmtpServerName;
        public string SS_SmtpServerPort;
        public string SS_SmtpUseSSL;
        public string SS_SmtpMailUsername;
        public string SS_SmtpMailPassword;
        public string SS_SmtpMailAddress;
        public string SS_SenderNickName;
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

    #region Test Config
    [SydeLioAjaxMethod]
    public ConfigResult TestConfig(ConfigParam param)
    {
        ConfigResult re = new ConfigResult();
        // Exceptions from validation, port parsing or sending are all caught below and returned as
        // a failed result carrying the exception's message.
        TrimToNull(param);

        try
        {
            ValidParam(param);

            // int.Parse cannot fail here because ValidParam has already checked that the port is a
            // number in range.
            SmtpClient client = new SmtpClient(param.SS_SmtpServerName, int.Parse(param.SS_SmtpServerPort));
            // SSL is on only for the exact text "True", so "true" leaves it off.
            client.EnableSsl = (param.SS_SmtpUseSSL == "True");
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.UseDefaultCredentials = false;
            string username = param.SS_SmtpMailUsername;
            if (string.IsNullOrEmpty(username)) username = param.SS_SmtpMailAddress;
            client.Credentials = new NetworkCredential(username, param.SS_SmtpMailPassword);

            string nickname = param.SS_SenderNickName;
            if (string.IsNullOrEmpty(nickname))
                nickname = param.SS_SmtpMailAddress;

            MailAddress from = new MailAddress(param.SS_SmtpMailAddress, nickname, Encoding.UTF8);

            // The test mail is sent from and to the configured address, so a successful Send
            // confirms that the server accepted mail for that mailbox.
            MailAddress to = new MailAddress(param.SS_SmtpMailAddress, param.SS_SmtpMailAddress, Encoding.UTF8);
            MailMessage message = new MailMessage(from, to);
            message.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
            message.SubjectEncoding = Encoding.UTF8;
            message.BodyEncoding = Encoding.UTF8;
            message.Body = "This is an e-mail message sent automatically by SydeLio while testing the SMTP settings for your APP site.";
            message.IsBodyHtml = false;
            // The subject names the host of the current request, which tells apart tests made from
            // different sites.
            message.Subject = "SydeLio Test Message for " + Request.Url.Host;

            client.Send(message);
        }
        catch (Exception ex)
        {
            re.Ready = false;
            re.Message = "Your configuration is NOT valid: " + ex.Message;
            return re;
        }

        re.Ready = true;

        re.Message = "Congratulations! The test completed successfully. Your configuration is valid!";
        return re;
    }

    private static void ValidParam(ConfigParam param)
    {
        // The checks run in order and the first missing field throws, so only one problem is
        // reported at a time.
        if (string.IsNullOrEmpty(param.SS_SmtpServerName)) throw new Exception("Require Server Name");
        if (string.IsNullOrEmpty(param.SS_SmtpServerPort)) throw new Exception("Require Server Port");

        int _server_port_;
        // For example, "587" passes, while "0", "70000" and "abc" are each rejected with the same
        // message.
        if (!Int32.TryParse(param.SS_SmtpServerPort, out _server_port_) || _server_port_ < 1 || _server_port_ > 65535)
        {
            throw new Exception("Invalid Server Port, must be a number and between 1 and 65535");
        }

        if (string.IsNullOrEmpty(param.SS_SmtpMailUsername)) throw new Exception("Require Username");
        if (string.IsNullOrEmpty(param.SS_SmtpMailPassword)) throw new Exception("Require Password");
        if (string.IsNullOrEmpty(param.SS_SmtpMailAddress)) throw new Exception("Require Email Address");
    }

    #endregion

    private string _siteid;
    private string subsitepath;

    private Account acc;
}
