/*
 * Builds a block of script text during initialization for embedding the chat client. It reads a
 * text template from disk and fills in the site URL base and the upper-cased customer id. It then
 * appends a script that passes a fixed user name and a user key into the client's SydeLio_OnInit
 * hook. The key comes from CurrentUserKey and goes through Utility.BasicEncrypt first when the
 * loaded MyConfig selects "Basic". The finished text is held in _scriptcode and read back through
 * ScriptCode, and the control adds no child controls of its own.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Handlers;
    using System.Web.Hosting;
    using System.Web.Query.Dynamic;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class dashboard_chatapi_userkey_demo_ascx : global::SydeLioController {
        
        /// <summary>
        /// The first instance constructed reads the string resource into __stringResource and sets
        /// this flag, so later instances reuse that object through FrameworkInitialize.
        /// </summary>
        private static bool @__initialized;
        
        private static global::System.Object @__stringResource;

        private global::Account _acc;
        private global::Customer _cust;
        private string _urlbase;
        private string _scriptcode;

        protected override void OnInit(global::System.EventArgs e) {
            base.OnInit(((global::System.EventArgs)(e)));
            this.Title = "Set User Key Demo";
            // The account must be fetched first because _cust, and through it the customer id used
            // below, both come from it.
            _acc = global::SiteUtility.GetCurrentAccount(true);
            this._cust = _acc.Customer;
            this._urlbase = global::SiteUtility.MakeUrlBase();
            string template;
            // Server.MapPath resolves the relative name against the current request path, and the
            // using block disposes the reader even if reading throws.
            using(var rdr = new System.IO.StreamReader(Server.MapPath("template_script1.txt")))
            {
                template = rdr.ReadToEnd();
            }
            // Upper-casing applies only to the template placeholder; the HCCID property returns
            // the plain ToString form.
            string hccid = this._cust.CustomerId.ToString().ToUpper();
            _scriptcode = template.Replace("#URLBASE#",this._urlbase)
                .Replace("#HCCID#", hccid);
            string key = this.CurrentUserKey;
            var cfg = new MyConfig();
            global::SiteUtility.LoadConfig(((object)(cfg)));
            // Only "Basic" changes the key. Any other mode, including a null mode, matches no case
            // and leaves the key as CurrentUserKey returned it.
            switch (cfg.UserKeyEncryptMode)
            {
                case "Basic":
                    key = global::Utility.BasicEncrypt(key, cfg.UserKeyEncryptBasicKey);
                    break;
            }

            // EncodeJScriptString escapes the key before it is concatenated into the script
            // literal; the user name is a fixed literal and is not encoded.
            _scriptcode += @"<script type='text/javascript'>function SydeLio_OnInit() { SydeLio_SetUserName('HelloWorld'," + SydeLio.ChatWebUtility.EncodeJScriptString(key) + @") } </script>";
        }

        public string HCCID
        {
            get
            {
                return this._cust.CustomerId.ToString();
            }
        }

        /// <summary>
        /// Returns the same fixed string on every call, whatever the request or account.
        /// </summary>
        public string CurrentUserKey
        {
            get
            {
                return "hello@world.com";
            }
        }

        public string ScriptCode
        {
            get
            {
                return this._scriptcode;
            }
        }
    
        /// <summary>
        /// Casts the context profile; a profile of any other type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(dashboard_chatapi_userkey_demo_ascx @__ctrl) {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(dashboard_chatapi_userkey_demo_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public dashboard_chatapi_userkey_demo_ascx() {
            ((global::System.Web.UI.UserControl)(this)).AppRelativeVirtualPath = "~/dashboard/chatapi_userkey_demo.ascx";
            if ((dashboard_chatapi_userkey_demo_ascx.@__initialized == false)) {
                dashboard_chatapi_userkey_demo_ascx.@__stringResource = this.ReadStringResource();
                dashboard_chatapi_userkey_demo_ascx.@__initialized = true;
            }
        }

        /// <summary>
        /// Filled by SiteUtility.LoadConfig in OnInit, and only its two fields are read afterwards.
        /// </summary>
        [Serializable]public class MyConfig
        {
            public string UserKeyEncryptMode;
            public string UserKeyEncryptBasicKey;
        }
    }
}
