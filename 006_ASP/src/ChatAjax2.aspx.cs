/*
 * Serves the AJAX calls of a live-chat page. OnInit fetches the portal into _portal and registers
 * the page, so every attribute-marked method below depends on it having run first. The
 * chat-session methods build a place key from the visitor's unique id, look up the support session
 * channel and the visitor's user, and act through that user's last connection: emailing the
 * transcript, rating the agent or storing a comment. SendFeedback trims and validates form input,
 * builds an identity and a feedback record, and passes them to the support agent place.
 * LoadUploader returns rendered upload-control markup.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Security.Cryptography;
using SydeLio;

public class livechat2_chatajax2 : System.Web.UI.Page, IRequiresSessionState
{
    #region Protected Methods

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // The portal must be set before registration, because every AJAX method reads _portal.
        this._portal = SydeLioSystem.Instance.GetOrCreatePortal();

        // Registering the page lets client script call the methods marked with SydeLioAjaxMethod.
        SydeLioAjax.Register(this);
    }

    #endregion

    #region Public Methods

    [SydeLioAjaxMethod]
    public void SendToEmail(string mail)
    {
        string uniqueId = ChatWebUtility.InitUniqueId();

        // The place key joins a fixed prefix and the visitor id, for example id abc gives
        // SupportSession:abc.
        string key = "SupportSession:" + uniqueId;

        SupportSessionChannel channel = this._portal.GetPlace(key) as SupportSessionChannel;
        if (channel == null || channel.Session == null)
        {
            throw new Exception("Session has expired.");
        }
        ChatPlaceUser user = channel.FindUser(uniqueId);
        if (user == null)
        {
            throw new Exception("Session has expired.");
        }

        // After the loop this holds the last connection enumerated; with no connections it stays
        // null.
        ChatConnection connection = null;
        foreach (ChatConnection conn in user.GetConnections())
        {
            connection = conn;
        }
        // With no connection the call returns without sending anything and without an error.
        if (connection != null)
        {
            channel.SendToEmail(connection, mail);
        }
    }

    [Serializable]
    public class SurveyParam
    {
        public string Email;
        public bool SendLog;
        public string Rating;
        public string Comment;
    }

    [Serializable]
    public class SurveyResult
    {
        public bool Ready;
        public string ErrCode;
        public string Field;
        public string Message;
    }

    /// <summary>
    /// Reports failures through the returned SurveyResult instead of throwing. The three
    /// expired-session checks give the same ErrCode but differently punctuated messages.
    /// </summary>
    [SydeLioAjaxMethod]
    public SurveyResult SaveSurvey(SurveyParam param)
    {
        SurveyResult result = new SurveyResult();

        string uniqueId = ChatWebUtility.InitUniqueId();

        string key = "SupportSession:" + uniqueId;

        SupportSessionChannel channel = this._portal.GetPlace(key) as SupportSessionChannel;
        if (channel == null)
        {
            result.ErrCode = "SessionExpired";
            result.Message = "Session has expired.";
            return result;
        }
        if (channel.Session == null)
        {
            result.ErrCode = "SessionExpired";
            result.Message = "Session has expired!";
            return result;
        }
        ChatPlaceUser user = channel.FindUser(uniqueId);
        if (user == null)
        {
            result.ErrCode = "SessionExpired";
            result.Message = "Session has expired..";
            return result;
        }

        ChatConnection connection = null;
        foreach (ChatConnection conn in user.GetConnections())
        {
            connection = conn;
        }

        // The transcript email and the rating both need a connection, so they are skipped when
        // none exists.
        if (connection != null)
        {
            if (param.SendLog)
            {
                channel.SendToEmail(connection, param.Email);
            }
            if (!string.IsNullOrEmpty(param.Rating))
            {
                channel.SetAgentRating(connection, param.Rating);
            }
        }
        // The comment is stored by session id and does not depend on a connection, so it is saved
        // even when the log and rating were skipped.
        if (!string.IsNullOrEmpty(param.Comment))
        {
            using (SydeLioDataProvider provider = new SydeLioDataProvider())
            {
                provider.SetSessionComment(channel.Session.SessionId.ToString(), param.Comment);
            }
        }

        // Uses the localized thank-you text for the current culture, falling back to a fixed
        // English text when the lookup returns null or empty.
        result.Message = this._portal.GetStrings(ChatApi.CurrentCulture).GetStringOrNull("SS_MESSAGE_THANKSFORSURVEY");
        if (string.IsNullOrEmpty(result.Message))
        {
            result.Message = "Thank you very much!";
        }
        result.Ready = true;
        return result;
    }

    [Serializable]
    public class FeedbackParam
    {
        public string Name;
        public string Email;
        public string Subject;
        public string Message;
        public string CustomData;
        public string PageUrl;
        public string PageTitle;
        public string OAuthId;
        public string OAuthUserId;
    }

    [Serializable]
    public class FeedbackResult
    {
        public bool Ready;
        public string ErrCode;
        public string Field;
        public string Message;
    }

    /// <summary>
    /// The forwarded-for header is used only when the request is local; any other request reports
    /// the direct client address.
    /// </summary>
    private static string GetIP(System.Web.HttpContext context)
    {
        string tempIP = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (!string.IsNullOrEmpty(tempIP) && context.Request.IsLocal)
        {
            return tempIP;
        }
        return context.Request.UserHostAddress;
    }

    [SydeLioAjaxMethod]
    public FeedbackResult SendFeedback(FeedbackParam param)
    {
        FeedbackResult result = new FeedbackResult();

        // Trimming runs before validation, so input of only spaces counts as empty.
        if (param.Name != null)
        {
            param.Name = param.Name.Trim();
        }
        if (param.Email != null)
        {
            param.Email = param.Email.Trim();
        }
        if (param.Subject != null)
        {
            param.Subject = param.Subject.Trim();
        }
        if (param.Message != null)
        {
            param.Message = param.Message.Trim();
        }

        if (string.IsNullOrEmpty(param.Name))
        {
            result.Field = "Name";
            result.ErrCode = "RequireName";
            result.Message = this._portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_PLEASETYPENAME");
            return result;
        }
        // The 50-character limit is checked after trimming.
        if (param.Name.Length > 50)
        {
            result.Field = "Name";
            result.ErrCode = "WrongName";
            result.Message = this._portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_NAMEWRONGLENGTH");
            return result;
        }

        if (string.IsNullOrEmpty(param.Email))
        {
            result.Field = "Email";
            result.ErrCode = "RequireEmail";
            result.Message = this._portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_PLEASETYPEEMAIL");
            return result;
        }
        // Accepts letters, digits and ._%- before the at sign, a dotted domain, and a final label
        // of 2 to 12 letters, ignoring case.
        Regex emailParser = new Regex(@"^[A-Z0-9._%-]+@[A-Z0-9.-]+\.[A-Z]{2,12}$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (!emailParser.IsMatch(param.Email))
        {
            result.Field = "Email";
            result.ErrCode = "WrongEmail";
            result.Message = this._portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_PLEASETYPEEMAIL");
            return result;
        }

        // A missing subject is derived from the message; an empty but non-null message gives an
        // empty subject.
        if (string.IsNullOrEmpty(param.Subject))
        {
            if (param.Message == null)
            {
                result.Field = "Message";
                result.ErrCode = "RequireMessage";
                result.Message = "Please type a message.";
                return result;
            }
            // A message of 80 characters gives a subject of its first 50 characters plus six dots,
            // 56 characters in all.
            if (param.Message.Length > 50)
            {
                param.Subject = param.Message.Substring(0, 50) + "......";
            }
            else
            {
                param.Subject = param.Message;
            }
        }

        // A derived subject is at most 56 characters, so only a typed subject can reach this
        // branch. A 250-character subject is moved in full to the top of the message, followed by
        // a blank line, and then cut to 50 characters plus six dots.
        if (param.Subject.Length > 198)
        {
            param.Message = param.Subject + "\r\n\r\n" + param.Message;
            param.Subject = param.Subject.Substring(0, 50) + "......";
        }

        SupportFeedback feedback = new SupportFeedback();

        try
        {
            SydeLioSupportAgentChannel agent = (SydeLioSupportAgentChannel)this._portal.GetPlace("SupportAgent");

            bool newUniqueId;
            // Without a logged-on identity an anonymous one is built from the visitor id and
            // request IP; otherwise the existing one is rebuilt with the typed name, keeping its
            // anonymity flag, id and IP.
            AppChatIdentity identity = (AppChatIdentity)ChatWebUtility.GetLogonIdentity();
            if (identity == null)
            {
                string uniqueId = ChatWebUtility.InitUniqueId(out newUniqueId);
                identity = new AppChatIdentity(param.Name, true, uniqueId, livechat2_chatajax2.GetIP(this.Context));
            }
            else
            {
                identity = new AppChatIdentity(param.Name, identity.IsAnonymous, identity.UniqueId, identity.IPAddress);
            }

            feedback.PageUrl = param.PageUrl;
            feedback.PageTitle = param.PageTitle;

            // An existing customer entry supplies the visitor details; otherwise they are read
            // from the current request.
            SupportCustomerItem customerItem = agent.FindCustomerItem(identity.UniqueId);
            if (customerItem != null)
            {
                customerItem.CopyTo(feedback);
            }
            else
            {
                feedback.IPAddress = identity.IPAddress;
                feedback.Culture = ChatApi.CurrentCulture;
                feedback.Browser = ChatWebUtility.GetBrowser();
                feedback.Platform = ChatWebUtility.GetPlatform();

                feedback.Referrer = Convert.ToString(Request.UrlReferrer);
            }

            // These form values are set after the copy, so they override whatever the customer
            // entry supplied.
            feedback.Name = param.Name;
            feedback.Email = param.Email;
            feedback.Title = param.Subject;
            feedback.Content = param.Message;
            feedback.CustomData = param.CustomData;

            agent.AddFeedback(identity, feedback);
        }
        catch (Exception e)
        {
            result.ErrCode = "Unknown";
            result.Message = e.GetBaseException().Message;
            return result;
        }

        result.Ready = true;
        return result;
    }

    [SydeLioAjaxMethod]
    public string LoadUploader()
    {
        CuteWebUI.MvcUploader uploader = new CuteWebUI.MvcUploader(this.Context);

        uploader.Name = "uploader";
        uploader.SetAdvancedOption(CuteWebUI.UploaderAdvancedOption.MultipleFilesUpload, true.ToString());
        uploader.SetAdvancedOption(CuteWebUI.UploaderAdvancedOption.AjaxUpload, true.ToString());
        // The upload URL is resolved against the current request URL, so the handler is found in
        // the same directory as this page.
        uploader.UploadUrl = new System.Uri(Request.Url, "uploadurl.ashx").ToString();

        return uploader.Render();
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Set in OnInit and shared by all the AJAX methods.
    /// </summary>
    private SydeLioPortal _portal;

    #endregion

    #region Protected Fields

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    #endregion

}
