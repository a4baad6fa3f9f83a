namespace SydeLio.Controls
{
    partial class MyMainMenu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.consoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.logOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.awayToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.busyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appearOfflineToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAgentsChatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.viewVisitorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSessionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewFeedbacksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewBanListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.organizeCannedMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadLanguageFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSMENULANGTEXTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.homePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDebugFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAppClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateResourcesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendAnnouncementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findSessionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btnConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mystatusMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.readyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.awayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.busyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appearOfflineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusLabel = new System.Windows.Forms.ToolStripLabel();
            this.theToolbar = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.disableTriggersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.theToolbar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(2);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.consoleToolStripMenuItem,
            this.statusToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.debugToolStripMenuItem,
            this.manageToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(510, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // consoleToolStripMenuItem
            // 
            this.consoleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripMenuItem2,
            this.logOffToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.consoleToolStripMenuItem.Image = global::SydeLio.Properties.Resources.invite;
            this.consoleToolStripMenuItem.Name = "consoleToolStripMenuItem";
            this.consoleToolStripMenuItem.Size = new System.Drawing.Size(83, 21);
            this.consoleToolStripMenuItem.Text = "Console";
            this.consoleToolStripMenuItem.DropDownOpening += new System.EventHandler(this.consoleToolStripMenuItem_DropDownOpening);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = global::SydeLio.Properties.Resources.connect2;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Image = global::SydeLio.Properties.Resources.icon_disconnect;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(136, 6);
            // 
            // logOffToolStripMenuItem
            // 
            this.logOffToolStripMenuItem.Image = global::SydeLio.Properties.Resources.managers_default;
            this.logOffToolStripMenuItem.Name = "logOffToolStripMenuItem";
            this.logOffToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.logOffToolStripMenuItem.Text = "Log Off";
            this.logOffToolStripMenuItem.Click += new System.EventHandler(this.logOffToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(136, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::SydeLio.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readyToolStripMenuItem1,
            this.awayToolStripMenuItem1,
            this.busyToolStripMenuItem1,
            this.appearOfflineToolStripMenuItem1,
            this.toolStripMenuItem5,
            this.disableTriggersToolStripMenuItem});
            this.statusToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_online;
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(71, 21);
            this.statusToolStripMenuItem.Text = "Status";
            this.statusToolStripMenuItem.DropDownOpening += new System.EventHandler(this.statusToolStripMenuItem_DropDownOpening);
            // 
            // readyToolStripMenuItem1
            // 
            this.readyToolStripMenuItem1.Image = global::SydeLio.Properties.Resources.im_online;
            this.readyToolStripMenuItem1.Name = "readyToolStripMenuItem1";
            this.readyToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.readyToolStripMenuItem1.Text = "Ready";
            this.readyToolStripMenuItem1.Click += new System.EventHandler(this.readyToolStripMenuItem1_Click);
            // 
            // awayToolStripMenuItem1
            // 
            this.awayToolStripMenuItem1.Image = global::SydeLio.Properties.Resources.im_away;
            this.awayToolStripMenuItem1.Name = "awayToolStripMenuItem1";
            this.awayToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.awayToolStripMenuItem1.Text = "Away";
            this.awayToolStripMenuItem1.Click += new System.EventHandler(this.awayToolStripMenuItem1_Click);
            // 
            // busyToolStripMenuItem1
            // 
            this.busyToolStripMenuItem1.Image = global::SydeLio.Properties.Resources.im_blocked;
            this.busyToolStripMenuItem1.Name = "busyToolStripMenuItem1";
            this.busyToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.busyToolStripMenuItem1.Text = "Busy";
            this.busyToolStripMenuItem1.Click += new System.EventHandler(this.busyToolStripMenuItem1_Click);
            // 
            // appearOfflineToolStripMenuItem1
            // 
            this.appearOfflineToolStripMenuItem1.Image = global::SydeLio.Properties.Resources.im_offline;
            this.appearOfflineToolStripMenuItem1.Name = "appearOfflineToolStripMenuItem1";
            this.appearOfflineToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.appearOfflineToolStripMenuItem1.Text = "Appear Offline";
            this.appearOfflineToolStripMenuItem1.Click += new System.EventHandler(this.appearOfflineToolStripMenuItem1_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideToolbarToolStripMenuItem,
            this.showAgentsChatToolStripMenuItem,
            this.toolStripMenuItem4,
            this.viewVisitorsToolStripMenuItem,
            this.viewSessionsToolStripMenuItem,
            this.viewFeedbacksToolStripMenuItem,
            this.viewBanListToolStripMenuItem,
            this.toolStripMenuItem3,
            this.optionsToolStripMenuItem,
            this.organizeCannedMessagesToolStripMenuItem,
            this.loadLanguageFileToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.cSMENULANGTEXTToolStripMenuItem});
            this.toolsToolStripMenuItem.Image = global::SydeLio.Properties.Resources.bullet_wrench;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpening);
            // 
            // hideToolbarToolStripMenuItem
            // 
            this.hideToolbarToolStripMenuItem.Name = "hideToolbarToolStripMenuItem";
            this.hideToolbarToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.hideToolbarToolStripMenuItem.Text = "Hide Toolbar";
            this.hideToolbarToolStripMenuItem.Visible = false;
            this.hideToolbarToolStripMenuItem.Click += new System.EventHandler(this.hideToolbarToolStripMenuItem_Click);
            // 
            // showAgentsChatToolStripMenuItem
            // 
            this.showAgentsChatToolStripMenuItem.Name = "showAgentsChatToolStripMenuItem";
            this.showAgentsChatToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.showAgentsChatToolStripMenuItem.Text = "Show Console";
            this.showAgentsChatToolStripMenuItem.Visible = false;
            this.showAgentsChatToolStripMenuItem.Click += new System.EventHandler(this.showAgentsChatToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(241, 6);
            this.toolStripMenuItem4.Visible = false;
            // 
            // viewVisitorsToolStripMenuItem
            // 
            this.viewVisitorsToolStripMenuItem.Image = global::SydeLio.Properties.Resources.customer;
            this.viewVisitorsToolStripMenuItem.Name = "viewVisitorsToolStripMenuItem";
            this.viewVisitorsToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.viewVisitorsToolStripMenuItem.Text = "View Visitors";
            this.viewVisitorsToolStripMenuItem.Click += new System.EventHandler(this.viewVisitorsToolStripMenuItem_Click);
            // 
            // viewSessionsToolStripMenuItem
            // 
            this.viewSessionsToolStripMenuItem.Image = global::SydeLio.Properties.Resources.history;
            this.viewSessionsToolStripMenuItem.Name = "viewSessionsToolStripMenuItem";
            this.viewSessionsToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.viewSessionsToolStripMenuItem.Text = "View Chat Records";
            this.viewSessionsToolStripMenuItem.Click += new System.EventHandler(this.viewSessionsToolStripMenuItem_Click);
            // 
            // viewFeedbacksToolStripMenuItem
            // 
            this.viewFeedbacksToolStripMenuItem.Image = global::SydeLio.Properties.Resources.mails_stack;
            this.viewFeedbacksToolStripMenuItem.Name = "viewFeedbacksToolStripMenuItem";
            this.viewFeedbacksToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.viewFeedbacksToolStripMenuItem.Text = "View Offline Messages";
            this.viewFeedbacksToolStripMenuItem.Click += new System.EventHandler(this.viewFeedbacksToolStripMenuItem_Click);
            // 
            // viewBanListToolStripMenuItem
            // 
            this.viewBanListToolStripMenuItem.Image = global::SydeLio.Properties.Resources.agent_delete;
            this.viewBanListToolStripMenuItem.Name = "viewBanListToolStripMenuItem";
            this.viewBanListToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.viewBanListToolStripMenuItem.Text = "Block List";
            this.viewBanListToolStripMenuItem.Click += new System.EventHandler(this.viewBanListToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(241, 6);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = global::SydeLio.Properties.Resources.Organize;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // organizeCannedMessagesToolStripMenuItem
            // 
            this.organizeCannedMessagesToolStripMenuItem.Image = global::SydeLio.Properties.Resources.cannedmsg;
            this.organizeCannedMessagesToolStripMenuItem.Name = "organizeCannedMessagesToolStripMenuItem";
            this.organizeCannedMessagesToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.organizeCannedMessagesToolStripMenuItem.Text = "Organize Canned Responses";
            this.organizeCannedMessagesToolStripMenuItem.Click += new System.EventHandler(this.organizeCannedMessagesToolStripMenuItem_Click);
            // 
            // loadLanguageFileToolStripMenuItem
            // 
            this.loadLanguageFileToolStripMenuItem.Name = "loadLanguageFileToolStripMenuItem";
            this.loadLanguageFileToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.loadLanguageFileToolStripMenuItem.Text = "Load Language File";
            this.loadLanguageFileToolStripMenuItem.Visible = false;
            this.loadLanguageFileToolStripMenuItem.Click += new System.EventHandler(this.loadLanguageFileToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.languageToolStripMenuItem.Text = "Display Language";
            // 
            // cSMENULANGTEXTToolStripMenuItem
            // 
            this.cSMENULANGTEXTToolStripMenuItem.Name = "cSMENULANGTEXTToolStripMenuItem";
            this.cSMENULANGTEXTToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.cSMENULANGTEXTToolStripMenuItem.Text = "@CS_MENU_LANGTEXT";
            this.cSMENULANGTEXTToolStripMenuItem.Click += new System.EventHandler(this.cSMENULANGTEXTToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.homePageToolStripMenuItem,
            this.licenseToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Image = global::SydeLio.Properties.Resources.help;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(63, 21);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // homePageToolStripMenuItem
            // 
            this.homePageToolStripMenuItem.Image = global::SydeLio.Properties.Resources.home;
            this.homePageToolStripMenuItem.Name = "homePageToolStripMenuItem";
            this.homePageToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.homePageToolStripMenuItem.Text = "SydeLio Home";
            this.homePageToolStripMenuItem.Click += new System.EventHandler(this.homePageToolStripMenuItem_Click);
            // 
            // licenseToolStripMenuItem
            // 
            this.licenseToolStripMenuItem.Image = global::SydeLio.Properties.Resources.application_key;
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            this.licenseToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.licenseToolStripMenuItem.Text = "License";
            this.licenseToolStripMenuItem.Click += new System.EventHandler(this.licenseToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::SydeLio.Properties.Resources.help;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDebugFormToolStripMenuItem,
            this.showAppClientToolStripMenuItem,
            this.generateResourcesToolStripMenuItem});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.debugToolStripMenuItem.Text = "Debug";
            // 
            // showDebugFormToolStripMenuItem
            // 
            this.showDebugFormToolStripMenuItem.Name = "showDebugFormToolStripMenuItem";
            this.showDebugFormToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.showDebugFormToolStripMenuItem.Text = "Show Debug Form";
            this.showDebugFormToolStripMenuItem.Click += new System.EventHandler(this.showDebugFormToolStripMenuItem_Click);
            // 
            // showAppClientToolStripMenuItem
            // 
            this.showAppClientToolStripMenuItem.Name = "showAppClientToolStripMenuItem";
            this.showAppClientToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.showAppClientToolStripMenuItem.Text = "Show App Client";
            this.showAppClientToolStripMenuItem.Click += new System.EventHandler(this.showAppClientToolStripMenuItem_Click);
            // 
            // generateResourcesToolStripMenuItem
            // 
            this.generateResourcesToolStripMenuItem.Name = "generateResourcesToolStripMenuItem";
            this.generateResourcesToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.generateResourcesToolStripMenuItem.Text = "Generate Resources";
            this.generateResourcesToolStripMenuItem.Click += new System.EventHandler(this.generateResourcesToolStripMenuItem_Click);
            // 
            // manageToolStripMenuItem
            // 
            this.manageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendAnnouncementToolStripMenuItem,
            this.findSessionsToolStripMenuItem});
            this.manageToolStripMenuItem.Name = "manageToolStripMenuItem";
            this.manageToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.manageToolStripMenuItem.Text = "Manage";
            this.manageToolStripMenuItem.Visible = false;
            // 
            // sendAnnouncementToolStripMenuItem
            // 
            this.sendAnnouncementToolStripMenuItem.Image = global::SydeLio.Properties.Resources.bell;
            this.sendAnnouncementToolStripMenuItem.Name = "sendAnnouncementToolStripMenuItem";
            this.sendAnnouncementToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.sendAnnouncementToolStripMenuItem.Text = "Send Announcement";
            this.sendAnnouncementToolStripMenuItem.Click += new System.EventHandler(this.sendAnnouncementToolStripMenuItem_Click);
            // 
            // findSessionsToolStripMenuItem
            // 
            this.findSessionsToolStripMenuItem.Image = global::SydeLio.Properties.Resources.history;
            this.findSessionsToolStripMenuItem.Name = "findSessionsToolStripMenuItem";
            this.findSessionsToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.findSessionsToolStripMenuItem.Text = "Find Chat Records";
            this.findSessionsToolStripMenuItem.Click += new System.EventHandler(this.findSessionsToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.btnConnect,
            this.mystatusMenu,
            this.statusLabel});
            this.toolStrip1.Location = new System.Drawing.Point(510, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(486, 26);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 23);
            this.toolStripLabel1.Text = " ";
            // 
            // btnConnect
            // 
            this.btnConnect.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnConnect.Image = global::SydeLio.Properties.Resources.connect2;
            this.btnConnect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(114, 26);
            this.btnConnect.Text = "Connect Now";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // mystatusMenu
            // 
            this.mystatusMenu.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mystatusMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readyToolStripMenuItem,
            this.awayToolStripMenuItem,
            this.busyToolStripMenuItem,
            this.appearOfflineToolStripMenuItem});
            this.mystatusMenu.Image = global::SydeLio.Properties.Resources.icon_members1;
            this.mystatusMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mystatusMenu.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.mystatusMenu.Name = "mystatusMenu";
            this.mystatusMenu.Size = new System.Drawing.Size(90, 21);
            this.mystatusMenu.Text = "MyStatus";
            // 
            // readyToolStripMenuItem
            // 
            this.readyToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_online;
            this.readyToolStripMenuItem.Name = "readyToolStripMenuItem";
            this.readyToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.readyToolStripMenuItem.Text = "Ready";
            this.readyToolStripMenuItem.Click += new System.EventHandler(this.readyToolStripMenuItem_Click);
            // 
            // awayToolStripMenuItem
            // 
            this.awayToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_away;
            this.awayToolStripMenuItem.Name = "awayToolStripMenuItem";
            this.awayToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.awayToolStripMenuItem.Text = "Away";
            this.awayToolStripMenuItem.Click += new System.EventHandler(this.awayToolStripMenuItem_Click);
            // 
            // busyToolStripMenuItem
            // 
            this.busyToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_blocked;
            this.busyToolStripMenuItem.Name = "busyToolStripMenuItem";
            this.busyToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.busyToolStripMenuItem.Text = "Busy";
            this.busyToolStripMenuItem.Click += new System.EventHandler(this.busyToolStripMenuItem_Click);
            // 
            // appearOfflineToolStripMenuItem
            // 
            this.appearOfflineToolStripMenuItem.Image = global::SydeLio.Properties.Resources.im_offline;
            this.appearOfflineToolStripMenuItem.Name = "appearOfflineToolStripMenuItem";
            this.appearOfflineToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.appearOfflineToolStripMenuItem.Text = "Appear Offline";
            this.appearOfflineToolStripMenuItem.Click += new System.EventHandler(this.appearOfflineToolStripMenuItem_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.ActiveLinkColor = System.Drawing.Color.Red;
            this.statusLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.statusLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.Red;
            this.statusLabel.Image = global::SydeLio.Properties.Resources.exclamation;
            this.statusLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(102, 21);
            this.statusLabel.Text = "StatusMessage";
            this.statusLabel.Click += new System.EventHandler(this.statusLabel_Click);
            // 
            // theToolbar
            // 
            this.theToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.theToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.toolStripButton1});
            this.theToolbar.Location = new System.Drawing.Point(0, 23);
            this.theToolbar.Name = "theToolbar";
            this.theToolbar.Padding = new System.Windows.Forms.Padding(0, 3, 1, 0);
            this.theToolbar.Size = new System.Drawing.Size(996, 24);
            this.theToolbar.TabIndex = 2;
            this.theToolbar.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 21);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Checked = true;
            this.toolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton1.Image = global::SydeLio.Properties.Resources.connect2;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(90, 18);
            this.toolStripButton1.Text = "Connected";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.menuStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(996, 26);
            this.panel1.TabIndex = 3;
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(169, 6);
            // 
            // disableTriggersToolStripMenuItem
            // 
            this.disableTriggersToolStripMenuItem.Name = "disableTriggersToolStripMenuItem";
            this.disableTriggersToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.disableTriggersToolStripMenuItem.Text = "Disable Triggers";
            this.disableTriggersToolStripMenuItem.Click += new System.EventHandler(this.disableTriggersToolStripMenuItem_Click);
            // 
            // MyMainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.theToolbar);
            this.Controls.Add(this.panel1);
            this.Name = "MyMainMenu";
            this.Size = new System.Drawing.Size(996, 116);
            this.Load += new System.EventHandler(this.MyMainMenu_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.theToolbar.ResumeLayout(false);
            this.theToolbar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripMenuItem consoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDebugFormToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAppClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewVisitorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewSessionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewFeedbacksToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem logOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton mystatusMenu;
        private System.Windows.Forms.ToolStripMenuItem readyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem awayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem busyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appearOfflineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem organizeCannedMessagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendAnnouncementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateResourcesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findSessionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel statusLabel;
        private System.Windows.Forms.ToolStripMenuItem statusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem awayToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem busyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem appearOfflineToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem showAgentsChatToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem btnConnect;
        private System.Windows.Forms.ToolStripMenuItem homePageToolStripMenuItem;
        private System.Windows.Forms.ToolStrip theToolbar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem hideToolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadLanguageFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewBanListToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripMenuItem cSMENULANGTEXTToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem disableTriggersToolStripMenuItem;
    }
}
