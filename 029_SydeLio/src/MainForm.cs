/*
 * Hosts the main window. The constructor docks a layout, a menu and a status bar. Load then starts
 * two background loops that reschedule themselves: an idle-policy check every two seconds and an
 * update check every hour. Closing is steered by the exiting flag: CloseAndExit sets it so
 * OnClosing lets the close through. A close that arrives as WM_CLOSE may instead show a dialog
 * that either exits, or cancels and hides the window to the notify icon. Key presses are reported
 * to Program.SetActivity, and the idle checks ask Program.UseIdlePolicy whether each timeout has
 * passed.
 */
using System;
using System.Windows.Forms;
using SydeLio.Controls;
using System.ComponentModel;
using System.Threading;
using Timer = System.Threading.Timer;
using System.Drawing;

namespace SydeLio
{
	public class MainForm : Form
	{
		public MainForm() {
			// Fill is added before the Top and Bottom controls because docking is laid out in
			// reverse order of the Controls collection. That way the menu and status bar claim
			// their edges first and the layout takes what remains.
			var layout = new MainLayout();
			layout.Dock = DockStyle.Fill;
			Controls.Add(layout);

			var mainmenu = new SydeLio.Controls.MyMainMenu();
			mainmenu.Dock = DockStyle.Top;
			Controls.Add(mainmenu);

			var mainstatus = new SydeLio.Controls.MyMainStatus();
			mainstatus.Dock = DockStyle.Bottom;
			Controls.Add(mainstatus);

			InitializeComponent();
			Localizer.Instance.Register(this);
		}

		public string NotifyTitle = "SydeLio";
		public string RunBackgroundMessage = "The application is still running in the background. \r\n Double-click the icon to restore the live chat window.\r\n Right click the icon for more options.";

		public string WelcomeTitle = "Welcome to SydeLio";
		public string WelcomeMessage = "You can show or hide the main window by double-clicking this icon.";

		/// <summary>
		/// {0} receives MyApp.IdlePolicyLogoutTimeout in minutes, so a value of 30 reads "sign out
		/// after 30 minutes of inactivity."
		/// </summary>
		public string AutoLogoutMessage = "You have been signed out. This service is set to sign out after {0} minutes of inactivity.";


		public void ShowWelcome() {
			MyApp.ShowBalloonInfo(WelcomeTitle, WelcomeMessage);
		}

		/// <summary>
		/// Set once the app has committed to exiting; OnClosing then lets the close go ahead
		/// without asking.
		/// </summary>
		private bool exiting;

		protected override void WndProc(ref System.Windows.Forms.Message m) {
			// Cleared for every message, so only a close that arrives as WM_CLOSE can trigger the
			// confirmation dialog; OnClosing runs inside base.WndProc for that same message.
			shouldConfirmClose = false;

			// xp and 2000
			if(m.Msg == 0x10) { // WM_CLOSE
				shouldConfirmClose = true;
			}

			// 2003 and others
			// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/shell/programmersguide/shell_basics/shell_basics_extending/TaskbarContextMenu.asp
			if(m.Msg == 0x0011) { // WM_QUERYENDSESSION
				// Answers yes to the session end and closes at once through CloseAndExit, skipping
				// base handling, so logoff or shutdown is not held up by the close dialog.
				m.Result = new IntPtr(1);
				CloseAndExit();
				return;
			}
			base.WndProc(ref m);
		}

		public void CloseAndExit() {
			exiting = true;
			Close();
		}
		/// <summary>
		/// Marked obsolete with the error flag set, so any call to Hide fails to compile and
		/// callers must use HideToNotifyIcon or Visible.
		/// </summary>
		[Obsolete("use HideToNotifyIcon or Visible instead", true)]
		new public void Hide() {
			base.Hide();
		}
		public void HideToNotifyIcon() {
			// Returns early when the window is already hidden, so a second call does nothing.
			if(!Visible) {
				return;
			}
			base.Hide();
		}
		private bool shouldConfirmClose;

		/// <summary>
		/// Decides in this order: a cancel from earlier handlers wins, then an exit already under
		/// way, then an AskOnExit preference of "False", which exits without asking. Otherwise a
		/// WM_CLOSE shows CloseDialog, and any other close goes ahead without a prompt.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);

			if(e.Cancel) { // some one said cancel
				return;
			}
			if(exiting) {
				return;
			}

			if(MyApp.AppClient.PriPropEquals("False", "AskOnExit")) {
				exiting = true;
				return;
			}

			if(shouldConfirmClose) {
				using (var dlg = new CloseDialog()) {
					dlg.ShowDialog(this);
					if(dlg.ExitApplication) {
						exiting = true;
						return;
					} else {
						// Any answer other than exit cancels the close. HideApplication then also
						// hides the window to the notify icon and shows the background balloon;
						// otherwise the window just stays open.
						e.Cancel = true;
					}
					if(dlg.HideApplication) {
						HideToNotifyIcon();
						ShowRunBackMsg();
					}
				}
			}
		}

		public void ShowRunBackMsg() {
			MyApp.ShowBalloonInfo(NotifyTitle, RunBackgroundMessage);
		}

		public void ToggleTopMost() {
			this.TopMost = !this.TopMost;
			// Stores the new state under MainFormTopMost as the string "True" or "False".
			MyApp.AppClient.SetPrivateProperty("MainFormTopMost", TopMost.ToString());
			UpdateUI();
		}

		private void UpdateUI() {
		}
		#region Class Detail

		private void MainForm_Load(object sender, EventArgs e) {

			// These fixed bounds override the CenterScreen start position, because Load runs
			// before the form is first shown.
			this.Width = 1280;
			this.Height = 680;
			this.Left = 64;
			this.Top = 30;

			CheckIdlePolicy();
			QueueCheckAutoUpdate();
		}

		private void QueueCheckAutoUpdate() {
			ThreadPool.QueueUserWorkItem(CheckAutoUpdate);
		}

		/// <summary>
		/// Runs on a thread-pool thread, and an exception from NeedUpdate counts as no update. With
		/// no update, another check is queued an hour later. When one is found, a prompt appears
		/// five seconds later unless the form has been disposed; it defaults to No, and an OK from
		/// UpdateForm exits the app.
		/// </summary>
		private void CheckAutoUpdate(object state) {
			bool need = false;
			try {
				need = AutoUpdateUtility.NeedUpdate;
			} catch { }
			if(!need) {
				AsyncManager.SetTimeout(TimeSpan.FromHours(1), this.QueueCheckAutoUpdate);
				return;
			}
			AsyncManager.SetTimeout(TimeSpan.FromSeconds(5) , delegate {
				if(this.IsDisposed) {
					return;
				}
                if (DialogResult.Yes != MessageBox.Show(this, "A new version of SydeLio agent console is available. Would you like to quit this application and install it now?",
                                        "Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
                    return;
				}
				var dlg = new UpdateForm();
				dlg.StartPosition = FormStartPosition.CenterParent;
				if(DialogResult.OK == dlg.ShowDialog(this)) {
					CloseAndExit(); ;
				}
			});
		}

		private void MainForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
		}

		protected override bool ProcessDialogKey(Keys keyData) {
			// Each key that reaches dialog or command key processing is reported to
			// Program.SetActivity before normal handling.
			Program.SetActivity();
			return base.ProcessDialogKey(keyData);
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData) {
			Program.SetActivity();
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion


		/// <summary>
		/// The next run is scheduled before any work, so an early return keeps the loop going and
		/// only disposal stops it. Timeouts are in minutes and are multiplied by 60 for
		/// UseIdlePolicy, so an away timeout of 5 becomes 300. The checks run in the order away,
		/// disconnect, lock, logout.
		/// </summary>
		private void CheckIdlePolicy() {
			if(IsDisposed) {
				return;
			}
			AsyncManager.SetTimeout(TimeSpan.FromSeconds(2), CheckIdlePolicy);
			// Only an AWAY that this loop set is switched back to ONLINE, as tracked by
			// _autoawayset, so an AWAY chosen by hand is left alone.
			if(Program.UseIdlePolicy(MyApp.IdlePolicyAwayTimeout * 60)) {
				if(MyApp.AppClient.IsConnected()
					&& !MyApp.AppClient.MyInfo.AppearOffline
					&& MyApp.AppClient.MyInfo.OnlineStatus == ("ONLINE") 
					&& !_autoawayset
				) {
					MyApp.AppClient.SetOnlineStatus("AWAY");
					_autoawayset = true;
				}
			} else {
				if(_autoawayset && MyApp.AppClient.IsConnected()) {
					_autoawayset = false;
					MyApp.AppClient.SetOnlineStatus("ONLINE");
				}
			}
			if(Program.UseIdlePolicy(MyApp.IdlePolicyDisconnectTimeout * 60) && MyApp.AppClient.IsConnected()) {
				MyApp.AppClient.Disconnect(false);
				// _alertingdisconnect stops a second sign-out prompt from opening while one is up.
				// After the prompt this pass returns, skipping the lock and logout checks.
				if(!_alertingdisconnect) {
					_alertingdisconnect = true;
					if(MyApp.Confirm(this,
						"You have been signed out. This service is set to sign out after " 
						+ MyApp.IdlePolicyDisconnectTimeout + " minutes of inactivity. \r\n Click OK to connect to server or click Cancel to keep disconnecting.", "Idle")) {
						if(!MyApp.AppClient.IsConnected()) {
							MyApp.AppClient_Connect(false);
						}
					}
					_alertingdisconnect = false;
					return;
				}
			}
			if(Program.UseIdlePolicy(MyApp.IdlePolicyLockTimeout * 60) && !_alertinglock) {
				ShowLockForm("Idle", "Locked by idle timeout.");
				return;
			}
			if(Program.UseIdlePolicy(MyApp.IdlePolicyLogoutTimeout * 60)) {
				// Logoff is set before closing, and the alert is delayed 300 ms so it follows the
				// start of CloseAndExit.
				MyApp.Logoff = true;
				MyApp.MainForm.CloseAndExit();
				AsyncManager.SetTimeout(TimeSpan.FromMilliseconds(300), delegate {
					MyApp.Alert(String.Format(AutoLogoutMessage, MyApp.IdlePolicyLogoutTimeout), "Idle");
				});
			}
		}

		private bool _autoawayset;

		private bool _alertinglock;

		/// <summary>
		/// Blocks in a modal LockForm, with the public Locked property set to "1" while it is open
		/// and cleared to null afterwards. _alertinglock makes a repeated call return at once while
		/// the lock is showing.
		/// </summary>
		public void ShowLockForm(string reason, string message) {
			if(_alertinglock) {
				return;
			}
			_alertinglock = true;
			MyApp.AppClient.SetPublicProperty("Locked", "1");
			var dlg = new LockForm();
			dlg.Text = message;
			dlg.ShowDialog(this);
			MyApp.AppClient.SetPublicProperty("Locked", null);
			_alertinglock = false;
		}

		private bool _alertingdisconnect;

		#region Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			SuspendLayout();			
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(753, 465);
			this.DoubleBuffered = true;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			MinimumSize = new Size(400, 300);
			this.Name = "MainForm";
			SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterScreen;
			Text = ("SydeLio");
			Load += new System.EventHandler(this.MainForm_Load);
			this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.MainForm_PreviewKeyDown);
			ResumeLayout(false);

		}
		#endregion
	}
}
