/*
 * Backs the dashboard control for embedded chat custom text and offers load and save as Ajax
 * methods. OnInit resolves the current account and registers the instance with SydeLioAjax.
 * LoadConfig fills a ConfigParam through SiteUtility and attaches the language list from
 * ConfigLangItem. SaveConfig writes the object back the same way and returns a ConfigResult
 * carrying a fixed success message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web.UI;
using SydeLio;

namespace ASP
{
    [CompilerGlobalScopeAttribute]
    public class dashboard_config_embedtext_ascx : SydeLioController
    {
        private string _siteid;
        private string subsitepath;
        private Account acc;
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Title = "Embedded Chat Custom Text";
            acc = SiteUtility.GetCurrentAccount();
            subsitepath = acc.Customer.GetSubsiteRoot();
            _siteid = acc.Customer.CustomerId.ToString();
            SydeLioAjax.Register(this);
        }

        [SydeLioAjaxMethod]
        public ConfigParam LoadConfig()
        {
            // SiteUtility.LoadConfig fills the general fields of param first. The language items
            // are then loaded on their own through ConfigLangItem.
            ConfigParam param = new ConfigParam();
            SiteUtility.LoadConfig(param);
            param.LangItems = ConfigLangItem.LoadLangList().ToArray();
            return param;
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only input and the trimmed string otherwise,
        /// so " en " gives "en" and "   " gives null.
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

        [SydeLioAjaxMethod]
        public ConfigResult SaveConfig(ConfigParam param)
        {
            ConfigResult result = new ConfigResult();

            // A null param is rejected before anything is saved, so nothing is written in that
            // case.
            if (param == null)
                throw new ArgumentNullException("param");

            SiteUtility.SaveConfig(param);
            // A null LangItems leaves the stored language list as it is, while an empty array is
            // still passed on to SaveLangList.
            if (param.LangItems != null)
            {
                ConfigLangItem.SaveLangList(param.LangItems);
            }

            // Ready is set only after both saves return, and Field and ErrCode stay null on
            // success.
            result.Ready = true;
            result.Message = "Your configuration has been successfully saved!";

            return result;
        }

        [Serializable]
        public class ConfigParam
        {
            public ConfigLangItem[] LangItems;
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
