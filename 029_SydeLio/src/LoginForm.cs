/*
 * Collects a site URL, user name, password and presence status, signs in through MyApp.AppService,
 * and on success stores the session values in MyApp and closes with DialogResult.OK. Saved login
 * and connection options are string values under one per-user registry key. FirstInit reads them
 * back after construction, button1_Click writes or clears the account values, and the public
 * SaveSetting and ClearSetting handle the SSL and proxy values. Secrets pass through Encrypt and
 * Decrypt, which write DPAPI-protected text with a prefix and also read unprefixed Triple DES
 * text. EnableSSL and Proxy forward to MyApp, so the form and MyApp share those values.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Web;

namespace SydeLio
{
	public partial class LoginForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.CheckBox cbRemember;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tb_url;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.LinkLabel linkWebsite;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the last exception caught during login, the outermost one, so a Ctrl+double-click
		/// on the logo can show its full text.
		/// </summary>
		private Exception _lasterr = null;

		/// <summary>
		/// Key string for the unprefixed Triple DES format read by Decrypt; CreateTDES derives both
		/// the key and the IV from it.
		/// </summary>
		const string regcryptkey = "SydeLio-TDES-V1";
		/// <summary>
		/// Marks values written by Encrypt; Decrypt checks for it to choose the DPAPI path over the
		/// Triple DES path.
		/// </summary>
		private const string dpapiPrefix = "DPAPI1:";

		public LoginForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Item order must match the indices used by the OnlineStatus setter (0 ONLINE through
			// 3 APPEAROFFLINE). Key holds the stored code and Value the shown text. DropDownList
			// blocks typed text, so SelectedItem is one of these entries or null.
			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox1.DisplayMember = "Value";
			comboBox1.ValueMember = "Key";
			comboBox1.Items.Add(new DictionaryEntry("ONLINE", "Online"));
			comboBox1.Items.Add(new DictionaryEntry("AWAY", "Away"));
			comboBox1.Items.Add(new DictionaryEntry("BUSY", "Busy"));
			comboBox1.Items.Add(new DictionaryEntry("APPEAROFFLINE", "Appear Offline"));
			comboBox1.SelectedIndex = 0;
			Localizer.Instance.Register(this);
			// Loading is left to FirstInit, which fills controls that already exist with their
			// items.
			AsyncManager.AddCallback(FirstInit);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.cbRemember = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tb_url = new System.Windows.Forms.TextBox();
			this.button3 = new System.Windows.Forms.Button();
			this.linkWebsite = new System.Windows.Forms.LinkLabel();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(85, 266);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(81, 23);
			this.button1.TabIndex = 10;
			this.button1.Text = "Login";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(82, 150);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "User name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(82, 199);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(124, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Password:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(85, 176);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(371, 21);
			this.textBox1.TabIndex = 4;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(85, 225);
			this.textBox2.Name = "textBox2";
			this.textBox2.PasswordChar = '*';
			this.textBox2.Size = new System.Drawing.Size(170, 21);
			this.textBox2.TabIndex = 6;
			// 
			// cbRemember
			// 
			this.cbRemember.AccessibleDescription = "Remember password";
			this.cbRemember.AccessibleName = "Remember Password";
			this.cbRemember.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbRemember.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbRemember.Location = new System.Drawing.Point(205, 266);
			this.cbRemember.Name = "cbRemember";
			this.cbRemember.Size = new System.Drawing.Size(156, 24);
			this.cbRemember.TabIndex = 12;
			this.cbRemember.Text = "Remember Password";
			this.cbRemember.CheckedChanged += new System.EventHandler(this.cbRemember_CheckedChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(160, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(228, 64);
			this.pictureBox1.TabIndex = 27;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(82, 101);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 28;
			this.label3.Text = "App Site URL:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// tb_url
			// 
			this.tb_url.Location = new System.Drawing.Point(85, 127);
			this.tb_url.Name = "tb_url";
			this.tb_url.Size = new System.Drawing.Size(371, 21);
			this.tb_url.TabIndex = 2;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(384, 265);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(72, 23);
			this.button3.TabIndex = 14;
			this.button3.Text = "Options>>";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// linkWebsite
			// 
			this.linkWebsite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.linkWebsite.AutoSize = true;
			this.linkWebsite.LinkColor = System.Drawing.Color.Silver;
			this.linkWebsite.Location = new System.Drawing.Point(664, 331);
			this.linkWebsite.Name = "linkWebsite";
			this.linkWebsite.Size = new System.Drawing.Size(63, 15);
			this.linkWebsite.TabIndex = 32;
			this.linkWebsite.TabStop = true;
			this.linkWebsite.Text = "vendor-site.example";
			this.linkWebsite.VisitedLinkColor = System.Drawing.Color.Silver;
			this.linkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebsite_LinkClicked);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(297, 224);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(26, 23);
			this.label5.TabIndex = 34;
			this.label5.Text = "As:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(347, 225);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(109, 23);
			this.comboBox1.TabIndex = 8;
			// 
			// LoginForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(544, 344);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.linkWebsite);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cbRemember);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tb_url);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Login to SydeLio";
			this.Load += new System.EventHandler(this.LoginForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void FirstInit()
		{
			// LoadAccount runs first and fills the text boxes and status; LoadSetting then sets
			// EnableSSL and Proxy in MyApp.
			LoadAccount();
			LoadSetting();
			string v = this.Text;
			// Activation and focus are queued after loading, so focus lands on the user name box
			// even when it was filled from the registry.
			AsyncManager.AddCallback(() => { 
				this.Activate();
				this.textBox1.Focus();
			});
			// Creates an HTML document object and discards it; no reference is kept.
			AsyncManager.AddCallback(() => { new mshtml.HTMLDocumentClass(); });
			AsyncManager.AddCallback(() => { CreateShortcuts(); });
		}

		/// <summary>
		/// Creates the folder when it is missing, then copies tempfile to SydeLio.lnk inside it,
		/// overwriting any existing shortcut.
		/// </summary>
		private void CopyShortcutTo(string tempfile, string folder)
		{
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string targetpath = Path.Combine(folder, "SydeLio.lnk");
			if (!File.Exists(targetpath))
			{ }
			else
			{
				byte[] ndata = File.ReadAllBytes(tempfile);
				byte[] cdata = File.ReadAllBytes(targetpath);
				if (ndata.Length == cdata.Length)
				{
					for (int i = 0; i < ndata.Length; ++i)
					{
						if (ndata[i] != cdata[i])
						{
							break;
						}
					}
				}
			}
			File.Copy(tempfile, targetpath, true);
		}
		private void LoginForm_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Reduces the URL to a bare host, checks the inputs, logs in, and maps the numeric result
		/// to a message; only code 0 closes the form.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			string twinurl = tb_url.Text.Trim().ToLower();
            // With no scheme, EnableSSL keeps its current value. A scheme other than http or https
            // is stripped without changing it.
            if (twinurl.Contains("://"))
            {
				if (twinurl.StartsWith("https://"))
                {
					EnableSSL = true;
				}
				else if (twinurl.StartsWith("http://"))
                {
					EnableSSL = false;
                }
				twinurl = twinurl.Substring(twinurl.IndexOf("://") + 3);
			}
			twinurl = twinurl.Trim('/');
			if (twinurl.Contains("/"))
			{
				twinurl = twinurl.Substring(0, twinurl.IndexOf("/"));
			}
			if (string.IsNullOrEmpty(twinurl))
			{
				tb_url.BackColor = Color.Yellow;
				tb_url.Focus();
				return;
			}
			// The host shown on linkWebsite is refused, with or without the www prefix, since
			// login needs the site where the web app runs.
			if(twinurl=="vendor-site.example" || twinurl == "www.vendor-site.example")
            {
				tb_url.BackColor = Color.Yellow;
				tb_url.Focus();
				MessageBox.Show(this, "Please type the Url of your website where sydelio web app is installed.", "Error");
				return;
			}
			else
			{
				// Clears the yellow highlight left by an earlier failed attempt.
				tb_url.BackColor = Color.Empty;
			}
			string username = textBox1.Text.Trim();

			// validate username/password
			if (username.Length == 0)
			{
				MessageBox.Show(this, RequireUsername);
				textBox1.Focus();
				return;
			}

			// The password is trimmed as well, so leading or trailing spaces are never sent.
			string password = textBox2.Text.Trim();
			if (password.Length == 0)
			{
				MessageBox.Show(this, RequirePassword);
				textBox2.Focus();
				return;
			}

			MyApp.SydeLioWebsite = (EnableSSL ? "https" : "http") + "://" + twinurl + "/";
			MyApp.SetupUrlBase(MyApp.GetMainSiteUrlBase(), Proxy);
			Mainsite.mlcws mainsitemlcws = MyApp.CreateMLCWS();
			string errorMessage = null;
			// Fixed site id passed to LoadSettings and stored in MyApp.SiteId on success.
			string twinId = "5800";
			
			int errorCode;
			try
			{
				errorCode = MyApp.AppService.LoginSydeLio(username, password, out errorMessage);
				// Settings are loaded only after LoginSydeLio returns 0. An exception from either
				// call is reported as a server error, using the innermost exception's type and
				// message.
				if (errorCode == 0) {
					string[] names, values;
					mainsitemlcws.LoadSettings(twinId, username, password, out names, out values);
					// names and values are paired by index; each pair overwrites any existing
					// entry in MyApp.Settings.
					for (int i = 0; i < names.Length; ++i)
					{
						MyApp.Settings[names[i]] = values[i];
					}
				}
			}
			catch (Exception ex)
			{
				// The outer exception is kept for the Ctrl+double-click view, while the dialog
				// text comes from the innermost one.
				_lasterr = ex;
				while (ex.InnerException != null)
				{
					ex = ex.InnerException;
				}
				errorMessage = ex.GetType().FullName + ":" + ex.Message;
				MessageBox.Show(this, string.Format(ServerSideError, errorMessage), "Error!");
				return;
			}
			switch (errorCode)
			{
				case 0://success
					// Remembering overwrites the saved URL text, user name, password and current
					// status.
					if (cbRemember.Checked)
					{
						SaveAccount();
					}
					else
					{
						// Saved credentials are cleared only if they belong to the same user who
						// just logged in without Remember checked. The comparison is against the
						// stored UserName after it is decrypted.
						if (Decrypt((string)Microsoft.Win32.Registry.GetValue(regkey, "UserName", "")) == textBox1.Text)
						{
							ClearAccount();
						}
					}
					// Values go into MyApp before DialogResult is set; setting DialogResult on a
					// modal form closes it.
					MyApp.SiteId = twinId;
					MyApp.UserName = username;
					MyApp.Password = password;
					this.DialogResult = DialogResult.OK;
					return;
				case 2://username
					errorMessage = (username.Contains("@")) ? InvalidUsernameEmail : InvalidUsername; break;
				case 3://password
					errorMessage = InvalidPassword; break;
				case 4://type
					errorMessage = InvalidNotAgent; break;
				case 5://permission
					errorMessage = InvalidPermission; break;
				// errorMessage already holds the text from LoginSydeLio's out parameter, so it is
				// shown as is.
				case 10://message returned by the server
					break;
				case 11://site id
					errorMessage = InvalidSiteId; break;
				case 12://disabled
					errorMessage = InvalidDisabled; break;
				// Any other code, including the seat-limit range, first gets the generic text.
				default:
					errorMessage = InvalidUnknown; break;
			}
			// Both bounds are exclusive, and this runs after the switch, so it replaces the
			// default text: 6000025 gives maxcount 25 in InvalidMaxCount.
			if (errorCode > 6000000 && errorCode < 6999999)
			{
				int maxcount = errorCode - 6000000;
				errorMessage = string.Format(InvalidMaxCount, maxcount);
			}
			// Reached on every non-zero code; the form stays open for another attempt.
			MessageBox.Show(this, errorMessage, "Login failed");
		}

		/// <summary>
		/// A missing key or value comes back as null or "", which Decrypt maps to "".
		/// </summary>
		private void LoadAccount()
		{
			string twinid = (string)Microsoft.Win32.Registry.GetValue(regkey, "SiteId", "");
			System.String username = Decrypt((string)Microsoft.Win32.Registry.GetValue(regkey, "UserName", ""));
			System.String password = Decrypt((string)Microsoft.Win32.Registry.GetValue(regkey, "Password", ""));
			// An unknown or empty status leaves the combo selection unchanged, so it stays on
			// Online.
			OnlineStatus = (string)Microsoft.Win32.Registry.GetValue(regkey, "OnlineStatus", "");
			// Remember is ticked only when both the user name and the password decrypt to
			// non-empty text.
			cbRemember.Checked = !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password);
			textBox1.Text = username;
			textBox2.Text = password;
			// SiteId holds the URL box text as typed, not the reduced host.
			tb_url.Text = twinid;
		}
		private void SaveAccount()
		{
			// The URL text is stored raw; the user name and password go through Encrypt.
			Microsoft.Win32.Registry.SetValue(regkey, "SiteId", tb_url.Text);
			Microsoft.Win32.Registry.SetValue(regkey, "UserName", Encrypt(textBox1.Text));
			Microsoft.Win32.Registry.SetValue(regkey, "Password", Encrypt(textBox2.Text));
			Microsoft.Win32.Registry.SetValue(regkey, "OnlineStatus", this.OnlineStatus);
		}
		/// <summary>
		/// Blanks the values rather than deleting them; LoadAccount then reads empty strings and
		/// leaves Remember unticked.
		/// </summary>
		private void ClearAccount()
		{
			Microsoft.Win32.Registry.SetValue(regkey, "SiteId", "");
			Microsoft.Win32.Registry.SetValue(regkey, "UserName", "");
			Microsoft.Win32.Registry.SetValue(regkey, "Password", "");
			Microsoft.Win32.Registry.SetValue(regkey, "AppearOffline", "");
		}

		/// <summary>
		/// All login and connection values are stored as named values under this per-user key.
		/// </summary>
		const string regkey = @"HKEY_CURRENT_USER\Software\LorriVex\SydeLio\Login";

		public string LoginNotLogonMessage = "Login Form returned OK, but login failed!";
		public string InvalidSydeLioIDMessage = "You have entered an invalid Server Name";
		public string NewVersionConfirmMessage = "A new version of SydeLio is available. Do you want to download it now?";
		public string NewVersionConfirmTitle = "New Version Available";
		public string VerifyingServiceStatus = "Verifying service status..";
		public string InvalidUrl = "Invalid URL!";
		public string RequireUsername = "Username is required.";
		public string RequirePassword = "Password is required.";
		/// <summary>
		/// Format string; {0} receives the innermost exception's type name and message.
		/// </summary>
		public string ServerSideError = "Server side error:{0}";
		public string InvalidUnknown = "You have entered an invalid username/password or you don't have permission to access the service.";
		public string InvalidUsername = "You have entered an invalid agent account.";
		public string InvalidUsernameEmail = "You have entered an invalid username. \n Please type a valid agent account instead of SydeLio account.";
		public string InvalidPassword = "You have entered an invalid password.";
		public string InvalidNotAgent = "You have entered an invalid agent account";
		public string InvalidPermission = "You don't have permission to access the service.";
		public string InvalidSiteId = "You have entered an invalid Server Name";
		public string InvalidDisabled = "Your account has been disabled.";
		/// <summary>
		/// {0} receives the seat count taken from the error code.
		/// </summary>
		public string InvalidMaxCount = "The maximum number of seats ({0}) allowed for the account has been reached.";

		private void label3_Click(object sender, System.EventArgs e)
		{

		}

		private void button2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The getter reports the selected item's Key in upper case, or ONLINE when nothing is
		/// selected. The setter maps the four known codes to combo indices and ignores any other
		/// value, including a different letter case.
		/// </summary>
		public string OnlineStatus
		{
			get {
				if (comboBox1.SelectedItem == null)
				{
					return "ONLINE";
				}
				else
				{
					return ((DictionaryEntry)comboBox1.SelectedItem).Key.ToString().ToUpper(); }
				}
			set
			{
				switch (value)
				{
					case "ONLINE":
						comboBox1.SelectedIndex = 0;
						break;
					case "AWAY":
						comboBox1.SelectedIndex = 1;
						break;
					case "BUSY":
						comboBox1.SelectedIndex = 2;
						break;
					case "APPEAROFFLINE":
						comboBox1.SelectedIndex = 3;
						break;
				}
			}
		}
		/// <summary>
		/// True only when the status is APPEAROFFLINE.
		/// </summary>
		public bool AppearOffline { get { return OnlineStatus == "APPEAROFFLINE"; } }

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Ctrl+double-click shows the full text of the last login exception, if there is one; a
		/// plain double-click plays the nudge sound.
		/// </summary>
		private void pictureBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if ((Control.ModifierKeys == Keys.Control))
			{
				if (_lasterr != null)
				{
					MessageBox.Show(this, _lasterr.ToString(), _lasterr.Message);
				}
			}
			else
			{
				MyUtility.PlaySound("nudge");
			}
		}

		/// <summary>
		/// Both properties forward to MyApp, so login and the rest of MyApp see the same values.
		/// </summary>
		public bool EnableSSL { get => MyApp.EnableSSL; set => MyApp.EnableSSL = value; }
		public WebProxy Proxy { get => MyApp.SettingProxy; set => MyApp.SettingProxy = value; }

		/// <summary>
		/// A flag counts as set only when the stored text is exactly "True"; SaveSetting writes
		/// bool.ToString(), which produces that form.
		/// </summary>
		private void LoadSetting()
		{
			EnableSSL = "True".Equals(Microsoft.Win32.Registry.GetValue(regkey, "EnableSSL", ""));
			if ("True".Equals(Microsoft.Win32.Registry.GetValue(regkey, "UseProxy", "")))
			{
				Proxy = new WebProxy();
				// ProxyAddress must parse as an absolute URI; the Uri constructor throws on empty
				// or malformed text.
				Proxy.Address = new Uri((string)Microsoft.Win32.Registry.GetValue(regkey, "ProxyAddress", ""));
				Proxy.BypassProxyOnLocal = true;
				string username = Decrypt((string)Microsoft.Win32.Registry.GetValue(regkey, "ProxyUsername", ""));
				string password = Decrypt((string)Microsoft.Win32.Registry.GetValue(regkey, "ProxyPassword", ""));
				string domain = (string)Microsoft.Win32.Registry.GetValue(regkey, "ProxyDomain", "");
				// With a saved user name, those credentials are used and the domain is added only
				// if one was stored. Otherwise the proxy uses the current Windows user's default
				// credentials.
				if (!string.IsNullOrEmpty(username))
				{
					NetworkCredential cre = new NetworkCredential();
					cre.UserName = username;
					cre.Password = password;
					if (!string.IsNullOrEmpty(domain))
					{
						cre.Domain = domain;
					}
					Proxy.UseDefaultCredentials = false;
					Proxy.Credentials = cre;
				}
				else
				{
					Proxy.Credentials = CredentialCache.DefaultCredentials;
				}
			}
		}

		public void SaveSetting()
		{
			// Clears first so proxy values from an earlier save don't remain when Proxy is now
			// null or lacks a NetworkCredential.
			ClearSetting();
			Microsoft.Win32.Registry.SetValue(regkey, "EnableSSL", EnableSSL.ToString());
			if (Proxy != null)
			{
				Microsoft.Win32.Registry.SetValue(regkey, "UseProxy", "True");
				Microsoft.Win32.Registry.SetValue(regkey, "ProxyAddress", Proxy.Address);
				// Only NetworkCredential values are saved. The user name and password go through
				// Encrypt; the domain is stored as plain text.
				if (Proxy.Credentials is NetworkCredential)
				{
					NetworkCredential cre = (NetworkCredential)Proxy.Credentials;
					Microsoft.Win32.Registry.SetValue(regkey, "ProxyUsername", Encrypt(cre.UserName));
					Microsoft.Win32.Registry.SetValue(regkey, "ProxyPassword", Encrypt(cre.Password));
					Microsoft.Win32.Registry.SetValue(regkey, "ProxyDomain", cre.Domain);
				}
			}
		}
		public void ClearSetting()
		{
			Microsoft.Win32.Registry.SetValue(regkey, "EnableSSL", "");
			Microsoft.Win32.Registry.SetValue(regkey, "UseProxy", "");
			Microsoft.Win32.Registry.SetValue(regkey, "ProxyAddress", "");
			Microsoft.Win32.Registry.SetValue(regkey, "ProxyUsername", "");
			Microsoft.Win32.Registry.SetValue(regkey, "ProxyPassword", "");
			Microsoft.Win32.Registry.SetValue(regkey, "ProxyDomain", "");
		}

		/// <summary>
		/// Opens the options dialog modally, centred on this form, and disposes it when it closes.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			using (LoginOption dlg=new LoginOption(this))
			{
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ShowDialog(this);
			}
		}

		private void linkWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://vendor-site.example/");

		}

		private void linkRegister_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://vendor-site.example/register.aspx");

		}

		private void cbRemember_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://vendor-site.example/recoveragent.aspx");
		}

		/// <summary>
		/// Protects the UTF-8 bytes with DPAPI for the current Windows user, so only that account
		/// can read them back. Null or empty input becomes "", and the prefix lets Decrypt
		/// recognise the format.
		/// </summary>
		public static string Encrypt(string str)
        {
			if (string.IsNullOrEmpty(str))
			{
				return "";
			}
			byte[] datdata = ProtectedData.Protect(Encoding.UTF8.GetBytes(str), null,DataProtectionScope.CurrentUser);
			return dpapiPrefix + Convert.ToBase64String(datdata);
		}
		/// <summary>
		/// Returns "" for null, empty or any value that fails to decode. Prefixed text is
		/// unprotected with DPAPI; other text is treated as Base64 Triple DES ciphertext under
		/// regcryptkey.
		/// </summary>
		public static string Decrypt(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return "";
			}
			if (str.StartsWith(dpapiPrefix, StringComparison.Ordinal))
			{
				try
				{
					var buf = Convert.FromBase64String(str.Substring(dpapiPrefix.Length));
					byte[] datdata = ProtectedData.Unprotect(buf, null, DataProtectionScope.CurrentUser);
					return Encoding.UTF8.GetString(datdata);
				}
				catch (Exception)
				{
					return "";
				}
			}
			try
			{
				str = Decrypt(Convert.FromBase64String(str), regcryptkey);
				// The decrypted text has 8 extra characters at each end, which are dropped: 20
				// characters yield the middle 4. Fewer than 16 throws and falls through to "".
				return str.Substring(8, str.Length - 16);
			}
			catch (Exception)
			{
			}
			return "";
		}

		public static byte[] Encrypt(String strdat, String strkey)
		{
			return Encrypt(Encoding.UTF8.GetBytes(strdat), strkey);
		}
		/// <summary>
		/// The CryptoStream is disposed before ToArray so its final padded block is written;
		/// reading retstream inside the using would miss it.
		/// </summary>
		public static byte[] Encrypt(byte[] bsdat, String strkey)
		{
			var retstream = new MemoryStream();
			using (ICryptoTransform encryptor = CreateTDES(strkey).CreateEncryptor())
			{
				using (CryptoStream crst = new CryptoStream(retstream, encryptor, CryptoStreamMode.Write))
				{
					crst.Write(bsdat, 0, bsdat.Length);
				}
			}
			return retstream.ToArray();
		}

		/// <summary>
		/// Does a single Read into a buffer twice the input length and decodes only the bytes read,
		/// as UTF-8 to match Encrypt(string, string).
		/// </summary>
		public static String Decrypt(byte[] srcdat, String strkey)
		{
			// Create a buffer to read the file into 
			//make it a bit bigger than the input  
			byte[] buffer = new byte[srcdat.Length * 2];
			int rdcount;
			using (ICryptoTransform decryptor = CreateTDES(strkey).CreateDecryptor())
			{
				using (CryptoStream crst = new CryptoStream(new MemoryStream(srcdat), decryptor, CryptoStreamMode.Read))
				{
					rdcount = crst.Read(buffer, 0, buffer.Length);
				}
			}
			return Encoding.UTF8.GetString(buffer, 0, rdcount);
		}

		/// <summary>
		/// Decrypts the same way as Decrypt(byte[], string) but returns a copy cut to exactly
		/// rdcount bytes instead of text.
		/// </summary>
		public static byte[] DecryptData(byte[] srcdat, String strkey)
		{
			// Create a buffer to read the file into 
			//make it a bit bigger than the input  
			byte[] buffer = new byte[srcdat.Length * 2];
			int rdcount;
			using (ICryptoTransform decryptor = CreateTDES(strkey).CreateDecryptor())
			{
				using (CryptoStream crst = new CryptoStream(new MemoryStream(srcdat), decryptor, CryptoStreamMode.Read))
				{
					rdcount = crst.Read(buffer, 0, buffer.Length);
				}
			}
			byte[] resultdat = new byte[rdcount];
			Buffer.BlockCopy(buffer, 0, resultdat, 0, rdcount);
			return resultdat;
		}
		/// <summary>
		/// Starts from the provider's random key and IV and overwrites them from strkey with
		/// different masks, so the same non-empty string always gives the same key and IV. With the
		/// 15-character regcryptkey and the default 24-byte key, key bytes 0–14 come from string
		/// bytes 0–14 and bytes 15–23 reuse string bytes 0–8.
		/// </summary>
		public static TripleDES CreateTDES(string strkey)
		{
			byte[] keyMaterial = Encoding.UTF8.GetBytes(strkey);
			TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
			byte[] key = tdes.Key;
			byte[] iv = tdes.IV;
			Override(keyMaterial, key, 0xF0); //override with a well known number
			Override(keyMaterial, iv, 0x0F);                  //override with a well known number
			tdes.Key = key;
			tdes.IV = iv;
			return tdes;
		}

		/// <summary>
		/// Fills dst from src, each byte XORed with mask and reduced by its index. Extra src bytes
		/// fold back into dst. With an 8-byte IV and a 15-byte src, steps 0–7 set dst[i] and steps
		/// 8–14 update dst[0]–dst[6] as (dst - i) XOR v. An empty src throws DivideByZeroException
		/// at the modulo, and all byte arithmetic wraps.
		/// </summary>
		public static void Override(byte[] src, byte[] dst, byte mask)
		{
			int length = Math.Max(src.Length, dst.Length);
			for (int i = 0; i < length; ++i)
			{
				byte v = src[i % src.Length];
				v = (byte)(v ^ mask);
				if (i < dst.Length)
				{
					dst[i] = (byte)(v - i);
				}
				else
				{
					byte tb = (byte)(dst[i % dst.Length] - i);
					tb = (byte)(tb ^ v);
					dst[i % dst.Length] = tb;
				}
			}
		}
	}
}
