/*
 * Lets a user search, view, annotate, email and delete stored chat session records. On load it
 * parses the department XML held by the app client into agent and department dropdowns, each
 * headed by an "(All)" entry, and subscribes to the client's event stream. Search and delete send
 * LSAGENT_COMMAND messages carrying the filter fields, and replies come back through
 * HandleChatEvent as AGENTSESSION events that clear and refill the session list. Picking a session
 * loads an HTML template into hc_info and fills its named fields through script calls whose
 * arguments pass through EncodeJScript. Static helpers keep one parsed copy of the department XML,
 * shared by all instances, for looking up agent and department names by id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using SydeLio.Controls;

namespace SydeLio.Forms
{
    [ComVisible(true)]
    public class SessionsForm : Form
    {
        /// <summary>
        /// Static cache rebuilt by EnsureDoc; _daxml holds the exact XML text the cache was built
        /// from, so an unchanged string skips reparsing.
        /// </summary>
        static XmlDocument _dadoc;
        static string _daxml;
        /// <summary>
        /// Agent elements found directly under each department, and the department elements
        /// themselves, in document order; both are null while the client has no department XML.
        /// </summary>
        static List<XmlElement> _agents;
        static List<XmlElement> _deps;

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton noteButton;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Label label1;
        private TextBox customerTextBox;
        private Label label2;
        private Label label3;
        private ComboBox departmentList;
        private TextBox emailTextBox;
        private Label label4;
        private Label label5;
        private DateTimePicker startDate;
        private DateTimePicker endDate;
        private Label label6;
        private ComboBox agentList;
        private TextBox ipaddrTextBox;
        private Label label7;
        private Button searchButton;
        private TextBox cultureTextBox;
        private Label label8;
        private Button buttonDelete;
        /// <summary>
        /// Text shown in the confirmation dialog that buttonDelete_Click needs accepted before it
        /// sends the delete command.
        /// </summary>
        private string DeleteSessionConfirmMessage = "Are you sure you want to delete the records that match the specified search criteria?";
        private ToolStripButton mailButton;
        private GroupBox groupBox1;
        private HtmlControl hc_info;
        private SydeLio.Controls.SessionList sessionList1;
        /// <summary>
        /// Keyed by id, so a duplicate userid or departmentid overwrites the earlier entry and each
        /// id appears once in its dropdown, with the last element's name.
        /// </summary>
        private Dictionary<string, DropDownItem> agents = new Dictionary<string, DropDownItem>();
        private Dictionary<string, DropDownItem> departments = new Dictionary<string, DropDownItem>();

        /// <summary>
        /// ComboBox entry: the list shows ToString, which is Name, while Id is what gets sent in
        /// commands.
        /// </summary>
        public class DropDownItem
        {
            private string _id;

            public string Id
            {
                get { return _id; }
                set { _id = value; }
            }

            private string _name;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public override string ToString()
            {
                return _name;
            }
        }

        public SessionsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Hands the form to the shared Localizer instance.
            Localizer.Instance.Register(this);

            // Wires selection changes in the session list to the details pane.
            sessionList1.SelectedSessionChanged += new EventHandler(sessionList1_SelectedSessionChanged);
        }

        private void SessionsForm_Load(object sender, EventArgs e)
        {
            // The search range defaults to start seven days before today at midnight; endDate
            // keeps its designer default.
            startDate.Value = DateTime.Now.Date.AddDays(-7);

            MyApp.AppClient.AllEvent += new ChatEventHandler(HandleChatEvent);
            // Unsubscribes on dispose. A new delegate for the same method and target compares
            // equal, so the removal matches the one added above; without it the client would keep
            // calling into a disposed form.
            this.Disposed += (b, c) =>
            {
                MyApp.AppClient.AllEvent -= new ChatEventHandler(HandleChatEvent);
            };

            XmlDocument doc = new XmlDocument();

            // With no department XML, an empty root element gives empty node lists, so both
            // dropdowns end up holding only "(All)".
            if (string.IsNullOrEmpty(MyApp.AppClient.LastDepartmentXml))
            {
                doc.LoadXml("<xml/>");
            }
            else
            {
                doc.LoadXml(MyApp.AppClient.LastDepartmentXml);
            }

            #region load agent data

            // "//agent" matches agents at any depth, unlike EnsureDoc, which reads only agents
            // nested directly in top-level departments.
            foreach (XmlElement ele in doc.SelectNodes("//agent"))
            {
                DropDownItem item = new DropDownItem();
                item.Id = ele.GetAttribute("userid");
                item.Name = ele.GetAttribute("name");
                this.agents[item.Id] = item;
            }
            foreach (XmlElement ele in doc.SelectNodes("//department"))
            {
                DropDownItem item = new DropDownItem();
                item.Id = ele.GetAttribute("departmentid");
                item.Name = ele.GetAttribute("name");
                this.departments[item.Id] = item;
            }

            // One shared item heads both dropdowns; its Id stays null, and that null is what
            // search and delete send when "(All)" is chosen.
            DropDownItem allitem = new DropDownItem();
            allitem.Name = " (All) ";

            agentList.Items.Add(allitem);
            foreach (DropDownItem item in agents.Values)
            {
                agentList.Items.Add(item);
            }
            agentList.SelectedIndex = 0;

            departmentList.Items.Add(allitem);
            foreach (DropDownItem item in departments.Values)
            {
                departmentList.Items.Add(item);
            }
            departmentList.SelectedIndex = 0;



            #endregion
        }


        /// <summary>
        /// Needs a selected session and a live connection. The prompt is prefilled with the user's
        /// own Email private property, and an empty answer or one without '@' cancels. The success
        /// message appears right after the command is pushed, not after any reply.
        /// </summary>
        public void Email()
        {
            if (sessionList1.GetSelectedSession() == null)
            {
                return;
            }

            if (!MyApp.AppClient.IsConnected())
            {
                MyApp.Alert(this, "You need to connect to server for this function", "Error");
                return;
            }


            string email = MyApp.Prompt(this, "Please specify the email address", "Send Mail", MyApp.AppClient.MyInfo.PrivateProperties["Email"]);

            if (string.IsNullOrEmpty(email)) return;
            if (email.IndexOf("@") == -1) return;

            MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "SENDMAIL", email, "Session", sessionList1.GetSelectedSession().SessionId.ToString());

            MessageBox.Show("The email has been sent.");
        }

        /// <summary>
        /// Locks the agent filter to the current user by selecting the item whose Id IsMyInfo
        /// accepts. On a match the method returns before hiding the delete button; with no match
        /// the selection stays empty, so searchButton_Click falls back to the user's own id, and
        /// the delete button is hidden.
        /// </summary>
        public void SetAgentMode()
        {
            agentList.SelectedIndex = -1;
            agentList.Enabled = false;
            foreach (DropDownItem item in agentList.Items)
            {
        
                if (MyApp.AppClient.IsMyInfo(item.Id))
                {
                    agentList.SelectedItem = item;
                    return;
                }
            }

            buttonDelete.Visible = false;

        }

        /// <summary>
        /// Reopens the agent filter at "(All)" and shows the delete button.
        /// </summary>
        public void SetAdminMode()
        {
            agentList.Enabled = true;
            agentList.SelectedIndex = 0;
            buttonDelete.Visible = true;
        }
        /// <summary>
        /// AGENTSESSION START clears the list and each NEW adds one session, so a search reply
        /// streams in as one START followed by NEW events. A SESSIONDATA command carries the
        /// session id in parts[1] and customer data XML in parts[2]; it updates the notes button
        /// only when that session is in the list, whether or not it is selected.
        /// </summary>
        private void HandleChatEvent(string name, string type, object info1, object info2, object info3)
        {
            if (name == "AGENTSESSION")
            {
                if (type == "START")
                {
                    sessionList1.ClearRows();
                }
                if (type == "NEW")
                {
                    SupportSession sess = (SupportSession)info1;
                    sessionList1.AddSession(sess);
                }
            }

            if (name == "RAWSTCMSG" && type == "LSAGENT_COMMAND")
            {
                string[] parts = (string[])info1;
                if (parts[0] == "SESSIONDATA")
                {
                    foreach (SupportSession item in this.sessionList1.GetSessions())
                    {
                        if (parts[1] != item.SessionId.ToString()) continue;
                        CustomerData cd = new CustomerData();
                        cd.FromXml(parts[2]);
                        // No notes resets the button to its designer caption and clears the
                        // tooltip.
                        if (cd.Note.Count == 0)
                        {
                            this.noteButton.Text = "Notes";
                            this.noteButton.ToolTipText = "";
                        }
                        else
                        {
                            string text = cd.Note[cd.Note.Count - 1].NoteText.Trim();
                            // The newest note becomes the caption; over 12 characters it is cut to
                            // 10 plus "..", so a 13-character note shows as 12 characters and a
                            // 12-character note shows whole.
                            if (text.Length > 12)
                            {
                                text = text.Substring(0, 10) + "..";
                            }
                            this.noteButton.Text = text;

            

                            StringBuilder all = new StringBuilder();
                            foreach (CustomerData.NoteRow row in cd.Note.Rows)
                            {
                                all.Append(row.NoteText).Append("\r\n");
                            }
                            // The tooltip lists every note, one per line; Trim drops the trailing
                            // line break.
                            this.noteButton.ToolTipText = all.ToString().Trim();
                        }

                        // Stops at the first session whose id matches.
                        return;
                    }
                }
            }
        }

        private void noteButton_Click(object sender, EventArgs e)
        {
            if (sessionList1.GetSelectedSession() == null) return;
            // Modal editor for the selected session's customer data, disposed when closed.
            using (CustomerDataForm form = new CustomerDataForm())
            {
                form.LoadSession(sessionList1.GetSelectedSession());
                form.ShowDialog(this);
            }
        }

        private void mailButton_Click(object sender, EventArgs e)
        {
            if (sessionList1.GetSelectedSession() == null) return;
            using (SendMailForm frm = new SendMailForm())
            {
                // Prefills the mail dialog with the customer's address and a subject built from
                // their display name.
                frm.SendTo = sessionList1.GetSelectedSession().Email;
                frm.Subject = "To:" + sessionList1.GetSelectedSession().DisplayName;
                frm.ShowDialog(this);
            }
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            // The custom format writes dates as yyyy-MM-dd whatever the current culture.
            string d1 = this.startDate.Value.ToString("yyyy-MM-dd");
            string d2 = this.endDate.Value.ToString("yyyy-MM-dd");
            // An agent with no entry in the list (in no department) searches her own chats.
            string agentid = agentList.SelectedItem == null ? MyApp.AppClient.MyInfo.UserId : ((DropDownItem)agentList.SelectedItem).Id;
            // Department always has a selection after load, because SelectedIndex 0 was set and
            // the DropDownList style lets the user pick but not clear.
            string departmentid = ((DropDownItem)departmentList.SelectedItem).Id;

            string cust = customerTextBox.Text.Trim();
            string email = emailTextBox.Text.Trim();
            string ipaddr = ipaddrTextBox.Text.Trim();
            string culture = cultureTextBox.Text.Trim();
            // Arguments follow a fixed order that buttonDelete_Click repeats; results arrive later
            // through HandleChatEvent, not from this call.
            MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "SEARCHAGENTSESSIONS",
                d1, d2, agentid, departmentid, cust, email, ipaddr, culture);

        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Rejects non-admins with a localized message before asking for confirmation.
            if (!MyApp.AppClient.MyInfo.IsAdmin)
            {
                MessageBox.Show(Localizer.Instance.GetString("CS_MESSAGE_DELETESESSIONADMINONLY"));
                return;
            }

            if (!MyApp.Confirm(this, this.DeleteSessionConfirmMessage,"Delete"))
            {
                return;
            }

            string d1 = this.startDate.Value.ToString("yyyy-MM-dd");
            string d2 = this.endDate.Value.ToString("yyyy-MM-dd");
            string agentid = ((DropDownItem)agentList.SelectedItem).Id;
            string departmentid = ((DropDownItem)departmentList.SelectedItem).Id;

            string cust = customerTextBox.Text.Trim();
            string email = emailTextBox.Text.Trim();
            string ipaddr = ipaddrTextBox.Text.Trim();
            string culture = cultureTextBox.Text.Trim();
            // Same filter fields and order as the search, so the records removed are those a
            // search with these settings would match.
            MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "DELETEAGENTSESSIONS",
                d1, d2, agentid, departmentid, cust, email, ipaddr, culture);

            // The list is cleared at once, without waiting for any server reply.
            sessionList1.ClearRows();
        }

        private void sessionList1_SelectedSessionChanged(object sender, EventArgs e)
        {
            SupportSession sp = sessionList1.GetSelectedSession();
            // No selection blanks the details pane.
            if (sp == null)
            {
                hc_info.LoadAboutBlank("");
                return;
            }

            // The template has to be loaded first: every SetHtmlText call below runs the
            // _set_property script inside it.
            hc_info.LoadDocument(MyApp.CombineBaseDir("templates/sessioninfo.html"), true);

            SetHtmlText("Subsite", MyApp.SiteUrl);
            SetHtmlText("Mainsite", MyApp.SydeLioWebsite);

            SetHtmlText("UserId", sp.CustomerId);
                SetHtmlText("UserName", sp.DisplayName);
                SetHtmlText("DisplayName", sp.DisplayName);
                SetHtmlText("Email", sp.Email);
                SetHtmlText("Question", sp.Question);
                SetHtmlText("Platform", sp.Platform);
                SetHtmlText("Browser", sp.Browser);
                SetHtmlText("Culture", sp.Culture);
                SetHtmlText("IPAddress", sp.IPAddress);
                SetHtmlText("Url", sp.PageUrl);
                SetHtmlText("Hostname", sp.CalcHostname());
                SetHtmlText("Referrer", sp.Referrer);
                SetHtmlText("PageTitle", sp.PageTitle);
                SetHtmlText("ProductKey", sp.ProductKey);
                SetHtmlText("ProductName", sp.ProductName);
                SetHtmlText("ContextData", sp.ContextData);
                SetHtmlText("CustomData", sp.CustomData);
            if (sp.IPData != null)
            {
                SetHtmlText("CountryCode", sp.IPData.CountryCode);
                SetHtmlText("CountryName", sp.IPData.CountryName);
                SetHtmlText("RegionName", sp.IPData.RegionCode);
                SetHtmlText("RegionName", sp.IPData.RegionName);
                SetHtmlText("City", sp.IPData.City);
                SetHtmlText("Latitude", sp.IPData.Latitude);
                SetHtmlText("Longitude", sp.IPData.Longitude);
            }

            string rateImgString = "";
            if (sp.AgentRating > 0)
            {
                // Star bar width is 16 pixels per rating point, e.g. rating 3 gives 48px; with
                // no-repeat the image shows only that many pixels from its left edge.
                rateImgString = "<div style='display:inline-block;width:" + (sp.AgentRating * (int)16).ToString() + "px;height:16px;" +
                    "background-image:url(" + MyApp.GetMainSiteUrlBase() + "/images/star_5.gif);background-repeat:no-repeat;'></div>";
            }
            SetHtmlText("AgentRatingHTML", rateImgString);

            // Empty text when the department id is not in the cached XML.
            SetHtmlText("Department", FindDepartmentName(sp.DepartmentId.ToString()));
            SetHtmlText("BeginTime", sp.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"));
            SetHtmlText("ActiveTime", sp.ActiveTime.ToString("yyyy-MM-dd HH:mm:ss"));
            TimeSpan dur = sp.ActiveTime - sp.BeginTime;
            // TimeSpan.Hours leaves out whole days, so a span of 26h 5m 0s shows as 02:05:00.
            string durstr = dur.Hours.ToString("00") + ":" + dur.Minutes.ToString("00") + ":" + dur.Seconds.ToString("00");
            SetHtmlText("Duration", durstr);

            // Every app setting is also pushed, so the template can show any setting by its key.
            foreach (var pair in MyApp.Settings)
            {
                SetHtmlText(pair.Key, pair.Value);
            }


            IPInfo ipinfo = new IPInfo(sp.IPAddress, sp.IPData);
            // The lookup may finish after the user has selected another session; the handler
            // writes only while sp is still selected, so stale location data never lands on
            // another session's page.
            ipinfo.RunUpdateHandler((b, c) =>
            {
                if (sessionList1.GetSelectedSession() != sp) return;
                SetHtmlText("Location", ipinfo.CountryAndCity);
                SetHtmlText("IPHostname", ipinfo.Hostname);
                SetHtmlText("MapUrl", ipinfo.GetMapPageUrl());
                SetHtmlText("Done", "Done");
            }, true);

        }

        /// <summary>
        /// Both arguments are escaped so that quotes or line breaks in data cannot end the
        /// single-quoted script literals.
        /// </summary>
        private void SetHtmlText(string name, string text)
        {
            ((mshtml.HTMLDocument)this.hc_info.Document).parentWindow.execScript("_set_property('" + EncodeJScript(name) + "','" + EncodeJScript(text) + "')", "JavaScript");
        }

        /// <summary>
        /// Rewrites backslash, both quotes, angle brackets, ampersand, CR and LF as \xNN escapes,
        /// e.g. a'b becomes a\x27b. The builder is created only at the first such character, after
        /// copying the unchanged prefix; with none, the input string itself is returned. Null
        /// yields an empty string.
        /// </summary>
        public static string EncodeJScript(string str)
        {
            if (str == null) return "";
            const string hex = "0123456789ABCDEF";
            StringBuilder ret = null;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\\' || c == '"' || c == '\'' || c == '>' || c == '<'
                    || c == '&' || c == '\r' || c == '\n')
                {
                    if (ret == null)
                    {
                        ret = new StringBuilder();
                        if (i > 0) ret.Append(str, 0, i);
                    }
                    if (c == '\\') ret.Append("\\x5C");
                    else if (c == '"') ret.Append("\\x22");
                    else if (c == '\'') ret.Append("\\x27");
                    else if (c == '\r') ret.Append("\\x0D");
                    else if (c == '\n') ret.Append("\\x0A");
                    else if (c == '<') ret.Append("\\x3C");
                    else if (c == '>') ret.Append("\\x3E");
                    else if (c == '&') ret.Append("\\x26");
                    else
                    {
                        int k = c;
                        int bit0 = k & 0xf;
                        int bit1 = (k & 0xf0) / 0x10;
                        ret.Append("\\x");
                        ret.Append(hex[bit1]);
                        ret.Append(hex[bit0]);
                    }
                }
                else if (ret != null)
                {
                    ret.Append(c);
                }
            }
            if (ret != null) return ret.ToString();
            return str;
        }

        /// <summary>
        /// Keeps the static cache in step with the client's department XML: an empty string clears
        /// it, an identical string reuses it, and any other text triggers a full reparse.
        /// </summary>
        private static void EnsureDoc()
        {
            string newxml = MyApp.AppClient.LastDepartmentXml;
            if (string.IsNullOrEmpty(newxml))
            {
                _dadoc = null;
                _daxml = null;
                _agents = null;
                _deps = null;
                return;
            }

            if (_dadoc != null && _daxml == newxml)
            {
                return;
            }
            // Lists are cleared before parsing. If LoadXml throws, lookups find nothing, and the
            // next call parses again because _daxml still differs from the new text.
            _agents = null;
            _deps = null;

            XmlDocument doc2 = new XmlDocument();
            doc2.LoadXml(newxml);

            List<XmlElement> agents = new List<XmlElement>();
            List<XmlElement> deps = new List<XmlElement>();

            // Only department children of the root element, and agent children of those
            // departments, enter the cache.
            foreach (XmlElement depEle in doc2.DocumentElement.SelectNodes("department"))
            {
                deps.Add(depEle);
                foreach (XmlElement agentEle in depEle.SelectNodes("agent"))
                {
                    agents.Add(agentEle);
                }
            }
            // The new lists are stored only after they are fully built.
            SessionsForm._agents = agents;
            SessionsForm._deps = deps;
            _dadoc = doc2;
            _daxml = newxml;
        }

        /// <summary>
        /// EnsureDoc runs first so the lookup sees current XML. Ids compare ordinally and ignore
        /// case; the first match wins, and an empty string means no match or no XML.
        /// </summary>
        public static string FindAgentName(string agentid)
        {
            EnsureDoc();

            if(_agents!=null)
            foreach (XmlElement agentEle in _agents)
            {
                if (string.Equals(agentEle.GetAttribute("userid"), agentid, StringComparison.OrdinalIgnoreCase))
                {
                    return agentEle.GetAttribute("name");
                }
            }

            return "";
        }

        /// <summary>
        /// Same lookup as FindAgentName, over department elements and their departmentid attribute.
        /// </summary>
        public static string FindDepartmentName(string depid)
        {
            EnsureDoc();

            if (_deps != null) 
            foreach (XmlElement depEle in _deps)
            {
                if (string.Equals(depEle.GetAttribute("departmentid"), depid, StringComparison.OrdinalIgnoreCase))
                {
                    return depEle.GetAttribute("name");
                }
            }

            return "";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SessionsForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.noteButton = new System.Windows.Forms.ToolStripButton();
            this.mailButton = new System.Windows.Forms.ToolStripButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.searchButton = new System.Windows.Forms.Button();
            this.cultureTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ipaddrTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.endDate = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.startDate = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.customerTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.agentList = new System.Windows.Forms.ComboBox();
            this.departmentList = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.hc_info = new SydeLio.HtmlControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sessionList1 = new SydeLio.Controls.SessionList();
            this.toolStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noteButton,
            this.mailButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 17);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(376, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // noteButton
            // 
            this.noteButton.Image = global::SydeLio.Properties.Resources.note;
            this.noteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.noteButton.Name = "noteButton";
            this.noteButton.Size = new System.Drawing.Size(63, 22);
            this.noteButton.Text = "Notes";
            this.noteButton.Click += new System.EventHandler(this.noteButton_Click);
            // 
            // mailButton
            // 
            this.mailButton.Image = global::SydeLio.Properties.Resources.mail;
            this.mailButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mailButton.Name = "mailButton";
            this.mailButton.Size = new System.Drawing.Size(92, 22);
            this.mailButton.Text = "Send Email";
            this.mailButton.Click += new System.EventHandler(this.mailButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonDelete);
            this.groupBox3.Controls.Add(this.searchButton);
            this.groupBox3.Controls.Add(this.cultureTextBox);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.ipaddrTextBox);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.endDate);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.startDate);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.emailTextBox);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.customerTextBox);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.agentList);
            this.groupBox3.Controls.Add(this.departmentList);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(4, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(1047, 78);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Search";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Image = global::SydeLio.Properties.Resources.delete;
            this.buttonDelete.Location = new System.Drawing.Point(736, 44);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(90, 22);
            this.buttonDelete.TabIndex = 23;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // searchButton
            // 
            this.searchButton.Image = global::SydeLio.Properties.Resources.search;
            this.searchButton.Location = new System.Drawing.Point(736, 17);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(90, 22);
            this.searchButton.TabIndex = 22;
            this.searchButton.Text = "Search";
            this.searchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // cultureTextBox
            // 
            this.cultureTextBox.Location = new System.Drawing.Point(606, 43);
            this.cultureTextBox.Name = "cultureTextBox";
            this.cultureTextBox.Size = new System.Drawing.Size(112, 21);
            this.cultureTextBox.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(548, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(52, 18);
            this.label8.TabIndex = 15;
            this.label8.Text = "Culture";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ipaddrTextBox
            // 
            this.ipaddrTextBox.Location = new System.Drawing.Point(430, 43);
            this.ipaddrTextBox.Name = "ipaddrTextBox";
            this.ipaddrTextBox.Size = new System.Drawing.Size(112, 21);
            this.ipaddrTextBox.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Location = new System.Drawing.Point(372, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 18);
            this.label7.TabIndex = 13;
            this.label7.Text = "IP";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // endDate
            // 
            this.endDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDate.Location = new System.Drawing.Point(254, 43);
            this.endDate.Name = "endDate";
            this.endDate.Size = new System.Drawing.Size(112, 21);
            this.endDate.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(215, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(27, 18);
            this.label6.TabIndex = 10;
            this.label6.Text = "End";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // startDate
            // 
            this.startDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDate.Location = new System.Drawing.Point(56, 43);
            this.startDate.Name = "startDate";
            this.startDate.Size = new System.Drawing.Size(112, 21);
            this.startDate.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 18);
            this.label5.TabIndex = 8;
            this.label5.Text = "Start";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(606, 18);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(112, 21);
            this.emailTextBox.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(548, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 18);
            this.label4.TabIndex = 6;
            this.label4.Text = "Email";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // customerTextBox
            // 
            this.customerTextBox.Location = new System.Drawing.Point(430, 18);
            this.customerTextBox.Name = "customerTextBox";
            this.customerTextBox.Size = new System.Drawing.Size(112, 21);
            this.customerTextBox.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(372, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Agent";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // agentList
            // 
            this.agentList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.agentList.FormattingEnabled = true;
            this.agentList.Location = new System.Drawing.Point(56, 18);
            this.agentList.Name = "agentList";
            this.agentList.Size = new System.Drawing.Size(112, 20);
            this.agentList.TabIndex = 1;
            // 
            // departmentList
            // 
            this.departmentList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.departmentList.FormattingEnabled = true;
            this.departmentList.Location = new System.Drawing.Point(254, 18);
            this.departmentList.Name = "departmentList";
            this.departmentList.Size = new System.Drawing.Size(112, 20);
            this.departmentList.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(174, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "Department";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.hc_info);
            this.groupBox4.Controls.Add(this.toolStrip1);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox4.Location = new System.Drawing.Point(669, 82);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(382, 500);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Details";
            // 
            // hc_info
            // 
            this.hc_info.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hc_info.Location = new System.Drawing.Point(6, 45);
            this.hc_info.Name = "hc_info";
            this.hc_info.Size = new System.Drawing.Size(370, 452);
            this.hc_info.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.sessionList1);
            this.groupBox1.Location = new System.Drawing.Point(4, 82);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(665, 500);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Records";
            // 
            // sessionList1
            // 
            this.sessionList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sessionList1.Location = new System.Drawing.Point(3, 17);
            this.sessionList1.Name = "sessionList1";
            this.sessionList1.Size = new System.Drawing.Size(656, 483);
            this.sessionList1.TabIndex = 0;
            // 
            // SessionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1055, 586);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SessionsForm";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "Chat Records";
            this.Load += new System.EventHandler(this.SessionsForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
