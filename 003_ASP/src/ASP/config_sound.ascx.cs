/*
 * Backs the dashboard sound settings control. Visitor, request, invitation, message, nudge, join
 * and operating-hours sounds, each paired with a volume, are loaded and saved as strings through
 * Ajax methods. OnInit resolves the current account and registers the instance with SydeLioAjax.
 * LoadConfig fills a ConfigParam through SiteUtility.LoadConfig. SaveConfig first normalizes every
 * field so that blank values become null, then hands the object to SiteUtility.SaveConfig.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web.UI;
using SydeLio;

namespace ASP
{
    [CompilerGlobalScopeAttribute]
    public class dashboard_config_sound_ascx : SydeLioController
    {
        private string _siteid;
        private string subsitepath;
        private Account acc;
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            acc = SiteUtility.GetCurrentAccount();
            subsitepath = acc.Customer.GetSubsiteRoot();
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLioAjax.Register(this);
        }

        [SydeLioAjaxMethod]
        public ConfigParam LoadConfig()
        {
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            return param;
        }

        /// <summary>
        /// Collapses null, empty and whitespace-only strings to null and trims everything else, so
        /// " beep " becomes "beep".
        /// </summary>
        static string TrimToNull(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            str = str.Trim();
            if (str.Length == 0)
                return null;
            return str;
        }

        /// <summary>
        /// Normalizes a field in place: it is trimmed, and it becomes null when it is blank or
        /// equal to defval. With defval "" the equality test can never match, because TrimToNull
        /// never returns an empty string, so only the blank-to-null rule applies.
        /// </summary>
        static void TrimToNull(ref string str, string defval)
        {
            str = TrimToNull(str);
            if (str == defval)
                str = null;
        }

        [SydeLioAjaxMethod]
        public ConfigResult SaveConfig(ConfigParam param)
        {
            ConfigResult result = new ConfigResult();
            // All fourteen fields are normalized before saving, so " 50 " is stored as "50" and "
            // " as null. param is dereferenced here without a null check, so a null argument
            // throws NullReferenceException.
            TrimToNull(ref param.SoundVisitor, "");
            TrimToNull(ref param.SoundVisitorVolume, "");
            TrimToNull(ref param.SoundRequest, "");
            TrimToNull(ref param.SoundRequestVolume, "");
            TrimToNull(ref param.SoundInvitation, "");
            TrimToNull(ref param.SoundInvitationVolume, "");
            TrimToNull(ref param.SoundMessage, "");
            TrimToNull(ref param.SoundMessageVolume, "");
            TrimToNull(ref param.SoundNudge, "");
            TrimToNull(ref param.SoundNudgeVolume, "");
            TrimToNull(ref param.SoundJoin, "");
            TrimToNull(ref param.SoundJoinVolume, "");
            TrimToNull(ref param.SoundOperatingHours, "");
            TrimToNull(ref param.SoundOperatingHoursVolume, "");

            SiteUtility.SaveConfig(param);
            // Ready is reported true once SaveConfig returns. An exception from the save
            // propagates to the caller instead of producing a result.
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";

            return result;
        }

        [Serializable]
        public class ConfigParam
        {
            public string SoundVisitor;
            public string SoundVisitorVolume;
            public string SoundRequest;
            public string SoundRequestVolume;
            public string SoundInvitation;
            public string SoundInvitationVolume;
            public string SoundMessage;
            public string SoundMessageVolume;
            public string SoundNudge;
            public string SoundNudgeVolume;
            public string SoundJoin;
            public string SoundJoinVolume;
            public string SoundOperatingHours;
            public string SoundOperatingHoursVolume;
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
