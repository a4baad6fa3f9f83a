/*
 * Serves the support chat page's AJAX calls for emailing the chat log, saving an end-of-chat
 * survey, submitting offline feedback and rendering a file uploader. OnInit fetches the portal
 * into _portal and registers the page with the AJAX layer, so every attributed method below runs
 * only after that field is set. The session-bound methods rebuild the place name "SupportSession:"
 * plus the visitor's unique id, look up that channel and its user, and act through the user's chat
 * connection. Failures come back either as thrown exceptions (SendToEmail) or as result objects
 * carrying ErrCode, Field and Message for the client to show.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SydeLio;
using System.Text.RegularExpressions;

namespace ASP
{
    public class livechat2_chatajax2_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected HtmlForm form1;

        private SydeLioPortal _portal;

        /// <summary>
        /// Builds the page's control tree in code: a doctype and html opening literal, a head with
        /// an empty title, and a body holding form1 with an empty div.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            Controls.Add(new LiteralControl("\r\n<!DOCTYPE html>\r\n\r\n\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            var head = new HtmlHead("head");
            head.Controls.Add(new HtmlTitle());
            Controls.Add(head);
            Controls.Add(new LiteralControl("\r\n<body>\r\n\t"));
            form1 = new HtmlForm();
            form1.ID = "form1";
            form1.Controls.Add(new LiteralControl("\r\n\t\t<div>\r\n\t\t</div>\r\n\t"));
            Controls.Add(form1);
            Controls.Add(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            _portal = global::SydeLioSystem.Instance.GetOrCreatePortal();
            // Registers the page so that its methods marked with the AJAX attribute can be called
            // from the client; this needs _portal to be set first, because those methods read it.
            SydeLioAjax.Register(this);
        }

        [SydeLioAjaxMethod]
        public void SendToEmail(string mail)
        {
            // The unique id is both the channel-name suffix and the user key, so both lookups
            // depend on the same visitor id.
            string uid = ChatWebUtility.InitUniqueId();
            string pn = "SupportSession:" + uid;
            var place = _portal.GetPlace(pn) as SupportSessionChannel;
            // A missing channel and a channel without a live Session both count as expired.
            if (place == null || place.Session == null)
            {
                throw new Exception("Session has expired.");
            }

            var user = place.FindUser(uid);
            if (user == null)
            {
                throw new Exception("Session has expired.");
            }

            ChatConnection conn = null;
            // Keeps whichever connection is enumerated last; if the user has none, conn stays null
            // and nothing is sent, with no error.
            foreach (var x in user.GetConnections())
            {
                conn = x;
            }

            if (conn != null)
            {
                place.SendToEmail(conn, mail);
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

        [SydeLioAjaxMethod]
        public SurveyResult SaveSurvey(SurveyParam param)
        {
            var res = new SurveyResult();

            string uid = ChatWebUtility.InitUniqueId();
            string pn = "SupportSession:" + uid;
            var place = _portal.GetPlace(pn) as SupportSessionChannel;

            // All three expiry branches share ErrCode "SessionExpired"; only the message
            // punctuation tells them apart.
            if (place == null)
            {
                res.ErrCode = "SessionExpired";
                res.Message = "Session has expired.";
                return res;
            }

            if (place.Session == null)
            {
                res.ErrCode = "SessionExpired";
                res.Message = "Session has expired!";
                return res;
            }
            var user = place.FindUser(uid);
            if (user == null)
            {
                res.ErrCode = "SessionExpired";
                res.Message = "Session has expired..";
                return res;
            }
            ChatConnection conn = null;
            foreach (var x in user.GetConnections())
            {
                conn = x;
            }

            // Emailing and rating need a connection and are skipped without one, but the comment
            // below is still saved.
            if (conn != null)
            {
                if (param.SendLog)
                {
                    place.SendToEmail(conn, param.Email);
                }
                if (!string.IsNullOrEmpty(param.Rating))
                {
                    place.SetAgentRating(conn, param.Rating);
                }
            }
            if (!string.IsNullOrEmpty(param.Comment))
            {
                using (var dp = new SydeLioDataProvider())
                {
                    // Session cannot be null here, because the branch above already returned in
                    // that case.
                    dp.SetSessionComment(place.Session.SessionId.ToString(), param.Comment);
                }
            }

            // Uses the localized thank-you text for the current culture and falls back to the
            // fixed English text when the key has no value.
            res.Message = _portal.GetStrings(ChatApi.CurrentCulture).GetStringOrNull("SS_MESSAGE_THANKSFORSURVEY");
            if (string.IsNullOrEmpty(res.Message))
            {
                res.Message = "Thank you very much!";
            }
            res.Ready = true;
            return res;
        }

        /// <summary>
        /// Returns the X-Forwarded-For header only when the request is local and the header is set;
        /// otherwise it returns the direct client address.
        /// </summary>
        private static string GetIP(HttpContext context)
        {
            string tmp = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!String.IsNullOrEmpty(tmp) && context.Request.IsLocal)
            {
                return tmp;
            }
            return context.Request.UserHostAddress;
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

        [SydeLioAjaxMethod]
        public FeedbackResult SendFeedback(FeedbackParam param)
        {
            var res = new FeedbackResult();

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
                res.Field = "Name";
                res.ErrCode = "RequireName";
                res.Message = _portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_PLEASETYPENAME");
                return res;
            }
            // Checked after trimming, so a 52-character name with surrounding spaces that trims to
            // 50 passes.
            if (param.Name.Length > 50)
            {
                res.Field = "Name";
                res.ErrCode = "WrongName";
                res.Message = _portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_NAMEWRONGLENGTH");
                return res;
            }

            if (string.IsNullOrEmpty(param.Email))
            {
                res.Field = "Email";
                res.ErrCode = "RequireEmail";
                res.Message = _portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_PLEASETYPEEMAIL");
                return res;
            }

            // Expects characters before "@", a domain, a dot and a 2 to 12 letter ending,
            // case-insensitive; a failed match reuses the same localized message as a missing
            // email.
            var reg = new Regex("^[A-Z0-9._%-]+@[A-Z0-9.-]+\\.[A-Z]{2,12}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!reg.IsMatch(param.Email))
            {
                res.Field = "Email";
                res.ErrCode = "WrongEmail";
                res.Message = _portal.GetStrings(ChatApi.CurrentCulture).GetString("SS_MESSAGE_PLEASETYPEEMAIL");
                return res;
            }

            // With no subject, an 80-character message gives its first 50 characters plus "......"
            // (56 characters), and a 30-character message is used whole.
            if (string.IsNullOrEmpty(param.Subject))
            {
                if (param.Message.Length > 50)
                {
                    param.Subject = param.Message.Substring(0, 50) + "......";
                }
                else
                {
                    param.Subject = param.Message;
                }
            }
            // A subject over 198 characters is put in front of the message body, separated by a
            // blank line, and then cut to 50 characters plus "......".
            if (param.Subject.Length > 198)
            {
                param.Message = param.Subject + "\r\n\r\n" + param.Message;
                param.Subject = param.Subject.Substring(0, 50) + "......";
            }

            var fb = new SupportFeedback();

            // Any exception from the channel lookup through AddFeedback becomes ErrCode "Unknown",
            // with the innermost exception's message.
            try
            {
                //----------------get channel "SupportAgent"
                var place = (SydeLioSupportAgentChannel)this._portal.GetPlace("SupportAgent");

                //--------create user
                var user = ChatWebUtility.GetLogonIdentity();
                if (user == null)
                {
                    bool isTemp = false;
                    string key = ChatWebUtility.InitUniqueId(out isTemp);
                    user = new AppChatIdentity(param.Name, true, key, GetIP(this.Context));
                }
                else
                {
                    // Rebuilds a logged-on identity under the name typed in the form, keeping its
                    // anonymity flag, unique id and IP address.
                    user = new AppChatIdentity(param.Name, user.IsAnonymous, user.UniqueId, user.IPAddress);
                }

                fb.PageUrl = param.PageUrl;
                fb.PageTitle = param.PageTitle;
                var item = place.FindCustomerItem(user.UniqueId);
                // Visitor details known to the channel are copied when available; otherwise they
                // are read from the current request.
                if (item != null)
                {
                    item.CopyTo(fb);
                }
                else
                {
                    fb.IPAddress = user.IPAddress;
                    fb.Culture = ChatApi.CurrentCulture;
                    fb.Browser = ChatWebUtility.GetBrowser();
                    fb.Platform = ChatWebUtility.GetPlatform();
                    fb.Referrer = Convert.ToString(Request.UrlReferrer);
                }

                fb.Name = param.Name;
                fb.Email = param.Email;
                fb.Title = param.Subject;
                fb.Content = param.Message;

                fb.CustomData = param.CustomData;

                place.AddFeedback(user, fb);
            }
            catch (Exception ex)
            {
                res.ErrCode = "Unknown";
                res.Message = ex.GetBaseException().Message;
                return res;
            }


            res.Ready = true;
            return res;
        }

        [SydeLioAjaxMethod]
        public string LoadUploader()
        {
            var mp = new CuteWebUI.MvcUploader(this.Context);
            mp.Name = "uploader";
            mp.SetAdvancedOption(CuteWebUI.UploaderAdvancedOption.DesignTimeSupport, "True");
            mp.SetAdvancedOption(CuteWebUI.UploaderAdvancedOption.EnableAjaxUploading, "True");
            mp.UploadUrl = new Uri(this.Request.Url, "uploadurl.ashx").ToString();
            return mp.Render();
        }
    }
}

/// <summary>
/// Adds nothing to the base handler except IRequiresSessionState, which gives its requests
/// read-write access to session state.
/// </summary>
public class AjaxHandler : SydeLio.ChatAjaxHandler, System.Web.SessionState.IRequiresSessionState
{ 
}
