/*
 * Builds the Windows Forms controls of an agent's chat client: a plain-text message box that
 * converts to and from simple HTML, pickers for emotion images and canned messages, a confirm
 * prompt, a visitor location label, a co-browse address bar, the status bar, the visitor list and
 * the tabbed conversations. The status bar, visitor list and tab group attach handlers to
 * MyApp.AppClient's chat events when their handle is created or they load, and detach the same
 * delegates on Disposed. The visitor list and tab group both follow CUSTOMER events: the list
 * shows each visitor not in WAIT, while the tab group opens a tab for a visitor in SERVICE with
 * this agent. Each visitor tab gets its own ChatClient for the place SupportSession:<id>, shared
 * by its ChannelMsg and MySupportPanel. MyChatTabGroup registers itself as MyApp.ChatTabGroup,
 * which the visitor list's chat command goes through.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using mshtml;

namespace SydeLio
{
	/// <summary>
	/// The message input: a text box with a tool bar above it. Its Document keeps the font the
	/// agent picks (body.style); HTMLContent is the text as HTML.
	/// </summary>
	public class HtmlBox : UserControl
	{
		/// <summary>
		/// The message is kept as plain text here; HTML exists only through HTMLContent.
		/// </summary>
		readonly TextBox _text = new TextBox { Multiline = true, Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, AcceptsReturn = false };
		/// <summary>
		/// Created only to be handed out by Document; nothing in this class reads or writes it.
		/// </summary>
		readonly HTMLDocumentClass _doc = new HTMLDocumentClass();
		public readonly ToolStrip ToolBar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };

		public event EventHandler HTMLCtrlV;
		public event EventHandler HTMLPaste;
		public event EventHandler HTMLKeyPress;
		public event EventHandler HTMLEnterKeyPress;

		public HtmlBox()
		{
			// Docking is laid out from the last added control, so the tool bar takes the top first
			// and the text box fills what remains.
			Controls.Add(_text);
			Controls.Add(ToolBar);
			// Enter without Shift is suppressed and raised as HTMLEnterKeyPress, so it never
			// reaches the text box. The two paste keys raise their events without suppressing the
			// key, so the text box still pastes as usual.
			_text.KeyDown += delegate(object s, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter && !e.Shift)
				{
					e.SuppressKeyPress = true;
					if (HTMLEnterKeyPress != null) HTMLEnterKeyPress(this, EventArgs.Empty);
				}
				else if (e.KeyCode == Keys.V && e.Control && HTMLCtrlV != null) HTMLCtrlV(this, EventArgs.Empty);
				else if (e.KeyCode == Keys.Insert && e.Shift && HTMLPaste != null) HTMLPaste(this, EventArgs.Empty);
			};
			_text.KeyPress += delegate { if (HTMLKeyPress != null) HTMLKeyPress(this, EventArgs.Empty); };
		}

		public object Document
		{
			get { return _doc; }
		}

		public string TextContent
		{
			get { return _text.Text; }
		}

		public string HTMLContent
		{
			// Encoding runs first so the inserted <br/> tags are not escaped; "\r\n" is replaced
			// before a lone "\n", else each CRLF would leave a stray "\r". For example
			// "hi\r\nyou\nx" becomes "hi<br/>you<br/>x".
			get { return MyUtility.HtmlEncode(_text.Text).Replace("\r\n", "<br/>").Replace("\n", "<br/>"); }
			set
			{
				// Null becomes empty. Line breaks (<br>, <br/>, <BR />) turn into CRLF before
				// other tags are stripped, or the lines would run together.
				string html = Regex.Replace(value ?? "", @"<br\s*/?>", "\r\n", RegexOptions.IgnoreCase);
				// An emotion picture stays in the text as the messages' own notation, [Emotion=name].
				html = Regex.Replace(html, @"<img[^>]*src=['""]?images/emotions/([^'""\s>]+)[^>]*>", "[Emotion=$1]", RegexOptions.IgnoreCase);
				// Tags are stripped before entities are decoded, so an encoded "&lt;b&gt;" stays
				// as the visible text "<b>". After the emotion rule, <img
				// src="images/emotions/smile.gif"> is left as [Emotion=smile.gif], the capture
				// keeping the extension.
				_text.Text = System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));
				// Puts the caret after the new text so typing continues at the end.
				_text.SelectionStart = _text.TextLength;
			}
		}

		/// <summary>
		/// Hides Control.Focus with new, so focus goes into the inner text box only when called
		/// through an HtmlBox reference.
		/// </summary>
		public new void Focus()
		{
			_text.Focus();
		}

		/// <summary>There is no spell checker here: every text passes.</summary>
		public bool ShowSpellCheck(bool showDialog)
		{
			return true;
		}
	}

	/// <summary>
	/// The emotion images to put into a message (images/emotions next to the program, where the messages'
	/// [Emotion=name] points); a click raises ImageSelected with its SelectedUrl.
	/// </summary>
	public class EmotionPanel : FlowLayoutPanel
	{
		public event EventHandler ImageSelected;
		/// <summary>
		/// Set just before ImageSelected is raised; it holds the relative path of the last image
		/// clicked.
		/// </summary>
		public string SelectedUrl;

		public EmotionPanel()
		{
			Size = new Size(200, 80);
			BorderStyle = BorderStyle.FixedSingle;
			BackColor = SystemColors.Window;
			string folder = MyApp.CombineBaseDir("images/emotions");
			if (System.IO.Directory.Exists(folder))
				foreach (string file in System.IO.Directory.GetFiles(folder))
					AddImage("images/emotions/" + System.IO.Path.GetFileName(file), Image.FromFile(file));
		}

		public void AddImage(string url, Image image)
		{
			// With the default SizeMode the image is drawn unscaled from its corner and clipped to
			// 20 by 20.
			var pb = new PictureBox { Image = image, Size = new Size(20, 20), Cursor = Cursors.Hand };
			// Each closure captures its own url, so every picture reports its own path.
			pb.Click += delegate { SelectedUrl = url; if (ImageSelected != null) ImageSelected(this, EventArgs.Empty); };
			Controls.Add(pb);
		}
	}

	/// <summary>A question with OK and Cancel (the notify list's confirm queue).</summary>
	public class ConfirmCtrl : UserControl
	{
		readonly Label _message = new Label { Dock = DockStyle.Fill };
		public event EventHandler ClickedOK;
		public event EventHandler ClickedCancel;

		public ConfirmCtrl()
		{
			// Flowing right to left, Cancel is added first and sits rightmost, with OK to its
			// left.
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			var cancel = new Button { Text = "Cancel", AutoSize = true };
			var ok = new Button { Text = "OK", AutoSize = true };
			cancel.Click += delegate { if (ClickedCancel != null) ClickedCancel(this, EventArgs.Empty); };
			ok.Click += delegate { if (ClickedOK != null) ClickedOK(this, EventArgs.Empty); };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			// The buttons, added last, dock to the bottom first; the label fills the rest.
			Controls.Add(_message);
			Controls.Add(buttons);
		}

		public string Message { get { return _message.Text; } set { _message.Text = value; } }
	}

	/// <summary>Where a visitor is: address, place and coordinates (the site's IP data).</summary>
	public class GeoMap : UserControl
	{
		public GeoMap(ChatCustomer customer)
		{
			IPData d = customer.IPData;
			// Joins only the non-empty parts: City "Lyon", RegionName "" and CountryName "France"
			// give "Lyon, France". Without IPData the place and location lines are empty but the
			// address still shows.
			string place = d == null ? "" : string.Join(", ", new[] { d.City, d.RegionName, d.CountryName }.Where(s => !string.IsNullOrEmpty(s)));
			Controls.Add(new Label { Dock = DockStyle.Fill, Padding = new Padding(6), Text = customer.IPAddress + "\r\n" + place + "\r\n" + (d == null ? "" : d.Location) });
		}
	}

	/// <summary>The canned messages (CannedForm); a double click puts one into the chat's input box (UICOMMAND SETHTML), where ChannelMsg sends it.</summary>
	public class CannedMsgPanel : UserControl
	{
		public CannedMsgPanel(ChatClient client)
		{
			var tree = new TreeView { Dock = DockStyle.Fill };
			Controls.Add(tree);
			// A null result leaves the tree empty; every document's root is filled into the same
			// top-level node collection.
			XmlDocument[] docs = SydeLio.Forms.CannedForm.InitToolStrip();
			if (docs != null)
				foreach (XmlDocument doc in docs) SydeLio.Forms.CannedForm.FillTree(tree.Nodes, doc.DocumentElement);
			tree.NodeMouseDoubleClick += delegate(object s, TreeNodeMouseClickEventArgs e)
			{
				// Nodes whose Tag is not an XmlElement do nothing on double click. InnerText drops
				// any markup inside the element.
				var msg = e.Node.Tag as XmlElement;
				if (msg != null) client._InvokeChatEvent("UICOMMAND", "SETHTML", msg.InnerText);
			};
		}
	}

	/// <summary>
	/// A page pushed to the visitor: its address, which the agent can change (UrlChanged) or stop
	/// pushing (CancelCoBrowse). There is no browser to show the page in here.
	/// </summary>
	public class CoBrowseCtrl : UserControl
	{
		readonly TextBox _url = new TextBox { Dock = DockStyle.Fill };
		public event EventHandler UrlChanged;
		public event EventHandler CancelCoBrowse;
		public string HttpsWarning = "The page is on a secure (https) site while this chat is not: the visitor's browser may refuse to show it. Continue?";

		public CoBrowseCtrl(ChatClient client)
		{
			var bar = new Panel { Dock = DockStyle.Top, Height = 26 };
			var go = new Button { Text = "Go", Dock = DockStyle.Right, Width = 50 };
			var stop = new Button { Text = "Stop", Dock = DockStyle.Right, Width = 50 };
			// Docking from the last added: Stop takes the right edge, Go sits to its left, and the
			// address fills the rest.
			bar.Controls.Add(_url);
			bar.Controls.Add(go);
			bar.Controls.Add(stop);
			Controls.Add(bar);
			// Go and Enter in the address box both raise UrlChanged; handlers read the new address
			// from Url.
			go.Click += delegate { if (UrlChanged != null) UrlChanged(this, EventArgs.Empty); };
			_url.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter && UrlChanged != null) UrlChanged(this, EventArgs.Empty); };
			stop.Click += delegate { if (CancelCoBrowse != null) CancelCoBrowse(this, EventArgs.Empty); };
		}

		public string Url { get { return _url.Text; } set { _url.Text = value; } }

		/// <summary>
		/// Only the address box is enabled or disabled; both buttons stay usable.
		/// </summary>
		public void CoStart() { _url.Enabled = true; }
		public void CoStop() { _url.Enabled = false; }

		/// <summary>Whether to warn before pushing an https page from a chat that is not on https.</summary>
		public bool GetShowWarning(string url)
		{
			return url != null && url.StartsWith("https:", StringComparison.OrdinalIgnoreCase) && !MyApp.EnableSSL;
		}
	}

	public class DragDropTabControl : TabControl
	{
	}
}

namespace SydeLio.Controls
{
	/// <summary>The main window's status bar: connection and online status, and who this agent is.</summary>
	public class MyMainStatus : StatusStrip
	{
		/// <summary>
		/// Spring makes this label take the spare width, pushing the user name to the right edge.
		/// </summary>
		readonly ToolStripStatusLabel _status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
		readonly ToolStripStatusLabel _user = new ToolStripStatusLabel();

		public MyMainStatus()
		{
			Items.Add(_status);
			Items.Add(_user);
			SizingGrip = false;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// One delegate serves both events, and the same instance is passed to Detach so the
			// handlers are removed on dispose.
			ChatEventHandler h = delegate { Update2(); };
			MyApp.AppClient.AttachChatEvent("CONNECTION", h);
			MyApp.AppClient.AttachChatEvent("MYINFO", h);
			Disposed += delegate { MyApp.AppClient.DetachChatEvent("CONNECTION", h); MyApp.AppClient.DetachChatEvent("MYINFO", h); };
			Update2();
		}

		void Update2()
		{
			ChatClient c = MyApp.AppClient;
			// Connected shows the agent's online status, else "Connecting..." while connecting,
			// else "Disconnected"; the name shows in every case.
			_status.Text = c.IsConnected() ? c.MyInfo.OnlineStatus : c.IsConnecting() ? "Connecting..." : "Disconnected";
			_user.Text = c.MyInfo.DisplayName;
		}
	}

	/// <summary>The current visitors (all but those waiting in the queue): invite, chat, details, ignore.</summary>
	[ComVisible(true)]
	public class MyCustomerList : UserControl
	{
		/// <summary>
		/// Static, so shared by every list; keys ignore case. This file only writes it, on each
		/// invite.
		/// </summary>
		public static Dictionary<string, DateTime> LastInviteTimeMap = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
		readonly TableControl _table = new TableControl();

		public MyCustomerList()
		{
			// With sorting off, rows stay in the order they were added.
			_table.DisableSort();
			_table.AddColumn("Name", Localizer.Instance.GetString("CS_COLUMN_NAME"));
			_table.AddColumn("Status", "Status");
			_table.AddColumn("Agent", Localizer.Instance.GetString("CS_COLUMN_AGENT"));
			_table.AddColumn("URL", "URL");
			_table.Dock = DockStyle.Fill;
			// GetDetailHTML's buttons call window.external.Target.ItemCommand; ExternalTarget is
			// this ComVisible control so that call lands on ItemCommand.
			_table.ExternalTarget = this;
			Controls.Add(_table);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Only the type REMOVED counts as removal; an info1 that is not a ChatCustomer is
			// dropped by Update2.
			ChatEventHandler h = delegate(string name, string type, object info1, object info2, object info3) { Update2(info1 as ChatCustomer, type == "REMOVED"); };
			// Each Connected clears the table and rebuilds it from Customers; it is also run once
			// here on load.
			EventHandler connected = delegate { _table.ClearRows(); foreach (ChatCustomer c in MyApp.AppClient.Customers) Update2(c, false); };
			MyApp.AppClient.AttachChatEvent("CUSTOMER", h);
			MyApp.AppClient.Connected += connected;
			Disposed += delegate { MyApp.AppClient.DetachChatEvent("CUSTOMER", h); MyApp.AppClient.Connected -= connected; };
			connected(this, e);
		}

		void Update2(ChatCustomer cust, bool removed)
		{
			if (cust == null) return;
			// Rows are found by UserId ignoring case, by a scan of all rows.
			Row row = _table.GetRows().Cast<Row>().FirstOrDefault(r => string.Equals(r.Customer.UserId, cust.UserId, StringComparison.OrdinalIgnoreCase));
			// Cases: a row whose visitor is removed or now WAIT is deleted; a row still shown is
			// updated in place; a new visitor not in WAIT is added; a new WAIT visitor gets
			// nothing.
			bool show = !removed && cust.Status != "WAIT";
			if (row != null && !show) _table.RemoveRow(row);
			else if (row != null) { row.Customer = cust; row.UpdateAll(); }
			else if (show) _table.AddRow(new Row { Customer = cust }, true);
		}

		public void ItemCommand(string custid, string cmdname)
		{
			// An unknown id, such as a visitor gone since the buttons were drawn, does nothing.
			ChatCustomer cust = MyApp.AppClient.FindCustomer(custid);
			if (cust == null) return;
			switch (cmdname)
			{
				case "invite":
					// The time is recorded before the invite is sent.
					LastInviteTimeMap[custid] = DateTime.Now;
					MyApp.DoInviteCustomer(custid);
					break;
				case "chat":
					// monitor is true when the visitor's agent is not this agent. Nothing happens
					// while no tab group is registered.
					if (MyApp.ChatTabGroup != null) MyApp.ChatTabGroup.ChatWith(cust, !string.Equals(cust.AgentUserId, MyApp.AppClient.MyInfo.UserId, StringComparison.OrdinalIgnoreCase));
					break;
				case "details":
					// Modal, and disposed by the using block once closed.
					using (var dlg = new CustomerDetailsForm(cust)) { dlg.StartPosition = FormStartPosition.CenterScreen; dlg.ShowDialog(this); }
					break;
				case "ignore":
					SydeLio.Forms.IgnoreForm.ShowIgnoreDialog(cust);
					break;
			}
		}

		class Row : TableRow
		{
			public ChatCustomer Customer;

			public override string GetCellHTML(string column, HTMLTableCell cell)
			{
				switch (column)
				{
					case "Name": return MyUtility.HtmlEncode(Customer.DisplayName);
					case "Status": return MyUtility.HtmlEncode(Customer.Status);
					case "Agent": return MyUtility.HtmlEncode(Customer.AgentUserName);
					case "URL": return MyUtility.HtmlEncode(Customer.CalcHostname());
				}
				return "";
			}

			public override string GetDetailHTML()
			{
				string html = "";
				// A visitor in SERVICE gets chat in place of invite; each button's label is the
				// command name.
				foreach (string cmd in Customer.Status == "SERVICE" ? new[] { "chat", "details", "ignore" } : new[] { "invite", "details", "ignore" })
					html += "<button onclick=\"window.external.Target.ItemCommand('" + MyUtility.HtmlEncode(Customer.UserId) + "','" + cmd + "')\">" + cmd + "</button>";
				return html;
			}
		}
	}

	/// <summary>
	/// The conversations: a tab for each chat with a visitor (a ChatClient of the place
	/// SupportSession:&lt;visitor&gt;, the transcript and the visitor's panel), and the agents' chat.
	/// </summary>
	public class MyChatTabGroup : UserControl
	{
		readonly DragDropTabControl _tabs = new DragDropTabControl { Dock = DockStyle.Fill };
		TabPage _agents;

		public MyChatTabGroup()
		{
			Controls.Add(_tabs);
			// The close callback acts on whichever tab is selected.
			new TabCloseImpl(_tabs, delegate { if (_tabs.SelectedTab != null) Close(_tabs.SelectedTab); }, new ToolTip());
			MyApp.ChatTabGroup = this;
		}

		/// <summary>A visitor this agent now serves (accepted, or taken over) gets a tab.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Opens a tab only when a visitor becomes this agent's: now Mine and before absent or
			// not Mine. A WAIT visitor turning SERVICE with this agent opens and activates one;
			// later updates while still Mine open nothing.
			ChatEventHandler h = delegate(string name, string type, object info1, object info2, object info3)
			{
				var cust = info1 as ChatCustomer;
				var old = info2 as ChatCustomer;
				if (type != "REMOVED" && cust != null && Mine(cust) && (old == null || !Mine(old))) OpenCustomer(cust, true);
			};
			MyApp.AppClient.AttachChatEvent("CUSTOMER", h);
			Disposed += delegate { MyApp.AppClient.DetachChatEvent("CUSTOMER", h); };
			// Visitors already served by this agent at load get tabs without stealing the
			// selection.
			foreach (ChatCustomer cust in MyApp.AppClient.Customers)
				if (Mine(cust)) OpenCustomer(cust, false);
		}

		static bool Mine(ChatCustomer cust)
		{
			// Both must hold: the visitor is in SERVICE and its agent is this agent.
			return cust.Status == "SERVICE" && MyApp.AppClient.IsMyInfo(cust.AgentUserId);
		}

		void Close(TabPage page)
		{
			// Clearing the field lets OpenAgentsChat build a fresh tab next time; the page is
			// disposed after it leaves the tab control.
			if (page == _agents) _agents = null;
			_tabs.TabPages.Remove(page);
			page.Dispose();
		}

		public bool HasAgentsChat()
		{
			return _agents != null;
		}

		public void OpenAgentsChat()
		{
			if (_agents == null)
			{
				_agents = new TabPage("Agents");
				var msg = new ChannelMsg { Dock = DockStyle.Fill };
				_agents.Controls.Add(msg);
				_tabs.TabPages.Add(_agents);
				msg.LoadChannel(MyApp.AppClient, false);
			}
			_tabs.SelectedTab = _agents;
		}

		public void CloseAgentsChat()
		{
			if (_agents != null) Close(_agents);
		}

		public void OpenCustomer(ChatCustomer cust, bool activate)
		{
			// Tabs are named by UserId and found ignoring case, so each visitor has at most one
			// tab.
			TabPage page = _tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => string.Equals(p.Name, cust.UserId, StringComparison.OrdinalIgnoreCase));
			if (page == null)
			{
				page = new TabPage(cust.DisplayName) { Name = cust.UserId };
				// Each tab has its own client polling every 500 ms, sharing the app's cookies.
				var client = new ChatClient(MyApp.BaseUrl + "ChatAjax.ashx", "SupportSession:" + cust.UserId)
				{
					CookieContainer = MyApp.AppCookie,
					SyncInterval = TimeSpan.FromMilliseconds(500),
				};
				var split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 300 };
				var msg = new ChannelMsg { Dock = DockStyle.Fill };
				var panel = new MySupportPanel { Dock = DockStyle.Fill };
				split.Panel1.Controls.Add(msg);
				split.Panel2.Controls.Add(panel);
				page.Controls.Add(split);
				_tabs.TabPages.Add(page);
				msg.SetCustomer(cust);
				msg.CannedUser = cust.DisplayName;
				msg.LoadChannel(client, true);
				panel.SetInfo(cust, client, msg);
			}
			// An existing tab is brought to the front only when activate is true.
			if (activate) _tabs.SelectedTab = page;
		}

		/// <summary>Opens the visitor's chat; monitor: an agent looking into another agent's chat.</summary>
		public void ChatWith(ChatCustomer cust, bool monitor)
		{
			OpenCustomer(cust, true);
		}
	}
}
