/*
 * Holds the process-wide state of a desktop chat-agent client in one static class: server URLs, a
 * shared cookie container, the support web service, the chat client, the main form and the tray
 * icon. SetupUrlBase has to run before Run or any request helper, because it creates the cookie
 * container and service they all use. Run then loads languages, loops on a login dialog, records
 * the server clock offset, builds the chat client and main form, runs the message loop, and starts
 * again at login when Logoff is set. The other members wrap message boxes, prompts, per-type
 * singleton forms, tray balloons and the per-agent chat limit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Net;
using System.Threading;
using System.Configuration;
using System.Drawing;
using SydeLio.Subsite;
using SydeLio.Controls;
using SydeLio.Forms;

namespace SydeLio
{
    public class MyApp
    {
        /// <summary>
        /// Stays null unless other code assigns it.
        /// </summary>
        public static string Version;

        /// <summary>
        /// Shared UI font, filled once by the static constructor.
        /// </summary>
        public static Font DefaultFont;

        /// <summary>
        /// Tries to build the preferred font; if construction throws, the system message-box font
        /// is used, so DefaultFont is never left unset.
        /// </summary>
        static MyApp() {
            try
            {
                DefaultFont = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(1)));
            }
            catch (Exception) {
                DefaultFont = System.Drawing.SystemFonts.MessageBoxFont;
            }
        }

        #region URL Base

        /// <summary>
        /// Normalised root of the server, always ending in "/" or empty; written only by
        /// SetupUrlBase.
        /// </summary>
        private static string _siteurl;
        private static string _siteid;
        private static string _username;
        private static string _password;

        /// <summary>
        /// Server-side settings, filled outside this class; the idle-policy getters and
        /// DoInviteCustomer read it.
        /// </summary>
        private static Dictionary<string, string> _settings = new Dictionary<string, string>();

        public static string SiteUrl
        {
            get { return _siteurl; }
        }

        public static string SiteId
        {
            get { return _siteid; }
            set { _siteid = value; }
        }

        public static string UserName
        {
            get { return _username; }
            set { _username = value; }
        }

        public static string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Builds a web-console login URL that carries the agent's HCUSER cookie and the target
        /// path, both URL-encoded. The cookie is looked up under the "livechat2/" path of SiteUrl,
        /// so SetupUrlBase must already have created _cookie. If several cookies named HCUSER
        /// match, the last one wins. With none, HCUSER is sent empty.
        /// </summary>
        public static string LoginToSubsiteUrl(string path)
        {
            string hcuser = "";
            CookieCollection cc = _cookie.GetCookies(new Uri(SiteUrl + "livechat2/"));
            foreach (Cookie c in cc)
            {
                if (c.Name == "HCUSER")
                {
                    hcuser = c.Value;
                }
            }
            return SiteUrl + "webconsole/winlogin.aspx?HCCID=" + MyApp.SiteId
                + "&HCUSER=" + MyUtility.UrlEncode(hcuser) + "&ReturnUrl=" + MyUtility.UrlEncode(path);

        }

        /// <summary>
        /// Every request made this way shares the application cookie container, so it carries the
        /// same session as the support service and chat client.
        /// </summary>
        public static HttpWebRequest CreateSubsiteRequest(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.CookieContainer = _cookie;
            return req;
        }

        public static Dictionary<string, string> Settings
        {
            get { return _settings; }
        }

        /// <summary>
        /// Returns the away timeout in minutes, or -1 when the policy is off or the value does not
        /// parse. Example: enabled "1" with timeout "15" gives 15, and timeout "abc" gives -1. Both
        /// keys must exist in Settings, or the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public static int IdlePolicyAwayTimeout
        {
            get
            {
                if (_settings["IdlePolicyAwayEnabled"] != "1")
                {
                    return -1;
                }
                int minutes = -1;
                if (int.TryParse(_settings["IdlePolicyAwayTimeout"], out minutes))
                {
                    return minutes;
                }
                return -1;
            }
        }

        /// <summary>
        /// Same rule as IdlePolicyAwayTimeout, for the lock policy keys: minutes, or -1 when the
        /// policy is disabled or unparsable.
        /// </summary>
        public static int IdlePolicyLockTimeout
        {
            get
            {
                if (_settings["IdlePolicyLockEnabled"] != "1")
                {
                    return -1;
                }
                int minutes = -1;
                if (int.TryParse(_settings["IdlePolicyLockTimeout"], out minutes))
                {
                    return minutes;
                }
                return -1;
            }
        }

        /// <summary>
        /// Same rule for the logout policy keys: minutes, or -1 when disabled or unparsable.
        /// </summary>
        public static int IdlePolicyLogoutTimeout
        {
            get
            {
                if (_settings["IdlePolicyLogoutEnabled"] != "1")
                {
                    return -1;
                }
                int minutes = -1;
                if (int.TryParse(_settings["IdlePolicyLogoutTimeout"], out minutes))
                {
                    return minutes;
                }
                return -1;
            }
        }

        /// <summary>
        /// Same rule for the disconnect policy keys: minutes, or -1 when disabled or unparsable.
        /// </summary>
        public static int IdlePolicyDisconnectTimeout
        {
            get
            {
                if (_settings["IdlePolicyDisconnectEnabled"] != "1")
                {
                    return -1;
                }
                int minutes = -1;
                if (int.TryParse(_settings["IdlePolicyDisconnectTimeout"], out minutes))
                {
                    return minutes;
                }
                return -1;
            }
        }

        /// <summary>
        /// Set by SetupUrlBase to SiteUrl plus "livechat2/"; the support service and chat client
        /// URLs are built on it.
        /// </summary>
        private static string _baseurl;

        public static string BaseUrl
        {
            get { return _baseurl; }
        }

        #region Path

        /// <summary>
        /// Install folder worked out by Run; CombineBaseDir depends on it, so it is null before Run
        /// starts.
        /// </summary>
        internal static string _localbasedir;

        public static string CombineBaseDir(string suffix)
        {
            return Path.Combine(_localbasedir, suffix);
        }

        #endregion

        #endregion

        /// <summary>
        /// Set elsewhere to ask Run to return to the login dialog after the main form closes,
        /// instead of leaving the loop.
        /// </summary>
        public static bool Logoff = false;

        private static MainForm _form;
        private static CookieContainer _cookie;
        private static SydeLioSupportService _service;

        private static string _zchatwebsite;

        private static ChatClient _client;

        /// <summary>
        /// Server time and local time captured together right after login; their difference is the
        /// clock offset used by the time conversions.
        /// </summary>
        private static DateTime _serverTime = DateTime.Now;
        private static DateTime _clientTime = DateTime.Now;

        private static IWebProxy _proxy;
        /// <summary>
        /// When set, GetDefaultProxy returns this explicit proxy instead of the system default.
        /// </summary>
        public static System.Net.WebProxy SettingProxy;

        /// <summary>
        /// Decides the scheme that CreateMLCWS forces onto the main-site service URL.
        /// </summary>
        public static bool EnableSSL = false;
        /// <summary>
        /// True only between a successful logon check in Run and the next pass of the login loop;
        /// LogToServer stays silent otherwise.
        /// </summary>
        private static bool _loginok = false;

        public static MainForm MainForm
        {
            get { return _form; }
        }

        public static CookieContainer AppCookie
        {
            get { return _cookie; }
        }

        public static SydeLioSupportService AppService
        {
            get { return _service; }
        }

        /// <summary>
        /// Getter throws when no server name has been set. CreateMLCWS appends "mlcws.asmx"
        /// straight onto this value, so it is expected to end with "/".
        /// </summary>
        public static string SydeLioWebsite
        {
            get
            {
                if (string.IsNullOrEmpty(_zchatwebsite))
                {
                    throw new Exception("server name not set");
                }
                return _zchatwebsite;
            }
            set
            {
                _zchatwebsite = value;
            }
        }

        /// <summary>
        /// Creates a new main-site service proxy on every call, with its scheme forced to match
        /// EnableSSL and the default proxy applied.
        /// </summary>
        public static SydeLio.Mainsite.mlcws CreateMLCWS()
        {
            SydeLio.Mainsite.mlcws ws = new SydeLio.Mainsite.mlcws();
            ws.Url = SydeLioWebsite + "mlcws.asmx";
            if (EnableSSL)
            {
                // The scheme is forced to match EnableSSL whatever SydeLioWebsite holds.
                ws.Url = ws.Url.Replace("http://", "https://");
            }
            else
            {
                ws.Url = ws.Url.Replace("https://", "http://");
            }
            ws.Proxy = GetDefaultProxy();
            return ws;
        }

        public static string GetMainSiteUrlBase()
        {
            SydeLio.Mainsite.mlcws ws = CreateMLCWS();
            int i = ws.Url.IndexOf("://");
            int j = ws.Url.IndexOf("/", i + 4);
            return ws.Url.Substring(0, j);
        }

        public static ChatClient AppClient
        {
            get { return _client; }
        }

        public static void AppClient_Connect() {
            AppClient_Connect(false);
        }

        /// <summary>
        /// Passes the flag straight to the chat client; _client is null until Run has logged in.
        /// </summary>
        public static void AppClient_Connect(bool b) {
            _client.Connect(b);
        }

        #region TimeZone

        /// <summary>
        /// Adds the offset captured at login. Example: server 10:05 and client 10:00 give +5
        /// minutes, so a local 11:00 maps to 11:05.
        /// </summary>
        public static DateTime GetServerNow()
        {
            return DateTime.Now + (_serverTime - _clientTime);
        }

        /// <summary>
        /// Inverse of GetServerNow: subtracts the same offset, so with +5 minutes a server stamp of
        /// 11:05 becomes 11:00 local.
        /// </summary>
        public static DateTime ToClientTime(DateTime serverTime)
        {
            return serverTime - (_serverTime - _clientTime);
        }

        #endregion

        #region Proxy

        public static IWebProxy GetProxy()
        {
            return _proxy;
        }

        /// <summary>
        /// Only stores the proxy; CreateMLCWS uses GetDefaultProxy and does not read it.
        /// </summary>
        public static void SetProxy(IWebProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>
        /// An explicit SettingProxy takes precedence over the process-wide default web proxy.
        /// </summary>
        public static IWebProxy GetDefaultProxy()
        {
            if (SettingProxy != null) {
                return SettingProxy;
            }
            return System.Net.WebRequest.DefaultWebProxy;
        }

        #endregion

        public static void SetupUrlBase(string siteurl, System.Net.IWebProxy proxy)
        {
            _siteurl = siteurl;

            if (String.IsNullOrEmpty(_siteurl))
            {
                _siteurl = "";
            }
            else
            {
                _siteurl = _siteurl.TrimEnd('/', '\\') + "/";
            }

            _baseurl = _siteurl + "livechat2/";

            _cookie = new CookieContainer();

            // Every app setting named "cookie-NAME" seeds a cookie NAME for the site host, path
            // "/". Example: "cookie-SID" becomes a cookie named "SID".
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                if (key.StartsWith("cookie-"))
                {
                    string cookiename = key.Remove(0, 7);
                    string cookievalue = ConfigurationManager.AppSettings[key];
                    _cookie.Add(new Cookie(cookiename, cookievalue, "/", new Uri(_siteurl).Host));
                }
            }

            if (proxy != null) {
                SetProxy(proxy);
            } else {
                SetProxy(GetDefaultProxy());
            }

            // The support service shares the cookie container, so the session from login is
            // visible to SupportIsLogon and to later calls.
            _service = new SydeLioSupportService();
            _service.Url = _baseurl + "SupportService.asmx";
            _service.CookieContainer = _cookie;
            _service.Credentials = System.Net.CredentialCache.DefaultCredentials;
            _service.UseDefaultCredentials= true;
        }

        /// <summary>
        /// Posts asynchronously; empty content is dropped, and nothing is sent until Run has
        /// confirmed the logon.
        /// </summary>
        public static void LogToServer(string content)
        {
            if (String.IsNullOrEmpty(content))
                return;
            if (!_loginok) return;
            _service.PostLogsAsync(content);
        }

        static string regkey = @"HKEY_CURRENT_USER\Software\LorriVex\SydeLio";
        public static SydeLio.Controls.MyChatTabGroup ChatTabGroup;

        public static IConfirmProvider ConfirmProvider;

        /// <summary>
        /// Main entry loop; it returns when the login dialog is cancelled, or after the main form
        /// closes without Logoff set.
        /// </summary>
        public static void Run()
        {
            #region Path
            // Strips a trailing \bin\debug or \bin\release, case-insensitively, so a development
            // build uses the project folder. Example: "C:\app\bin\Debug" becomes "C:\app".
            // Languages and other relative paths then resolve from there.
            _localbasedir = Path.GetDirectoryName(typeof(Program).Assembly.Location);

            if (_localbasedir.EndsWith(@"\bin\debug", StringComparison.OrdinalIgnoreCase))
                _localbasedir = _localbasedir.Substring(0, _localbasedir.Length - @"\bin\debug".Length);
            if (_localbasedir.EndsWith(@"\bin\release", StringComparison.OrdinalIgnoreCase))
                _localbasedir = _localbasedir.Substring(0, _localbasedir.Length - @"\bin\release".Length);
            Directory.SetCurrentDirectory(_localbasedir);
            #endregion

            Localizer.Instance.LoadLanguage();
            Localizer.Instance.LoadDirectory(CombineBaseDir("Languages"));

            // One LoginForm is reused on each pass, so after a failed logon the dialog keeps what
            // was typed.
            LoginForm form = null;

            while (true)
            {
                _loginok = false;
                if (form == null)
                {
                    form = new LoginForm();
                }
                DialogResult result = form.ShowDialog();
                if (result != DialogResult.OK)
                    return;
                // The dialog returning OK is not enough; the server must confirm the session,
                // otherwise an alert is shown and the dialog reappears.
                if (!_service.SupportIsLogon())
                {
                    Alert(form.LoginNotLogonMessage, "ERROR");
                    continue;
                }
                _loginok = true;
                // Both clocks are read back to back so their difference holds only the clock skew.
                _serverTime = _service.GetServerTime();
                _clientTime = DateTime.Now;

                _client = new ChatClient(_baseurl + "ChatAjax.ashx", "SupportAgent");
                _client.ConnectAppearOffline = form.AppearOffline;
                _client.SetOnlineStatus(form.OnlineStatus);
                _client.CookieContainer = MyApp.AppCookie;
                _client.SyncInterval = TimeSpan.FromMilliseconds(500);

                // Holding Shift at this point opens the debug window.
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    ShowDebugForm();
                }

                Thread.Sleep(200);
                _form = new MainForm();
                _form.Show();
                // The main form is shown before connecting, so handlers that use MainForm find it
                // created.
                _client.Connect(false);
                _iconManager = new NotifyIconManager();
                _iconManager.InitIcon();
                _iconManager.BalloonTipClicked += NotifyIcon_BalloonTipClicked;
                _iconManager.BalloonTipButtonClicked += _iconManager_BalloonTipButtonClicked;
                Logoff = false;

                // Polls every 10 ms until the chat client reports a real identity (Guid other than
                // "0"). Then it either hides to the tray, when the HideOnStart private property is
                // "True", or shows the welcome view. It re-arms itself through the captured
                // variable, which is why it is declared before it is assigned.
                Callback checkonline = null;
                checkonline = delegate()
                {
                    if (MyApp.AppClient.MyInfo.Guid == "0")
                    {
                        AsyncManager.SetTimeout(TimeSpan.FromMilliseconds(10), checkonline);
                        return;
                    }
                    if (MyApp.AppClient.PriPropEquals("True", "HideOnStart"))
                    {
                        MainForm.HideToNotifyIcon();
                        MainForm.ShowRunBackMsg();
                        return;
                    }
                    MainForm.ShowWelcome();
                    MainForm.Focus();
                };
                AsyncManager.SetTimeout(TimeSpan.FromMilliseconds(10), checkonline);
                SydeLio.Forms.CannedForm.PreloadXmlContent();
                // Blocks until the main form closes; the tray icon and client are torn down before
                // deciding whether to loop.
                Application.Run(MainForm);
                _iconManager.NotifyIcon.Dispose();
                _iconManager.Dispose();
                _client.Disconnect(true);
                if (!Logoff)
                    break;
                else {
                    // Before showing the login again, pending UI messages are pumped and the async
                    // queue is flushed, so callbacks from the old session finish first.
                    Application.DoEvents();
                    SydeLio.Program.FlushAsyncQueue();
                }
            }
        }

        private static DebugForm _debugForm;
        /// <summary>
        /// Reuses a single debug window, creating it on first use.
        /// </summary>
        public static void ShowDebugForm()
        {
            if (_debugForm == null)
            {
                _debugForm = new DebugForm();
                _debugForm.Disposed += new EventHandler(_debugForm_Disposed);
            }
            _debugForm.Show();
        }

        /// <summary>
        /// When the debug window is disposed, a replacement is created at once; Show then Hide
        /// creates its window without leaving it on screen, so ShowDebugForm always has an
        /// instance.
        /// </summary>
        static void _debugForm_Disposed(object sender, EventArgs e)
        {
            _debugForm = new DebugForm();
            _debugForm.Disposed += new EventHandler(_debugForm_Disposed);
            _debugForm.Show();
            _debugForm.Hide();
        }

        #region Form Manager

        /// <summary>
        /// Maps each form type to its one live instance; entries are removed when the form is
        /// disposed.
        /// </summary>
        private static Dictionary<Type, Form> _forms = new Dictionary<Type,Form>();

        /// <summary>
        /// Brings an existing instance of T forward, restoring it if minimised. Otherwise it
        /// creates one owned by MainForm, registers it, and unregisters it and refocuses MainForm
        /// when it is disposed.
        /// </summary>
        public static T ShowSingletonForm<T>() where T: Form, new()
        {
            Form form;
            if (_forms.TryGetValue(typeof(T), out form))
            {
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }
                form.Show();
                form.Focus();
                return (T)form;
            }
            form = new T();
            form.Owner = MainForm;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Disposed += delegate(object sender, EventArgs e) {
                _forms.Remove(typeof(T));
                MainForm.Focus();
            };
            _forms.Add(typeof(T), form);
            form.Show();
            return (T)form;
        }

        #endregion

        #region Message Box

        public static void Alert(string message, string title)
        {
            Alert(null, message, title);
        }

        /// <summary>
        /// An invisible owner is replaced by null, so the box opens without an owner instead of
        /// being tied to a hidden window.
        /// </summary>
        public static void Alert(Control ctrl, string message, string title)
        {
            if (ctrl != null && !ctrl.Visible)
            {
                ctrl = null;
            }
            MessageBox.Show(ctrl, message, title,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Cancel is the default button here, so pressing Enter does not confirm.
        /// </summary>
        public static bool Confirm(Control ctrl, string message, string title)
        {
            if (ctrl != null && !ctrl.Visible)
            {
                ctrl = null;
            }
            return DialogResult.OK == MessageBox.Show(ctrl, message, title,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        public static bool Confirm(Control ctrl, string message, string title, bool defaultIsOK)
        {
            if (ctrl != null && !ctrl.Visible)
            {
                ctrl = null;
            }
            // DialogResult.OK has the value 1, so this is true only when OK is chosen; defaultIsOK
            // picks which button Enter activates.
            return 1 == ((int)MessageBox.Show(ctrl, message, title,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                defaultIsOK ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2));
        }

        /// <summary>
        /// The starting value is the agent's Email private property, replaced by a non-empty
        /// address remembered in the registry, which also pre-ticks Remember. On OK, a ticked
        /// Remember stores the value and an unticked one clears it to "". Cancel returns null and
        /// leaves the registry as it was.
        /// </summary>
        public static string PromptEmail(Control ctrl, string message)
        {
            string defaultValue = AppClient.MyInfo.PrivateProperties["Email"];
            using (PromptForm form = new PromptForm())
            {
                form.Text = "Send Mail";
                form.ShowRemember();
                string regvalue = (string)Microsoft.Win32.Registry.GetValue(regkey, "PromptEmail", "");
                if (!string.IsNullOrEmpty(regvalue))
                {
                    defaultValue = regvalue;
                    form.RememberChecked = true;
                }

                if (defaultValue != null)
                {
                    form.Value = defaultValue;
                }

                if (DialogResult.OK != form.ShowDialog(ctrl))
                    return null;

                string strValue = form.Value;
                if (form.RememberChecked)
                {
                    Microsoft.Win32.Registry.SetValue(regkey, "PromptEmail", strValue);
                }
                else
                {
                    Microsoft.Win32.Registry.SetValue(regkey, "PromptEmail", "");
                }
                return strValue;
            }
        }

        /// <summary>
        /// Returns null on cancel, so callers can tell cancelling apart from an empty answer.
        /// </summary>
        public static string Prompt(Control ctrl, string message, string title, string defaultVal)
        {
            using (PromptForm form = new PromptForm())
            {
                form.Text = title;
                form.Message = message;
                if (defaultVal != null)
                {
                    form.Value = defaultVal;
                }
                if (DialogResult.OK != form.ShowDialog(ctrl))
                    return null;
                return form.Value;
            }
        }

        #endregion

        #region Agent Invite

        /// <summary>
        /// Defers the question through AsyncManager instead of asking at once. A registered
        /// ConfirmProvider takes over and calls the handler itself; otherwise a modal OK/Cancel box
        /// with Cancel as the default is shown over MainForm.
        /// </summary>
        public static void AsyncConfirm(string message, string title, Action<bool> handler)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            if (handler == null)
                throw new ArgumentNullException("handler");
            AsyncManager.AddCallback(delegate
            {
                if (ConfirmProvider != null)
                {
                    ConfirmProvider.Confirm(message, handler);
                    return;
                }
                else
                {
                    bool result = MyApp.Confirm(MainForm, message, title, false);
                    handler(result);
                }
            });
        }

        #endregion

        #region Notify Icon

        private static NotifyIconManager _iconManager;

        public static NotifyIconManager NotifyIconManager
        {
            get { return _iconManager; }
        }

        public static NotifyIcon NotifyIcon
        {
            get { return NotifyIconManager.NotifyIcon; }
        }

        /// <summary>
        /// Shared click handlers for whichever balloon was shown last; each ShowBalloon* overload
        /// overwrites _notifyhandler, while _buttonhandler changes only through SetBalloonButton.
        /// </summary>
        private static EventHandler _notifyhandler;
        private static EventHandler _buttonhandler;

        /// <summary>
        /// With no handler set, a balloon click just shows the main form.
        /// </summary>
        private static void NotifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            if (_notifyhandler != null)
            {
                _notifyhandler.Invoke(sender, e);
            }
            else
            {
                MainForm.Show();
            }
        }

        /// <summary>
        /// Hides the balloon before running the button handler.
        /// </summary>
        static void _iconManager_BalloonTipButtonClicked(object sender, EventArgs e)
        {
            MyApp.NotifyIconManager.HideBalloonTip();
            if (_buttonhandler != null)
            {
                _buttonhandler.Invoke(sender, e);
            }
        }

        public static int Default_Balloon_Timeout = 5000;

        /// <summary>
        /// Does nothing when the DisableNotify private property is "True". The timeout is clamped
        /// to 1000–90000 ms (500 becomes 1000, 120000 becomes 90000), and empty title or text get
        /// fallbacks. Each call raises currentBalloonId; a pending hide timer fires only if its id
        /// is still current, so an older timer never hides a newer balloon.
        /// </summary>
        public static void ShowBalloon(int timeout, string title, string text, ToolTipIcon icon)
        {
            if (AppClient.PriPropEquals("True", "DisableNotify"))
                return;
            if (timeout < 1000)
            {
                timeout = 1000;
            }
            else if (timeout > 90000)
            {
                timeout = 90000;
            }
            if (String.IsNullOrEmpty(title))
            {
                title = "SydeLio";
            }
            if (String.IsNullOrEmpty(text))
            {
                text = " ";
            }
            MyApp.NotifyIcon.BalloonTipTitle = title;
            MyApp.NotifyIcon.BalloonTipText = text;
            MyApp.NotifyIcon.BalloonTipIcon = icon;
            MyApp.NotifyIconManager.ShowBalloonTip(timeout);
            currentBalloonId++;
            int id = currentBalloonId;
            AsyncManager.SetTimeout(TimeSpan.FromMilliseconds(timeout), delegate {
                if (id == currentBalloonId)
                {
                    MyApp.NotifyIconManager.HideBalloonTip();
                }
            });
        }

        /// <summary>
        /// Counter of balloons shown; lets a balloon's hide timer tell whether a newer balloon has
        /// replaced it.
        /// </summary>
        static int currentBalloonId = 0;

        public static void SetBalloonHandler(EventHandler notifyhandler)
        {
            _notifyhandler = notifyhandler;
        }

        /// <summary>
        /// The button handler stays set for later balloons until this is called again.
        /// </summary>
        public static void SetBalloonButton(string text, EventHandler buttonhandler)
        {
            MyApp.NotifyIconManager.ShowButton(text);
            _buttonhandler = buttonhandler;
        }

        public static void SetBalloonIconName(string iconname)
        {
            MyApp.NotifyIconManager.SetBalloonIconName(iconname);
        }

        /// <summary>
        /// Overloads without a handler clear the previous one, so a click falls back to showing
        /// MainForm.
        /// </summary>
        public static void ShowBalloonInfo(string title, string text)
        {
            _notifyhandler = null;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.Info);
        }

        public static void ShowBalloonInfo(string title, string text, EventHandler notifyhandler)
        {
            _notifyhandler = notifyhandler;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.Info);
        }

        public static void ShowBalloonInfo(int timeout, string title, string text, EventHandler notifyhandler)
        {
            _notifyhandler = notifyhandler;
            ShowBalloon(timeout, title, text, ToolTipIcon.Info);
        }

        public static void ShowBalloonError(string title, string text)
        {
            _notifyhandler = null;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.Error);
        }

        public static void ShowBalloonError(string title, string text, EventHandler notifyhandler)
        {
            _notifyhandler = notifyhandler;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.Error);
        }

        public static void ShowBalloonWarning(string title, string text)
        {
            _notifyhandler = null;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.Warning);
        }

        public static void ShowBalloonWarning(string title, string text, EventHandler notifyhandler)
        {
            _notifyhandler = notifyhandler;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.Warning);
        }

        public static void ShowBalloonTip(string title, string text)
        {
            _notifyhandler = null;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.None);
        }

        public static void ShowBalloonTip(string title, string text, EventHandler notifyhandler)
        {
            _notifyhandler = notifyhandler;
            ShowBalloon(Default_Balloon_Timeout, title, text, ToolTipIcon.None);
        }
        #endregion

        /// <summary>
        /// Sound is suppressed only when the agent info is loaded and its DisableSound private
        /// property is "True".
        /// </summary>
        public static void PlaySound(string sound)
        {
            if (AppClient.MyInfo != null && AppClient.PriPropEquals("True", "DisableSound"))
                return;
            MyUtility.PlaySound(sound);
        }

        /// <summary>
        /// Null and primitive values are shown in a plain alert; anything else opens a property
        /// grid over a wrapper of the object. As the label says, edits there stay local.
        /// </summary>
        public static void ShowPropertyGrid(string name, object obj)
        {
            if (obj == null)
            {
                Alert("null", name);
                return;
            }
            if (obj.GetType().IsPrimitive)
            {
                Alert(obj.ToString(), name);
                return;
            }
            Form frm = new Form();
            frm.Text = name;
            frm.Width = 480;
            frm.Height = 480;
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            frm.Controls.Add(grid);
            grid.SelectedObject = WrappedObject.Wrap(obj);
            Label a = new Label();
            a.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            a.Text = "Change the local value would not sync to server.";
            a.Dock = DockStyle.Top;
            frm.Controls.Add(a);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Show();
        }

        /// <summary>
        /// Returns false only when a limit from 1 to 9 is set and the agent already serves that
        /// many customers. A missing, unparsable, zero, negative or above-9 limit means no limit.
        /// Example: limit 3 with 5 customers listed, 3 in SERVICE for this agent, gives false.
        /// Limit 3 with only 2 customers listed returns true without counting.
        /// </summary>
        public static bool CanHandleMoreCustomer()
        {
            int maxalloweds;
            if (!int.TryParse(AppClient.MyInfo.PublicProperties["MaxNumCustomerChat"], out maxalloweds))
                return true;
            if (maxalloweds <= 0)
                return true;
            if (maxalloweds > 9)
                return true;
            string userid = AppClient.MyInfo.UserId;
            int total = 0;
            var items = AppClient.Customers;
            // With fewer customers listed than the limit, the agent's own count cannot reach it,
            // so counting is skipped.
            if (maxalloweds > items.Length)
                return true;
            foreach (ChatCustomer c in items)
            {
                // Only customers in SERVICE status assigned to this agent count, with the user id
                // compared case-insensitively.
                if (c.Status == "SERVICE" && String.Equals(c.AgentUserId, userid, StringComparison.OrdinalIgnoreCase))
                {
                    total += 1;
                }
            }
            if (total >= maxalloweds)
                return false;
            return true;
        }

        public static void DoInviteCustomer(string custid)
        {
            DoInviteCustomer(custid, true);
        }

        /// <summary>
        /// Manual invites report the limit to the user and let them edit the text; automatic ones
        /// fail silently and send the default invitation.
        /// </summary>
        public static void DoInviteCustomer(string custid, bool manual)
        {
            if (!CanHandleMoreCustomer())
            {
                if (manual)
                {
                    MyApp.Alert("Your max simultaneous chats allowed is set to " + AppClient.MyInfo.PublicProperties["MaxNumCustomerChat"] + ".",
                        "Error");
                }
                return;
            }

            string defaultInvitation;
            // A missing or empty InviteMessage setting falls back to the built-in greeting text.
            if (!MyApp.Settings.TryGetValue("InviteMessage", out defaultInvitation)) {
                defaultInvitation = "";
            }
            if (String.IsNullOrEmpty(defaultInvitation)) {
                defaultInvitation = "Hello, my name is (AGENT). How can I help you today?";
            }
            string invitation = defaultInvitation;
            if (manual)
            {
                invitation = Prompt(MyApp.MainForm, "Please type the invitation text", "Chat Invitation", defaultInvitation);
                if (invitation == null)
                    return;
            }

            // Listens for the server's reply to this invite. The handler detaches itself on the
            // first INVITECUSTOMER reply for this customer, and the 10-second timer below detaches
            // it in any case, so handlers do not pile up.
            ChatEventHandler handler = null;
            handler = delegate(string name, string type, object info1, object info2, object info3)
            {
                if (type == "LSAGENT_COMMAND")
                {
                    string[] param = (string[])info1;
                    if (param[0] == "INVITECUSTOMER" && string.Equals(custid, param[1]))
                    {
                        MyApp.AppClient.DetachChatEvent("RAWSTCMSG", handler);
                        ChatCustomer cust = MyApp.AppClient.FindCustomer(custid);
                        if (param[2] == "INVITE")
                        {
                            return;
                        }
                        else if (param[2] == "INVALIDSTATUS")
                        {
                            return;
                        }
                        else if (param[2] == "EXPIRED")
                        {
                            return;
                        }
                    }
                }
            };

            // Attached before sending the invite, so an early reply is not missed.
            MyApp.AppClient.AttachChatEvent("RAWSTCMSG", handler);
            MyApp.AppClient.InviteCustomer(custid, invitation);
            AsyncManager.SetTimeout(TimeSpan.FromSeconds(10), delegate {
                MyApp.AppClient.DetachChatEvent("RAWSTCMSG", handler);
            });
        }

        /// <summary>
        /// Applies the same chat limit as invites, but always alerts when it is reached.
        /// </summary>
        public static void DoAcceptCustomer(string custid)
        {
            if (!CanHandleMoreCustomer())
            {
                MyApp.Alert("Your max simultaneous chats allowed is set to " + AppClient.MyInfo.PublicProperties["MaxNumCustomerChat"] + ".", "Error");
                return;
            }
            AppClient.AcceptCustomer(custid);
        }

        /// <summary>
        /// Reads the whole file into memory and closes it before decoding, so the file is not held
        /// locked while the image lives; the memory stream stays with the image.
        /// </summary>
        public static Image LoadFromFileAndFree(string filepath)
        {
            byte[] bytes;
            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
            }
            return Image.FromStream(new MemoryStream(bytes));
        }
    }
}
