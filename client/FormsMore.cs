/*
 * Builds the client's secondary windows: canned messages, private agent chat, visitor or chat
 * notes, mail, per-agent chat limits, the visitor list, the language-file editor, announcements
 * and server status. Those that talk to the server do so through MyApp.AppClient, sending with
 * PushCTSMessage and listening by attaching a ChatEventHandler under an event name. They detach
 * that handler when the window closes or is disposed. Dialogs that send something do it in a
 * FormClosed handler guarded by an OK DialogResult. The canned messages are loaded into one static
 * XmlDocument that the canned form and the tool strip share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SydeLio.Controls;

namespace SydeLio.Forms
{
	/// <summary>
	/// The canned messages (&lt;msg name="x"&gt;html&lt;/msg&gt;, in folders), kept in canned.xml next
	/// to the program; a message's name is its /shortcut in the input box.
	/// </summary>
	public class CannedForm : Form
	{
		/// <summary>
		/// Shared by every CannedForm and by InitToolStrip; null when canned.xml is absent.
		/// </summary>
		static XmlDocument _doc;

		static string FilePath
		{
			get { return MyApp.CombineBaseDir("canned.xml"); }
		}

		/// <summary>
		/// Clears first, so a deleted file leaves no stale messages; if Load throws, _doc stays
		/// null and the exception goes to the caller.
		/// </summary>
		public static void PreloadXmlContent()
		{
			_doc = null;
			if (!File.Exists(FilePath)) return;
			var doc = new XmlDocument();
			doc.Load(FilePath);
			_doc = doc;
		}

		/// <summary>
		/// Gives a one-element array or null, never an empty array.
		/// </summary>
		public static XmlDocument[] InitToolStrip()
		{
			return _doc == null ? null : new[] { _doc };
		}

		/// <summary>
		/// Each element becomes a node named by its name attribute. A msg element becomes a leaf
		/// holding the element in Tag; any other element becomes a folder filled recursively, and
		/// non-element children such as text or comments are skipped.
		/// </summary>
		internal static void FillTree(TreeNodeCollection nodes, XmlElement parent)
		{
			foreach (XmlElement e in parent.ChildNodes.OfType<XmlElement>())
			{
				TreeNode node = nodes.Add(e.GetAttribute("name"));
				if (e.Name == "msg") node.Tag = e;
				else FillTree(node.Nodes, e);
			}
		}

		public CannedForm()
		{
			Text = "Canned Messages";
			Size = new Size(360, 400);
			StartPosition = FormStartPosition.CenterParent;
			var tree = new TreeView { Dock = DockStyle.Fill };
			var text = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 80, ReadOnly = true };
			Controls.Add(tree);
			Controls.Add(text);
			// The tree is filled once, at construction, from what PreloadXmlContent loaded; a
			// later reload does not change an open form.
			if (_doc != null) FillTree(tree.Nodes, _doc.DocumentElement);
			// Folders have no Tag, so selecting one clears the preview; a message shows the text
			// content of its element.
			tree.AfterSelect += delegate { var e = tree.SelectedNode.Tag as XmlElement; text.Text = e == null ? "" : e.InnerText; };
		}
	}

	/// <summary>A private (whispered) chat with another agent over the agents' place.</summary>
	public class AgentInstantForm : Form
	{
		/// <summary>
		/// One window per agent, keyed by UserId ignoring case; the constructor adds the entry and
		/// closing removes it.
		/// </summary>
		static readonly Dictionary<string, AgentInstantForm> _forms = new Dictionary<string, AgentInstantForm>(StringComparer.OrdinalIgnoreCase);
		readonly ChatUser _user;
		readonly TextBox _log = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
		readonly TextBox _input = new TextBox { Dock = DockStyle.Bottom };

		public static void ActiveAgentInstantForm(ChatUser user)
		{
			AgentInstantForm form;
			// Reuses the open window for this user if there is one; otherwise the constructor
			// registers a new one.
			if (!_forms.TryGetValue(user.UserId, out form)) form = new AgentInstantForm(user);
			form.Show();
			form.Activate();
		}

		AgentInstantForm(ChatUser user)
		{
			_user = user;
			_forms[user.UserId] = this;
			Text = user.DisplayName;
			Size = new Size(360, 300);
			Controls.Add(_log);
			Controls.Add(_input);
			// Kept in h so DetachChatEvent gets the same delegate instance that was attached.
			ChatEventHandler h = OnMessage;
			MyApp.AppClient.AttachChatEvent("MESSAGE", h);
			FormClosed += delegate { _forms.Remove(user.UserId); MyApp.AppClient.DetachChatEvent("MESSAGE", h); };
			_input.KeyDown += delegate(object s, KeyEventArgs e)
			{
				// Enter with an empty box does nothing; SuppressKeyPress keeps the key from
				// reaching the text box.
				if (e.KeyCode != Keys.Enter || _input.Text.Length == 0) return;
				e.SuppressKeyPress = true;
				// Sends to this user's id with the raw text and an HTML-encoded copy, joined by
				// ChatUtility.JoinToMsg; the box is cleared right after queuing.
				MyApp.AppClient.PushCTSMessage(ChatUtility.JoinToMsg("MESSAGE", _user.UserId, "1", _input.Text, MyUtility.HtmlEncode(_input.Text)));
				_input.Text = "";
			};
			// Replays the messages the client already holds through the same filter, so earlier
			// whispers with this agent appear when the window opens.
			foreach (ChatMessage m in MyApp.AppClient.Messages) OnMessage("MESSAGE", "NEW", m, null, null);
		}

		void OnMessage(string name, string type, object info1, object info2, object info3)
		{
			var m = info1 as ChatMessage;
			// Only NEW whisper messages that have a sender are considered.
			if (type != "NEW" || m == null || !m.Whisper || m.Sender == null) return;
			bool mine = MyApp.AppClient.IsMyInfo(m.Sender) && m.Target != null && ChatClient.UserEquals(m.Target, _user);
			if (!mine && !ChatClient.UserEquals(m.Sender, _user)) return;
			_log.AppendText(m.ClientTime.ToShortTimeString() + " " + m.Sender.DisplayName + ": " + m.Text + "\r\n");
		}
	}

	/// <summary>The notes the site keeps about a visitor or a chat (CUSTOMERDATA / SESSIONDATA).</summary>
	public class CustomerDataForm : Form
	{
		readonly ListBox _notes = new ListBox { Dock = DockStyle.Fill };
		/// <summary>
		/// The first two parts a reply needs to be accepted by OnData; both stay null until a Load
		/// call.
		/// </summary>
		string _kind, _id;

		public CustomerDataForm()
		{
			Text = "Notes";
			Size = new Size(360, 300);
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(_notes);
			ChatEventHandler h = OnData;
			MyApp.AppClient.AttachChatEvent("RAWSTCMSG", h);
			// Detached on Disposed rather than on close, so the form listens for its whole life.
			Disposed += delegate { MyApp.AppClient.DetachChatEvent("RAWSTCMSG", h); };
		}

		public void LoadCustomer(ChatCustomer customer)
		{
			_kind = "CUSTOMERDATA";
			_id = customer.UserId;
			Text = "Notes: " + customer.DisplayName;
			// Only asks the server; the notes appear when a LSAGENT_COMMAND reply with this kind
			// and id reaches OnData.
			MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "LOADCUSTOMERDATA", customer.UserId);
		}

		public void LoadSession(SupportSession session)
		{
			_kind = "SESSIONDATA";
			// The session already carries its data, so nothing is requested and the list fills at
			// once.
			_id = session.SessionId.ToString();
			Text = "Notes: " + session.DisplayName;
			var cd = new CustomerData();
			cd.FromXml(session.SessionData);
			Show(cd);
		}

		void OnData(string name, string type, object info1, object info2, object info3)
		{
			var parts = info1 as string[];
			// After LoadCustomer for user "42", parts {"CUSTOMERDATA", "42", xml} is shown; a
			// reply for another id, or a SESSIONDATA reply while a customer is loaded, is ignored.
			if (type != "LSAGENT_COMMAND" || parts == null || parts.Length < 3 || parts[0] != _kind || parts[1] != _id) return;
			var cd = new CustomerData();
			cd.FromXml(parts[2]);
			Show(cd);
		}

		/// <summary>
		/// Replaces the list with one line per note row; a null NoteText shows as an empty line.
		/// </summary>
		void Show(CustomerData cd)
		{
			_notes.Items.Clear();
			foreach (CustomerData.NoteRow row in cd.Note.Rows) _notes.Items.Add(row.NoteText);
		}
	}

	/// <summary>A mail to write in the user's mail program (mailto:).</summary>
	public class SendMailForm : SimpleDialog
	{
		readonly TextBox _to = new TextBox(), _subject = new TextBox(), _body = new TextBox { Multiline = true, Height = 120 };

		public SendMailForm() : base(true)
		{
			Text = "Send Mail";
			ClientSize = new Size(420, 260);
			AddField("To", _to);
			AddField("Subject", _subject);
			AddField("Text", _body);
			FormClosed += delegate
			{
				// Only subject and body go through Uri.EscapeDataString; the system's mail handler
				// opens the composed mailto: URL.
				if (DialogResult == DialogResult.OK)
					Process.Start("mailto:" + _to.Text + "?subject=" + Uri.EscapeDataString(_subject.Text) + "&body=" + Uri.EscapeDataString(_body.Text));
			};
		}

		public string SendTo { get { return _to.Text; } set { _to.Text = value; } }
		public string Subject { get { return _subject.Text; } set { _subject.Text = value; } }
	}

	/// <summary>An agent's limit of chats at once (public property MaxNumCustomerChat; 0: no limit).</summary>
	public class SetAgentForm : SimpleDialog
	{
		readonly NumericUpDown _max = new NumericUpDown { Minimum = 0, Maximum = 9 };
		string _userid;

		public SetAgentForm() : base(true)
		{
			Text = "Max simultaneous chats";
			AddField("Max chats", _max);
			FormClosed += delegate
			{
				// Nothing is sent until SetAgent has given a user id.
				if (DialogResult == DialogResult.OK && _userid != null)
					MyApp.AppClient.PushCTSMessage("SETPUBLICPROPERTY", _userid, "MaxNumCustomerChat", _max.Value.ToString());
			};
		}

		public void SetAgent(string userid, string name)
		{
			_userid = userid;
			Text = name;
			ChatUser user = MyApp.AppClient.FindUser(userid);
			int n;
			// Clamped into 0..9 before assigning, since NumericUpDown rejects values outside its
			// range: "12" becomes 9 and "-1" becomes 0. A missing or non-numeric value leaves the
			// box as it was.
			if (user != null && int.TryParse(user.PublicProperties["MaxNumCustomerChat"], out n)) _max.Value = Math.Max(0, Math.Min(9, n));
		}
	}

	/// <summary>The current visitors in a window of their own.</summary>
	public class VisitorsForm : Form
	{
		public VisitorsForm()
		{
			Text = "Visitors";
			Size = new Size(640, 400);
			Controls.Add(new MyCustomerList { Dock = DockStyle.Fill });
		}
	}

	/// <summary>The program's texts (the language resources) as an XML file to edit; saved as the user's language file.</summary>
	public class ResourceGenerator : SimpleDialog
	{
		public ResourceGenerator() : base(true)
		{
			Text = "Language texts";
			ClientSize = new Size(520, 420);
			var text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false };
			Fields.Controls.Add(text);
			Fields.SetColumnSpan(text, 2);
			text.Dock = DockStyle.Fill;
			// A 100% row style lets the text box's row take the grid's remaining height.
			Fields.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			// Starts from the user's language file if it exists, else Languages/default.xml, else
			// an empty resources element; saving always writes the user's file, so default.xml is
			// left as it was.
			string file = File.Exists(Localizer.LanguageFilePath) ? Localizer.LanguageFilePath : MyApp.CombineBaseDir("Languages/default.xml");
			text.Text = File.Exists(file) ? File.ReadAllText(file) : "<resources>\r\n</resources>";
			FormClosed += delegate { if (DialogResult == DialogResult.OK) File.WriteAllText(Localizer.LanguageFilePath, text.Text); };
		}
	}
}

namespace SydeLio.Management
{
	/// <summary>An announcement to every agent.</summary>
	public class SendAnnouncementForm : SimpleDialog
	{
		public SendAnnouncementForm() : base(true)
		{
			Text = "Send Announcement";
			var text = AddField("Text", new TextBox { Multiline = true, Height = 80 });
			FormClosed += delegate
			{
				// Empty text sends nothing.
				if (DialogResult == DialogResult.OK && text.Text.Length > 0)
					MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "ANNOUNCEMENT", text.Text);
			};
		}
	}

	/// <summary>The connection to the server as the client sees it.</summary>
	public class MonitorServerStatusForm : SimpleDialog
	{
		public MonitorServerStatusForm() : base(false)
		{
			Text = "Server Status";
			ChatClient c = MyApp.AppClient;
			// Read once when the dialog is built; the label does not refresh while it is open.
			Fields.Controls.Add(new Label
			{
				AutoSize = true,
				Text = "Server: " + MyApp.SiteUrl + "\r\nConnected: " + c.IsConnected() + "\r\nAgents: " + c.GetUserCount()
					+ "\r\nVisitors: " + c.Customers.Length + "\r\nErrors: " + c.Errors.Count,
			});
		}
	}
}
