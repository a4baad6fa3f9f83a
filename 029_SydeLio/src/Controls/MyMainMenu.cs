/*
 * Builds the main window's top menu bar and its right-aligned connection and status strip, and
 * keeps both in step with the chat client's connection and presence state. The constructor fills
 * the Display Language submenu from the XML files in the Languages folder. Load subscribes to the
 * client's MYINFO and CONNECTION events and routes them to UpdateMyInfoUI, which decides which
 * status controls show and what they say. Menu handlers mostly forward to MyApp: status items send
 * status strings through SetOnlineStatus, and view items open singleton or modal forms. The event
 * subscriptions are removed again when the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Resources;
using System.Globalization;
using System.Security.Cryptography;
using System.IO;

namespace SydeLio.Controls
{
    public partial class MyMainMenu : UserControl
    {
        #region Localization
        /// <summary>
        /// Default texts for status captions, prompts and alerts. UpdateMyInfoUI and the handlers
        /// below read these public fields each time they run rather than copying them.
        /// </summary>
        public string ToBeOnlineMessage = "Please change status to online if you are ready to chat.";
        public string ToConnectMessage = "You have disconnected the server . ";
        public string TextStatusAppearOffline = "appear offline";
        public string TextStatusReady = "ready";
        public string TextStatusAway = "away";
        public string TextStatusBusy = "busy";
        public string TextHideAgentsChat = "Hide Console";
        public string TextShowAgentsChat = "Show Console";
        public string InvalidLanguageFileMessage = "The selected file have no corect xml format.";
        public string LanguageFileImportedMessage = "Display language is changed. You need to restart the application to have the new language take effect.";
        public string LanguageChangedMessage = "Display language is changed. You need to restart the application to have the new language take effect.";
        #endregion  Localization

        public MyMainMenu()
        {
            // Dock and AutoSize are set before InitializeComponent. They match the DefaultValue
            // attributes on the overrides below.
            Dock = DockStyle.Top;
            AutoSize = true;
            InitializeComponent();
            this.BackColor = Color.Transparent;
            Localizer.Instance.Register(this);
            statusLabel.Visible = false;
            menuStrip1.Paint += new PaintEventHandler(menuStrip1_Paint);
            toolStrip1.Paint += new PaintEventHandler(toolStrip1_Paint);
            toolStrip1.BackColor = Color.Transparent;
            // Places the connection strip directly to the right of the menu strip inside the
            // shared panel.
            toolStrip1.Left = menuStrip1.ClientSize.Width;

            // Display names used instead of CultureInfo.DisplayName for these file names. The
            // lookup is by exact, case-sensitive file name, so "zh-cn.xml" shows "Chinese
            // (simplified)".
            Dictionary<string, string> langws = new Dictionary<string, string>();
            langws["zh-cn"] = "Chinese (simplified)";
            langws["zh-tw"] = "Chinese (traditional)";

            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
            string[] files = Directory.GetFiles(MyApp.CombineBaseDir("Languages"), "*.xml");
            foreach (string file in files)
            {
                // The file name without extension must be a culture name, for example "fr.xml"
                // gives "fr".
                string lang = Path.GetFileNameWithoutExtension(file);
                CultureInfo culture = null;
                try
                {
                    // CultureInfo.GetCultureInfo throws for names it does not know, so files such
                    // as "notes.xml" are skipped rather than added to the menu.
                    culture = CultureInfo.GetCultureInfo(lang);
                }
                catch
                {
                    continue;
                }
                string displayName = null;
                if (!langws.TryGetValue(lang, out displayName))
                {
                    displayName = culture.DisplayName;
                }
                ToolStripMenuItem langItem = new ToolStripMenuItem(displayName);
                // The culture is stored in Tag so the DropDownOpened handler below can compare it
                // with the active language.
                langItem.Tag = culture;
                // Each loop pass declares its own culture variable, so each item's lambda uses
                // that item's culture. The order matters: any imported file is cleared, the
                // culture is switched, the choice is persisted, and the user is told a restart is
                // needed.
                langItem.Click += (object sender, EventArgs e) =>
                {
                    Localizer.Instance.ClearLanguageFile();
                    Localizer.Instance.ChangeLanguage(culture);
                    Localizer.Instance.SaveLanguage();
                    MyApp.Alert(this, this.LanguageChangedMessage, "Language");
                };
                items.Add(langItem);
            }
            // Puts "English" first and sorts the rest by text. For example, "German", "English",
            // "French" become "English", "French", "German". The equality check comes first, so
            // two items with the same text compare as 0.
            items.Sort(new Comparison<ToolStripMenuItem>((ToolStripMenuItem item1, ToolStripMenuItem item2) =>
            {
                if (item1.Text == item2.Text) return 0;
                if (item1.Text == "English") return -1;
                if (item2.Text == "English") return 1;
                return item1.Text.CompareTo(item2.Text);
            }));
            foreach (ToolStripMenuItem item in items)
            {
                languageToolStripMenuItem.DropDownItems.Add(item);
            }
            // Check marks are recomputed each time the submenu opens. Only the item whose culture
            // Name exactly equals the Localizer's CultureName is checked.
            languageToolStripMenuItem.DropDownOpened += (object sender, EventArgs e) =>
            {
                foreach (ToolStripMenuItem item in items)
                {
                    CultureInfo ci = (CultureInfo)item.Tag;
                    if (ci.Name == Localizer.Instance.CultureName)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
            };
        }

        private void label1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void toolStrip1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Widens the paint rectangle to the whole control's width, so the menubar background also
        /// spans the area behind the connection strip and not just the menu strip's own client
        /// area.
        /// </summary>
        private void menuStrip1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rc = ((Control)sender).ClientRectangle;
            rc.Width = this.Width;
            ColorSet.Current.Paint(e.Graphics, rc, ColorTarget.Menubar);
        }

        /// <summary>
        /// The DefaultValue attributes match the constructor's settings, so the designer does not
        /// write these values into the designer file.
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        [DefaultValue(DockStyle.Top)]
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;
            }
        }

        private void MyMainMenu_Load(object sender, EventArgs e)
        {
            // In the designer the chat client is not used, so nothing is subscribed and the status
            // UI keeps its designer state.
            if (MyUtility.IsDesignMode(this)) return;

            debugToolStripMenuItem.Visible = false;

            // Both event names share one handler, which tells them apart by name.
            MyApp.AppClient.AttachChatEvent("MYINFO", AppClient_AllEvent);
            MyApp.AppClient.AttachChatEvent("CONNECTION", AppClient_AllEvent);

            // Detaching on Disposed means the client stops calling into this control once it is
            // gone.
            this.Disposed += (object sender1, EventArgs e1) =>
            {
                MyApp.AppClient.DetachChatEvent("MYINFO", AppClient_AllEvent);
                MyApp.AppClient.DetachChatEvent("CONNECTION", AppClient_AllEvent);
            };

            // Sets the initial state, because no event may arrive until the client's state
            // changes.
            UpdateMyInfoUI();
        }

        /// <summary>
        /// Shows one of three states. While connecting, all status items are hidden. When
        /// disconnected, the label shows ToConnectMessage next to the Connect Now button. When
        /// connected, the status drop-down shows and the label shows ToBeOnlineMessage unless the
        /// status is ONLINE.
        /// </summary>
        private void UpdateMyInfoUI()
        {
            bool IsReady = false;

            if (MyApp.AppClient.IsConnecting())
            {
                statusLabel.Visible = false;
                mystatusMenu.Visible = false;
                btnConnect.Visible = false;
            }
            else if (!MyApp.AppClient.IsConnected())
            {
                statusLabel.Visible = true;
                mystatusMenu.Visible = false;
                btnConnect.Visible = true;
                statusLabel.Text = ToConnectMessage;
            }
            else
            {
                if (MyApp.AppClient.MyInfo != null)
                {
                    string what = MyApp.AppClient.MyInfo.OnlineStatus;
                    // The away image is the fallback, so an unrecognised status string is shown
                    // as-is with the away icon.
                    Image sImage = awayToolStripMenuItem.Image;
                    // Appear-offline wins over the online status. For example, ONLINE with
                    // AppearOffline set shows TextStatusAppearOffline and leaves IsReady false, so
                    // the prompt label stays visible.
                    if (MyApp.AppClient.MyInfo.AppearOffline)
                    {
                        what = TextStatusAppearOffline;
                        sImage = appearOfflineToolStripMenuItem.Image;
                    }
                    else
                    {
                        if (what == "ONLINE")
                        {
                            what = TextStatusReady;
                            IsReady = true;
                            sImage = readyToolStripMenuItem.Image;
                        }
                        if (what == "AWAY")
                        {
                            what = TextStatusAway;
                            sImage = awayToolStripMenuItem.Image;
                        }
                        if (what == "BUSY")
                        {
                            what = TextStatusBusy;
                            sImage = busyToolStripMenuItem.Image;
                        }
                    }
                    mystatusMenu.Text = what;
                    mystatusMenu.Image = sImage;
                    statusToolStripMenuItem.Image = sImage;

                    // The private property "1" means triggers are disabled, so the item is checked
                    // when triggers are enabled.
                    var isDisabled = MyApp.AppClient.MyInfo.PrivateProperties["DISABLETRIGGER"]=="1";
                    disableTriggersToolStripMenuItem.Checked = !isDisabled;
                    disableTriggersToolStripMenuItem.Text = isDisabled ? "Trigger Disabled" : "Trigger Enabled";
                }
                // If MyInfo is null while connected, IsReady stays false and the prompt label is
                // shown.
                statusLabel.Visible = !IsReady;
                mystatusMenu.Visible = true;
                btnConnect.Visible = false;
                statusLabel.Text = ToBeOnlineMessage;
            }
        }

        void AppClient_AllEvent(string name, string type, object info1, object info2, object info3)
        {
            if (name == "MYINFO")
            {
                UpdateMyInfoUI();
            }

            // While IsConnectedRetry reports true, CONNECTION events do not change the UI, so the
            // last shown state remains until it reports false.
            if (name == "CONNECTION")
            {
                if (MyApp.AppClient.IsConnectedRetry())
                {

                }
                else
                {
                    UpdateMyInfoUI();
                }
            }
        }

        /// <summary>
        /// Evaluated on every open, so exactly one of Connect and Disconnect is enabled, based on
        /// the current IsConnected result.
        /// </summary>
        private void consoleToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            connectToolStripMenuItem.Enabled = !MyApp.AppClient.IsConnected();
            disconnectToolStripMenuItem.Enabled = MyApp.AppClient.IsConnected();
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.AppClient_Connect();
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.Disconnect(true);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.MainForm.CloseAndExit();
        }

        private void showDebugFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.ShowDebugForm();
        }

        private void showAppClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.ShowPropertyGrid("AppClient", MyApp.AppClient);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Holding Ctrl while choosing About opens the resource generator dialog instead of the
            // About box.
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                using (SydeLio.Forms.ResourceGenerator form = new SydeLio.Forms.ResourceGenerator())
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog(this);
                }
            }
            else
            {
                using (SydeLio.AboutForm form = new SydeLio.AboutForm())
                {
                    form.ShowDialog(this);
                }
            }
        }

        private void viewVisitorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.ShowSingletonForm<SydeLio.Forms.VisitorsForm>();
        }

        /// <summary>
        /// SessionsForm is reused as a singleton and switched to admin or agent mode on every open,
        /// based on the current MyInfo.IsAdmin. The Find Chat Records handler below does the same.
        /// </summary>
        private void viewSessionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var form = MyApp.ShowSingletonForm<SydeLio.Forms.SessionsForm>();
            if (!MyApp.AppClient.MyInfo.IsAdmin)
            {
                form.SetAgentMode();
            }
            else
            {
                form.SetAdminMode();
            }
        }

        private void viewFeedbacksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.ShowSingletonForm<SydeLio.Forms.FeedbacksForm>();
        }

        private void logOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is set before CloseAndExit so the exit path can see that this is a log-off
            // rather than a plain exit.
            MyApp.Logoff = true;
            MyApp.MainForm.CloseAndExit();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OptionsForm form = new OptionsForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// The toolbar drop-down and the Status menu send the same strings: "ONLINE", "AWAY",
        /// "BUSY" and "AppearOffline". The displayed status changes later, when UpdateMyInfoUI
        /// runs.
        /// </summary>
        private void readyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("ONLINE");
        }

        private void awayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("AWAY");
        }

        private void busyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("BUSY");
        }

        private void appearOfflineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("AppearOffline");
        }

        /// <summary>
        /// Wired to the Tools menu's DropDownOpening. It sets the toggle item's caption from
        /// whether the agents chat is currently open.
        /// </summary>
        private void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (MyApp.ChatTabGroup.HasAgentsChat())
            {
                showAgentsChatToolStripMenuItem.Text = TextHideAgentsChat;
            }
            else
            {
                showAgentsChatToolStripMenuItem.Text = TextShowAgentsChat;
            }
        }

        /// <summary>
        /// Toggles based on the live state, so the caption set when the menu opened matches the
        /// action taken.
        /// </summary>
        private void showAgentsChatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MyApp.ChatTabGroup.HasAgentsChat())
            {
                MyApp.ChatTabGroup.CloseAgentsChat();
            }
            else
            {
                MyApp.ChatTabGroup.OpenAgentsChat();
            }
        }

        private void organizeCannedMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var form = new SydeLio.Forms.CannedForm();
            form.ShowDialog(this);
        }

        private void sendAnnouncementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SydeLio.Management.SendAnnouncementForm form = new SydeLio.Management.SendAnnouncementForm())
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        private void monitorServerStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SydeLio.Management.MonitorServerStatusForm form = new SydeLio.Management.MonitorServerStatusForm())
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        private void generateResourcesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SydeLio.Forms.ResourceGenerator form = new SydeLio.Forms.ResourceGenerator())
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        private void findSessionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var form = MyApp.ShowSingletonForm<SydeLio.Forms.SessionsForm>();
            if (!MyApp.AppClient.MyInfo.IsAdmin)
            {
                form.SetAgentMode();
            }
            else
            {
                form.SetAdminMode();
            }
        }

        private void readyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("ONLINE");
        }

        private void awayToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("AWAY");
        }

        private void busyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("BUSY");
        }

        private void appearOfflineToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MyApp.AppClient.SetOnlineStatus("AppearOffline");
        }

        /// <summary>
        /// encrypt the string
        /// </summary>
        /// <param name="pToEncrypt">the string need to encrypt</param>
        private string Encrypt(string pToEncrypt)
        {
            byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
            return Convert.ToBase64String(ProtectedData.Protect(inputByteArray, null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// decrypt the string
        /// </summary>
        /// <param name="pToDecrypt">the string what you want to decrypt</param>
        /// <returns>result</returns>
        private string Decrypt(string pToDecrypt)
        {
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(inputByteArray, null, DataProtectionScope.CurrentUser));
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            MyApp.AppClient_Connect();
        }

        private void statusLabel_Click(object sender, EventArgs e)
        {

        }

        private void homePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.sydelio.example/");
        }

        private void hideToolbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The caption is derived from the new visibility after the toggle, so it always names
            // the next action.
            theToolbar.Visible = !theToolbar.Visible;
            hideToolbarToolStripMenuItem.Text = theToolbar.Visible ? "Hide Toolbar" : "Show Toolbar";

        }

        private void loadLanguageFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Only .xml files are offered. Cancelling the dialog returns without changing the
                // language.
                dialog.Filter = "SydeLio console language file|*.xml";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                XmlDocument langDoc = new XmlDocument();
                // With no XmlResolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                langDoc.XmlResolver = null;
                try
                {
                    // Any load failure, such as malformed XML, shows InvalidLanguageFileMessage
                    // and stops before the file is imported.
                    langDoc.Load(dialog.FileName);
                }
                catch
                {
                    MyApp.Alert(this, InvalidLanguageFileMessage, "InvalidFile");
                    return;
                }
                foreach (XmlElement resourceElem in langDoc.DocumentElement.SelectNodes("resource"))
                {
                    resourceElem.InnerText = "TEXT";
                }
                // The Localizer is given the path, not the loaded document, and the new language
                // takes effect only after a restart.
                Localizer.Instance.ImportLanguageFile(dialog.FileName);
                MyApp.Alert(this, LanguageFileImportedMessage, "Import");
            }
        }

        private void licenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LicenseForm form = new LicenseForm();
            form.ShowDialog(this);
        }

        private void viewBanListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds a plain modal form hosting a WebBrowser. The browser navigates to the
            // block-list page through the URL from LoginToSubsiteUrl, and the form title comes
            // from the CS_MENU_BANLIST string.
            var form = new Form() { StartPosition = FormStartPosition.CenterParent, Width = 600, Height = 400 };
            var browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            form.Controls.Add(browser);
            browser.Navigate(MyApp.LoginToSubsiteUrl("/webconsole/dialogs/aspx/ban.aspx"));
            form.Text = Localizer.Instance.GetString("CS_MENU_BANLIST");
            form.ShowDialog(this);
        }

        private void cSMENULANGTEXTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The page URL is SiteUrl with the page path appended, passed to Process.Start.
            Process.Start(MyApp.SiteUrl + "dashboard/config_langtext.ascx");
        }

        private void disableTriggersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the current flag and sends its opposite, where "1" means disabled. The check
            // mark and text are not changed here; UpdateMyInfoUI sets them from MyInfo.
            var disabled = MyApp.AppClient.MyInfo.PrivateProperties["DISABLETRIGGER"] == "1";
            MyApp.AppClient.SetPrivateProperty("DISABLETRIGGER", disabled ? "0" : "1");

        }

        private void statusToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {

        }
    }
}
