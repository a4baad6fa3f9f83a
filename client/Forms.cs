/*
 * Builds the client's WinForms dialogs on one base, SimpleDialog, whose two-column field grid and
 * right-to-left button strip each subclass fills. It also holds the tray icon with a hand-made
 * balloon window, the update check against the site's service, and a dispatch wrapper that lets
 * script event handlers call back into .NET. Some dialogs act in a FormClosed handler that checks
 * DialogResult, so their effect happens only after an OK close. That covers writing SSL and proxy
 * settings back to LoginForm and sending changed options through MyApp.AppClient. Several classes
 * read shared static state in MyApp (the font, the password, the site URL, AppClient) when built
 * or shown, so MyApp has to be set up by then.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace SydeLio
{
	/// <summary>A small dialog: a form with OK/Cancel buttons at the bottom and a panel for its fields.</summary>
	public class SimpleDialog : Form
	{
		/// <summary>
		/// With two columns, AddField puts the label in the first cell and the control in the
		/// second, so each call fills one row.
		/// </summary>
		protected readonly TableLayoutPanel Fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
		/// <summary>
		/// In right-to-left flow the first button added sits rightmost, so Cancel, added before OK,
		/// appears to the right of OK.
		/// </summary>
		protected readonly FlowLayoutPanel Buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(4) };

		/// <summary>
		/// With cancel false the dialog has only OK and no CancelButton, so Escape does not close
		/// it.
		/// </summary>
		public SimpleDialog(bool cancel)
		{
			// MyApp.DefaultFont is read at construction, so it has to be set before any dialog is
			// built.
			Font = MyApp.DefaultFont;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(380, 160);
			// Added before Buttons because WinForms docks the last-added control first: the bottom
			// strip is laid out first and Fill then takes only the space left above it.
			Controls.Add(Fields);
			Controls.Add(Buttons);
			// A button's DialogResult closes a modal dialog with that result when clicked;
			// CancelButton also maps Escape to it.
			if (cancel) CancelButton = AddButton("Cancel", DialogResult.Cancel);
			// AcceptButton maps Enter to OK.
			AcceptButton = AddButton("OK", DialogResult.OK);
		}

		protected Button AddButton(string text, DialogResult result)
		{
			var b = new Button { Text = text, DialogResult = result, AutoSize = true };
			Buttons.Controls.Add(b);
			return b;
		}

		/// <summary>
		/// Returns the control it was given, so a caller can keep a typed reference in one line, as
		/// LoginOption does.
		/// </summary>
		protected T AddField<T>(string label, T ctrl) where T : Control
		{
			Fields.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			ctrl.Dock = DockStyle.Fill;
			Fields.Controls.Add(ctrl);
			return ctrl;
		}
	}

	/// <summary>Asks for one text (MyApp.Prompt, MyApp.PromptEmail).</summary>
	public class PromptForm : SimpleDialog
	{
		readonly Label _message = new Label { AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(8) };
		readonly TextBox _value = new TextBox();
		readonly CheckBox _remember = new CheckBox { Text = "Remember", Visible = false, AutoSize = true };

		public PromptForm() : base(true)
		{
			// The text box goes in without a label and spans both columns, so it takes the full
			// width; the Remember box follows in the next cell and stays hidden until
			// ShowRemember.
			Fields.Controls.Add(_value);
			Fields.SetColumnSpan(_value, 2);
			_value.Dock = DockStyle.Fill;
			Fields.Controls.Add(_remember);
			// Added last, so it is docked first and takes the top strip above the field grid.
			Controls.Add(_message);
		}

		public string Message { get { return _message.Text; } set { _message.Text = value; } }
		public string Value { get { return _value.Text; } set { _value.Text = value; } }
		public bool RememberChecked { get { return _remember.Checked; } set { _remember.Checked = value; } }
		/// <summary>
		/// Only makes the box visible; RememberChecked can be read whether or not it was shown.
		/// </summary>
		public void ShowRemember() { _remember.Visible = true; }
	}

	/// <summary>What closing the main window does: exit, hide to the tray, or nothing.</summary>
	public class CloseDialog : SimpleDialog
	{
		/// <summary>
		/// Set by the button click handlers; both stay false when Cancel closes the dialog.
		/// </summary>
		public bool ExitApplication;
		public bool HideApplication;

		public CloseDialog() : base(true)
		{
			Text = "SydeLio";
			Fields.Controls.Add(new Label { Text = "Exit SydeLio, or keep it running in the notification area?", AutoSize = true });
			// Drops the base OK and Cancel so the three buttons below are the only choices; with
			// no AcceptButton, Enter picks none of them.
			AcceptButton = null;
			Buttons.Controls.Clear();
			AddButton("Cancel", DialogResult.Cancel);
			// Hide and Exit both close with OK, so the caller tells them apart by these flags,
			// which the click handlers set before ShowDialog returns.
			AddButton("Hide", DialogResult.OK).Click += delegate { HideApplication = true; };
			AddButton("Exit", DialogResult.OK).Click += delegate { ExitApplication = true; };
		}
	}

	/// <summary>The lock of the idle policy: stays until the agent's password is given.</summary>
	public class LockForm : SimpleDialog
	{
		readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };

		/// <summary>
		/// No Cancel button, and with ControlBox false there is no close box either.
		/// </summary>
		public LockForm() : base(false)
		{
			ControlBox = false;
			AddField("Password", _password);
			// Only a close reported as UserClosing is checked: a wrong password cancels it, while
			// other close reasons pass through.
			FormClosing += delegate(object s, FormClosingEventArgs e)
			{
				if (e.CloseReason == CloseReason.UserClosing && _password.Text != MyApp.Password)
				{
					e.Cancel = true;
					// Selecting the text lets the next typing replace the wrong password.
					_password.SelectAll();
				}
			};
		}

		/// <summary>
		/// Locked means only that the form is currently shown.
		/// </summary>
		public bool Locked
		{
			get { return Visible; }
		}
	}

	/// <summary>The sign-in options: SSL and the proxy (LoginForm.EnableSSL, LoginForm.Proxy).</summary>
	public class LoginOption : SimpleDialog
	{
		/// <summary>
		/// Prefills from the LoginForm's current settings and writes them back only when the dialog
		/// closes with OK.
		/// </summary>
		public LoginOption(LoginForm form) : base(true)
		{
			Text = "Options";
			// The empty label keeps the check box in the second column, lined up with the text
			// boxes.
			var ssl = AddField("", new CheckBox { Text = "Use SSL (https)", Checked = form.EnableSSL });
			var proxy = form.Proxy;
			var address = AddField("Proxy address", new TextBox { Text = proxy == null || proxy.Address == null ? "" : proxy.Address.ToString() });
			var user = AddField("Proxy user name", new TextBox());
			var password = AddField("Proxy password", new TextBox { UseSystemPasswordChar = true });
			// Only NetworkCredential credentials prefill the user and password; any other kind
			// leaves both boxes empty.
			var cred = proxy == null ? null : proxy.Credentials as NetworkCredential;
			if (cred != null) { user.Text = cred.UserName; password.Text = cred.Password; }
			ClientSize = new Size(380, 190);
			FormClosed += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				form.EnableSSL = ssl.Checked;
				// The SSL choice is saved first; a blank or whitespace address then clears the
				// proxy and ignores any user or password typed.
				if (address.Text.Trim().Length == 0) { form.Proxy = null; return; }
				var p = new WebProxy(address.Text.Trim());
				// With an empty user name no credentials are set on the new proxy, even if a
				// password was typed.
				if (user.Text.Length > 0) p.Credentials = new NetworkCredential(user.Text, password.Text);
				form.Proxy = p;
			};
		}
	}

	public partial class LoginForm
	{
		/// <summary>Start-menu and desktop shortcuts are a Windows shell feature; there are none to make here.</summary>
		void CreateShortcuts()
		{
		}
	}

	/// <summary>The licence is the site's: its page /mlclicense.aspx tells its state. Nothing is granted here.</summary>
	public class LicenseForm : SimpleDialog
	{
		public LicenseForm() : base(false)
		{
			Text = "License";
			var link = new LinkLabel { Text = "The license of this site is shown on its license page.", AutoSize = true };
			// The page's URL comes from MyApp.LoginToSubsiteUrl and is handed to the system's
			// default handler.
			link.LinkClicked += delegate { Process.Start(MyApp.LoginToSubsiteUrl("/mlclicense.aspx")); };
			Fields.Controls.Add(link);
		}
	}

	/// <summary>The debug window (Shift at sign-in): the client's state in a property grid.</summary>
	public class DebugForm : Form
	{
		public DebugForm()
		{
			Text = "Debug";
			Size = new Size(480, 480);
			var grid = new PropertyGrid { Dock = DockStyle.Fill };
			Controls.Add(grid);
			// The grid is refilled each time the form becomes visible, so it shows the client's
			// current state; while AppClient is null the previous object stays.
			VisibleChanged += delegate { if (Visible && MyApp.AppClient != null) grid.SelectedObject = WrappedObject.Wrap(MyApp.AppClient); };
		}
	}

	/// <summary>The agent's options: its private properties as the site sends them (MYINFO), edited by name.</summary>
	public class OptionsForm : SimpleDialog
	{
		/// <summary>
		/// The order here is the order of rows on both tabs; each name is also the key used with
		/// PrivateProperties and SetPrivateProperty.
		/// </summary>
		static readonly string[] Names =
		{
			"AskOnExit", "HideOnStart", "DisableNotify", "DisableSound", "NotifyNewVisitor", "AutoSpellCheck", "BalloonTimeoutWaiting",
			"AutoAcceptOnlineReady", "AutoAcceptUsernames", "AutoAcceptUrlKeywords", "AutoAcceptRefKeywords", "AutoAcceptSeconds",
			"AutoInviteOnlineReady", "AutoInviteUsernames", "AutoInviteUrlKeywords", "AutoInviteRefKeywords", "AutoInviteSeconds",
		};
		readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

		public OptionsForm() : base(true)
		{
			Text = "Options";
			ClientSize = new Size(460, 480);
			// The base field grid is replaced by the tabs; BringToFront makes them dock last, so
			// they fill what the button strip leaves.
			Controls.Remove(Fields);
			Controls.Add(_tabs);
			_tabs.BringToFront();
			var general = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
			var queue = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
			_tabs.TabPages.Add(new TabPage("General") { Name = "general" });
			_tabs.TabPages.Add(new TabPage("Queue") { Name = "queue" });
			_tabs.TabPages[0].Controls.Add(general);
			_tabs.TabPages[1].Controls.Add(queue);
			foreach (string name in Names)
			{
				// Names starting with "Auto" go to the Queue tab except AutoSpellCheck:
				// "AutoInviteSeconds" goes to queue, "AskOnExit" and "AutoSpellCheck" go to
				// general.
				var panel = name.StartsWith("Auto") && name != "AutoSpellCheck" ? queue : general;
				// Without a client every box starts empty.
				string value = MyApp.AppClient == null ? null : MyApp.AppClient.MyInfo.PrivateProperties[name];
				// Tag holds the property name, the only link the close handler uses to map a box
				// back to its property; the labels have no Tag and are skipped.
				var box = new TextBox { Text = value ?? "", Width = 200, Tag = name };
				panel.Controls.Add(new Label { Text = name, AutoSize = true, Anchor = AnchorStyles.Left });
				panel.Controls.Add(box);
			}
			FormClosed += delegate
			{
				if (DialogResult != DialogResult.OK || MyApp.AppClient == null) return;
				// page.Controls[0] is the layout panel each tab page was given above.
				foreach (TabPage page in _tabs.TabPages)
					foreach (Control c in page.Controls[0].Controls)
					{
						var name = c.Tag as string;
						// Only changed values are sent, and a missing property counts as "". An
						// absent property with an empty box sends nothing, while a box holding
						// "30" against a stored "20" sends "30".
						if (name != null && c.Text != (MyApp.AppClient.MyInfo.PrivateProperties[name] ?? ""))
							MyApp.AppClient.SetPrivateProperty(name, c.Text);
					}
			};
		}

		/// <summary>
		/// Matches the TabPage Name ("general" or "queue"), not the shown text; an unknown name
		/// leaves the selection as it is.
		/// </summary>
		public void SetTabPageIndex(string name)
		{
			int i = _tabs.TabPages.IndexOfKey(name);
			if (i >= 0) _tabs.SelectedIndex = i;
		}
	}

	/// <summary>
	/// The tray icon and its balloon: a small window near the screen's corner with a title, a text
	/// and an optional button (NotifyIcon's own balloon has no button).
	/// </summary>
	public class NotifyIconManager : IDisposable
	{
		public readonly NotifyIcon NotifyIcon = new NotifyIcon();
		public event EventHandler BalloonTipClicked;
		public event EventHandler BalloonTipButtonClicked;
		/// <summary>
		/// A top-most tool window placed by hand, standing in for the balloon.
		/// </summary>
		readonly Form _balloon = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(300, 110) };
		readonly Label _text = new Label { Dock = DockStyle.Fill, Padding = new Padding(6) };
		readonly Button _button = new Button { Dock = DockStyle.Bottom, Visible = false };

		public NotifyIconManager()
		{
			_balloon.Controls.Add(_text);
			_balloon.Controls.Add(_button);
			// Clicking the text hides the balloon before raising BalloonTipClicked; the button's
			// click does not hide it.
			_text.Click += delegate { HideBalloonTip(); if (BalloonTipClicked != null) BalloonTipClicked(this, EventArgs.Empty); };
			_button.Click += delegate { if (BalloonTipButtonClicked != null) BalloonTipButtonClicked(this, EventArgs.Empty); };
			// Closing the balloon window is cancelled and turned into a hide, so the user never
			// disposes it and it can be shown again.
			_balloon.FormClosing += delegate(object s, FormClosingEventArgs e) { e.Cancel = true; HideBalloonTip(); };
		}

		/// <summary>
		/// Double-clicking the tray icon shows and activates the main window, if there is one.
		/// </summary>
		public void InitIcon()
		{
			NotifyIcon.Icon = Properties.Resources.task_cs;
			NotifyIcon.Text = "SydeLio";
			NotifyIcon.Visible = true;
			NotifyIcon.DoubleClick += delegate { if (MyApp.MainForm != null) { MyApp.MainForm.Show(); MyApp.MainForm.Activate(); } };
		}

		/// <summary>
		/// Title and text are copied from NotifyIcon's BalloonTipTitle and BalloonTipText, so
		/// callers set those first.
		/// </summary>
		public void ShowBalloonTip(int timeout)
		{
			_balloon.Text = NotifyIcon.BalloonTipTitle;
			_text.Text = NotifyIcon.BalloonTipText;
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			// Places the balloon 8 pixels in from the bottom-right corner of the primary screen's
			// working area. With a 1920x1040 working area it lands at (1920-300-8, 1040-110-8) =
			// (1612, 922).
			_balloon.Location = new Point(area.Right - _balloon.Width - 8, area.Bottom - _balloon.Height - 8);
			_balloon.Show();
		}

		/// <summary>
		/// Also hides the button, so the next balloon has none unless ShowButton is called again.
		/// </summary>
		public void HideBalloonTip()
		{
			_balloon.Hide();
			_button.Visible = false;
		}

		public void ShowButton(string text)
		{
			_button.Text = text;
			_button.Visible = true;
		}

		public void SetBalloonIconName(string name)
		{
			_balloon.Tag = name;
		}

		public void Dispose()
		{
			_balloon.Dispose();
		}
	}

	/// <summary>The update service of the site signed in to (/update/service.asmx) and the version of the installed files.</summary>
	public static class AutoUpdateUtility
	{
		/// <summary>Set when the site has a newer release than version.xml next to the program.</summary>
		public static bool NeedUpdate
		{
			get
			{
				try
				{
					// Any failure, such as an unreachable service, bad XML or a missing root
					// element, makes the answer false rather than throwing.
					XmlDocument local = LoadVersionXmlDocument();
					var remote = new XmlDocument();
					remote.LoadXml(CreateUpdateService().GetVersionXml());
					decimal a, b;
					// A missing version.xml or an unparseable local version counts as 0, so any
					// parseable remote version above 0 reports an update.
					decimal.TryParse(local == null ? "0" : local.DocumentElement.GetAttribute("version"), out a);
					// Versions compare as decimals: local "2.5" and remote "2.6" give true, while
					// "1.10" against "1.9" gives false because 1.10 < 1.9.
					return decimal.TryParse(remote.DocumentElement.GetAttribute("version"), out b) && b > a;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		public static SydeLio.mainsitesetup.mlcsetupsvc CreateUpdateService()
		{
			var svc = new SydeLio.mainsitesetup.mlcsetupsvc();
			// SiteUrl is joined without a separator, so it has to end with "/".
			svc.Url = MyApp.SiteUrl + "update/service.asmx";
			svc.Proxy = MyApp.GetDefaultProxy();
			return svc;
		}

		/// <summary>version.xml of the installed program, or null.</summary>
		public static XmlDocument LoadVersionXmlDocument()
		{
			// Looks next to the assembly that holds Program, not in the working directory.
			string path = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "version.xml");
			if (!File.Exists(path)) return null;
			var doc = new XmlDocument();
			doc.Load(path);
			return doc;
		}
	}

	/// <summary>A script handler for the document's onclick/onfocus: a dispatch object whose default member runs the function.</summary>
	[ComVisible(true)]
	public class DelegateDispatcher
	{
		readonly OneReturnFunction _func;

		DelegateDispatcher(OneReturnFunction func)
		{
			_func = func;
		}

		/// <summary>
		/// DispId 0 makes Invoke the default member, which is what the script engine calls when the
		/// object is used as an event handler.
		/// </summary>
		[DispId(0)]
		public object Invoke()
		{
			return _func();
		}

		/// <summary>A handler that returns false (cancels the event).</summary>
		public static object ReturnFalse = new DelegateDispatcher(() => false);

		/// <summary>
		/// The constructor is private, so this is the way to wrap a custom function.
		/// </summary>
		public static object OneReturn(OneReturnFunction func)
		{
			return new DelegateDispatcher(func);
		}
	}
}
