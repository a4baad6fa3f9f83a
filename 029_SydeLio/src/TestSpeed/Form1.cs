/*
 * Load-tests the chat server by opening many ChatClient instances from one window. Each Test owns
 * one client and the ListView row that shows it, and the row's Tag points back to the Test so
 * every handler reaches the clients by walking listView1.Items. Buttons add clients, connect or
 * disconnect them and refresh the rows; a one-second timer makes random clients send a message,
 * and closing the form disconnects and disposes every client.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SydeLio;

namespace TestSpeed
{
	public class Form1 : Form
	{
		private class Test
		{
			private int _lobbyid;
			
			private ChatClient _client;
			
			public ChatClient Client
			{
				get
				{
					return _client;
				}
			}

			private string guestname = "Name" + Guid.NewGuid().ToString().Substring(0, 8);
			private ListViewItem item = new ListViewItem();

			private string _lasterr;
			
			public Test(int lobbyid)
			{
				this._lobbyid = lobbyid;
				item.Tag = this;
				this._client = new ChatClient(Config.Url, "Lobby-" + lobbyid.ToString());
				this._client.GuestName = guestname;
				this._client.AttachAllEvent(new ChatEventHandler(HandleChatEvent));
				// Subitem 0 is the row text, so ten extra subitems make indices 1 to 6, used by
				// UpdateListViewItem, exist.
				for (int i = 0; i < 10; i++) {
					item.SubItems.Add("");
				}
				item.Text = this._lobbyid.ToString() + ":"+ guestname;
			}

			public ListViewItem Item
			{
				get { return item; }
			}
			
			public void UpdateListViewItem()
			{
				item.Text = this._lobbyid.ToString() + ":"+ guestname;
				// R means connected, C connecting, N neither; the row is black, green or red in
				// the same cases.
				item.SubItems[1].Text = this._client.IsConnected() ? "R" : (this._client.IsConnecting() ? "C" : "N");
				if (!this._client.IsConnected()) {
					item.ForeColor = this._client.IsConnecting() ? Color.Green : Color.Red;
				} else {
					item.ForeColor = Color.Black;
				}
				item.SubItems[2].Text = msgcount.ToString();
				item.SubItems[3].Text = this._client.DebugMessageCount.ToString();
				item.SubItems[4].Text = this._client.GetUserCount().ToString();
				item.SubItems[5].Text = this._client.Errors.Count.ToString();
				item.SubItems[6].Text = this._lasterr;
			}
			
			private void HandleChatEvent(string name, string type, object info1, object info2, object info3)
			{
				// info1 may be a string or an Exception; any other type sets _lasterr to null.
				if (type == "ERROR" && info1 != null) {
					_lasterr = info1 as string;
					if (_lasterr == null) {
						Exception ex = info1 as Exception;
						if (ex != null) {
							_lasterr = ex.Message;
						}
					}
				}
			}

			
			public void DoWork()
			{
				if (this._client.IsConnected()) {
					string msg = "DoWork";
					if (_client.SendMessage(msg, null)) {
						msgcount++;
					}
				}
			}
			/// <summary>
			/// Counts only sends the client accepted; shown in the Send column.
			/// </summary>
			int msgcount;
		}

		private Panel panel1;
		private ListView listView1;
		private Button buttonAdd;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private System.Windows.Forms.Timer timer1;
		private ColumnHeader columnHeader7;
		private TextBox textBox1;
		private Button buttonKeep;
		private Label label1;
		private Label label2;
		private TextBox textBox2;
		private CheckBox checkBoxSendMsg;
		private Button button1;
		private Button buttonUpdateUI;
		private System.ComponentModel.IContainer components;

		public Form1()
		{
			InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonUpdateUI = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.checkBoxSendMsg = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonKeep = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.buttonUpdateUI);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.checkBoxSendMsg);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.textBox2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonKeep);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(560, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 430);
			this.panel1.TabIndex = 0;
			this.buttonAdd.Location = new System.Drawing.Point(115, 69);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(90, 25);
			this.buttonAdd.TabIndex = 5;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			this.buttonUpdateUI.Location = new System.Drawing.Point(13, 164);
			this.buttonUpdateUI.Name = "buttonUpdateUI";
			this.buttonUpdateUI.Size = new System.Drawing.Size(202, 24);
			this.buttonUpdateUI.TabIndex = 10;
			this.buttonUpdateUI.Text = "Update UI";
			this.buttonUpdateUI.Click += new System.EventHandler(this.buttonUpdateUI_Click);
			this.button1.Location = new System.Drawing.Point(13, 132);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(202, 25);
			this.button1.TabIndex = 9;
			this.button1.Text = "Disconnect";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.checkBoxSendMsg.Checked = true;
			this.checkBoxSendMsg.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSendMsg.Location = new System.Drawing.Point(13, 69);
			this.checkBoxSendMsg.Name = "checkBoxSendMsg";
			this.checkBoxSendMsg.Size = new System.Drawing.Size(125, 26);
			this.checkBoxSendMsg.TabIndex = 1;
			this.checkBoxSendMsg.Text = "Send Msg";
			this.label2.Location = new System.Drawing.Point(10, 34);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 25);
			this.label2.TabIndex = 6;
			this.label2.Text = "Count";
			this.textBox2.Location = new System.Drawing.Point(115, 34);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(58, 21);
			this.textBox2.TabIndex = 3;
			this.textBox2.Text = "20";
			this.label1.Location = new System.Drawing.Point(10, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 24);
			this.label1.TabIndex = 4;
			this.label1.Text = "Lobby";
			this.buttonKeep.Location = new System.Drawing.Point(13, 101);
			this.buttonKeep.Name = "buttonKeep";
			this.buttonKeep.Size = new System.Drawing.Size(202, 25);
			this.buttonKeep.TabIndex = 6;
			this.buttonKeep.Text = "Connect";
			this.buttonKeep.Click += new System.EventHandler(this.buttonKeep_Click);
			this.textBox1.Location = new System.Drawing.Point(115, 9);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(58, 21);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "1";
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5,
			this.columnHeader6,
			this.columnHeader7});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(560, 430);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.columnHeader1.Text = "Name";
			this.columnHeader2.Text = "Conn";
			this.columnHeader2.Width = 68;
			this.columnHeader3.Text = "Send";
			this.columnHeader3.Width = 66;
			this.columnHeader4.Text = "Msg";
			this.columnHeader4.Width = 58;
			this.columnHeader5.Text = "Users";
			this.columnHeader5.Width = 46;
			this.columnHeader6.Text = "Error";
			this.columnHeader6.Width = 52;
			this.columnHeader7.Text = "Last Error";
			this.columnHeader7.Width = 218;
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(800, 430);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.panel1);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// Each client is disconnected before it is disposed.
			foreach (ListViewItem i in this.listView1.Items) {
				Test t = (Test)i.Tag;
				t.Client.Disconnect(true);
				t.Client.Dispose();
			}
		}
		
		void timer1_Tick(object sender, EventArgs e)
		{
			// The title shows how many clients exist.
			this.Text = this.listView1.Items.Count.ToString();
			
			if (!this.checkBoxSendMsg.Checked) {
				return;
			}
			
			foreach (ListViewItem i in this.listView1.Items) {
				Test t = (Test)i.Tag;
				// NextDouble() * 20 < 1 holds with chance 1 in 20, so across 20 clients about one
				// DoWork runs per tick.
				if (new Random(Guid.NewGuid().GetHashCode()).NextDouble() * 20 < 1) {
					t.DoWork();
				}
			}
		}
		
		void buttonAdd_Click(object sender, EventArgs e)
		{
			// int.Parse throws on non-numeric text. With the defaults, Count 20 and Lobby 1, one
			// click adds 20 unconnected clients for Lobby-1.
			int count = int.Parse(this.textBox2.Text);
			for (int i = 0; i < count; i++) {
				Test t = new Test(int.Parse(this.textBox1.Text));
				this.listView1.Items.Add(t.Item);
			}
		}
		
		void buttonKeep_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem i in this.listView1.Items) {
				Test t = (Test)i.Tag;
				// Only clients not already connected are told to connect.
				if (!t.Client.IsConnected()) {
					t.Client.Connect();
				}
			}
		}
		
		void button1_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem i in this.listView1.Items) {
				Test t = (Test)i.Tag;
				t.Client.Disconnect(false);
			}
		}
		
		void Form1_Load(object sender, EventArgs e)
		{

		}
		
		void buttonUpdateUI_Click(object sender, EventArgs e)
		{
			// BeginUpdate holds repainting until every row has been refreshed.
			this.listView1.BeginUpdate();
			foreach (ListViewItem i in this.listView1.Items) {
				Test t = (Test)i.Tag;
				t.UpdateListViewItem();
			}
			this.listView1.EndUpdate();
		}
		
		void listView1_ItemActivate(object sender, EventArgs e)
		{
			foreach (ListViewItem i in this.listView1.SelectedItems) {
				Test t = (Test)i.Tag;
				if (t.Client.Errors.Count > 0) {
					// Only the newest entry is shown, and only when it is an Exception.
					Exception ex = t.Client.Errors[t.Client.Errors.Count - 1] as Exception;
					if (ex != null) {
						MessageBox.Show(this, ex.ToString(), ex.Message);
					}
				}
			}
		}
	}
}
