/*
 * A Windows Forms user control for one chat conversation: a read-only HTML view shows the chat,
 * and an HTML editor below it composes outgoing messages. LoadChannel must be called once with a
 * ChatClient. It writes an empty page into the view, subscribes HandleChatEvent to every client
 * event, and then either connects or replays the stored messages. HandleChatEvent dispatches on
 * the event name and type: connection states become status lines, messages and system notices pass
 * through FormatMessage and FormatUser into table markup, and typing notices feed a timed list
 * shown in a label. Sending reads the editor body's style and content, expands slash shortcuts and
 * placeholder tokens in SendMessage, and hands text and HTML to the client. Disposing the control
 * detaches it from the client and, when asked, announces the close before disconnecting.
 */
#pragma warning disable 1591

namespace SydeLio
{
    using System;
    using System.IO;
    using System.Text;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Media;

    /// <summary>
    /// Each instance binds to a single ChatClient through LoadChannel. The input panel height saved
    /// in the registry is shared by every instance, because all of them read and write the same
    /// value.
    /// </summary>
    public class ChannelMsg : UserControl
    {
        /// <summary>
        /// Per-user registry path for the input panel height. The constructor reads it and
        /// splitter1_SplitterMoved writes it.
        /// </summary>
        static string regkey = @"HKEY_CURRENT_USER\Software\LorriVex\SydeLio";

        /// <summary>
        /// Upper limit in bytes for a file picked in sendFileToolStripButton_Click; only files
        /// strictly larger than this are refused.
        /// </summary>
        public static int MaxFileSize = 3000000;

        /// <summary>
        /// Set once by LoadChannel and set back to null when the control is disposed. Most handlers
        /// dereference it without a null check, so they assume LoadChannel has already run.
        /// </summary>
        private ChatClient client;
        /// <summary>
        /// Formatting chosen through the font and color dialogs. It seeds those dialogs and is
        /// mirrored onto the editor body's inline style, which buttonSend_Click reads back when
        /// building the outgoing HTML.
        /// </summary>
        private ChatFont font = new ChatFont();

        private System.ComponentModel.IContainer components;
        private Button buttonSend;
        private Panel panel3;
        private HtmlControl htmlCtrl;
        private Panel panel4;
        private Panel panel1;
        private ColorDialog colorDialog1;
        private FontDialog fontDialog1;
        private EmotionPanel emotionPanel1;
        private HtmlBox htmlBox1;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton optionsStripDropDownButton;
        private ToolStripMenuItem fontToolStripButton;
        private ToolStripMenuItem colorToolStripButton;
        private ToolStripMenuItem saveToolStripButton;
        private ToolStripMenuItem connectToolStripMenuItem;
        private Label labelTypingUsers;
        private ToolStripMenuItem emotionsToolStripButton;
        private Splitter splitter1;

        /// <summary>
        /// Public, assignable texts shown in the view and in dialogs. UserEnterRoom and
        /// UserLeaveRoom take a {0} argument and SendFileConfirm takes {0} and {1}. FileSizeMessage
        /// must contain the literal 3M for the size substitution in sendFileToolStripButton_Click
        /// to have any effect.
        /// </summary>
        public string ConnectionError = "The connection to the chat server is lost.";
        public string ConnectionConnecting = "Connecting...";
        public string ConnectionConnected = "Connected!";
        public string ConnectionCancelled = "Connection Cancelled.";
        public string ConnectionNotEnable = "Connection Failed. Server not ready.";
        public string ConnectionNotLogin = "You must sign in this website first.";
        public string ConnectionNeedName = "Connection Failed. Please type your name.";
        public string ConnectionLocked = "Connection Failed. This chat room has been locked.";
        public string ConnectionReachMax = "Connection Failed. This chat room is full. Please choose another room.";
        public string ConnectionNeedPassword = "Connection Failed. Password is required.";
        public string ConnectionDisconnect = "You're disconnected.";
        public string ConnectionIdexists = "Your account has been logged in in another place!";
        public string UserSay = "says:";
        public string UserEnterRoom = "{0} has entered the room.";
        public string UserLeaveRoom = "{0} has left the room.";
        public string UserTypingMessage = " is typing a message.";
        public string DisconnectMessage = "Are you sure you want to close the conversation?";
        public string DisconnectTitle = "Disconnect";
        public string SpellErrorMessage = "Spell Error! Continue? Click 'No' to display spell checker dialog.";
        public string SpellErrorTitle = "Spell Error";
        public string FileSizeMessage = "File size is too large. The maximum file size allowed is set to: 3M";
        public string FileSizeTitle = "Error";
        public string SendFileConfirm = "Click OK to send {0} ({1}KB)";
        public string TextAppearOffline = "appear offline";
        public string SendFileNotConnectedMessage = "Unable to send file , not connected yet!";
        public string SendNudgeConfirmMessage = "Are you sure you want to send a nudge?";
        public string DisconnectConfirmMessage = "Are you sure you want to disconnect this conversation?";
        /// <summary>
        /// When non-empty, this replaces %%USER%% tokens in outgoing messages. A value that starts
        /// with Guest, in any case, replaces them with an empty string instead.
        /// </summary>
        public string CannedUser;

        /// <summary>
        /// Typing notices, newest first. UpdateTypingUsers prunes entries older than six seconds. A
        /// user can have several entries; they are collapsed when the label text is built.
        /// </summary>
        private List<TypingInfo> _typingusers = new List<TypingInfo>();

        /// <summary>
        /// Matches a scheme, ://, and the following non-space run. It is used to link URLs only
        /// when a message falls back to its plain text.
        /// </summary>
        private Regex reUrl = new Regex(@"(\S+://\S+)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Tokens such as [MSNImage=name] and [Emotion=name] become image tags under images/msn/
        /// and images/emotions/. The name may not contain brackets, an equals sign or whitespace.
        /// </summary>
        private Regex reMsnimg = new Regex(@"\[MSNImage=([^\[\]=\s]+)\]", RegexOptions.IgnoreCase);
        private Regex reEmotion = new Regex(@"\[Emotion=([^\[\]=\s]+)\]", RegexOptions.IgnoreCase);
        /// <summary>
        /// Placeholders expanded by SendMessage, matched case-insensitively: %%USER%% becomes
        /// CannedUser and %%OPERATOR%% becomes the local user's display name.
        /// </summary>
        private Regex re_user = new Regex(@"\%\%USER\%\%", RegexOptions.IgnoreCase);

        private Regex re_operator = new Regex(@"\%\%OPERATOR\%\%", RegexOptions.IgnoreCase);

        /// <summary>
        /// Restores the saved input panel height only when the registry holds a parseable integer.
        /// A missing, empty or non-numeric value keeps the designer height of 75. The splitter
        /// handler is attached after the restore, so this assignment is never written back.
        /// </summary>
        public ChannelMsg()
        {
            InitializeComponent();

            string heightstring = (string)Microsoft.Win32.Registry.GetValue(regkey, "HtmlBoxHeight", "");

            if (!string.IsNullOrEmpty(heightstring))
            {
                int height;
                if (int.TryParse(heightstring, out height))
                {
                    panel1.Height = height;
                }
            }

            splitter1.SplitterMoved += new SplitterEventHandler(splitter1_SplitterMoved);

            Localizer.Instance.Register(this);

            // Both Ctrl+V and the editor's paste command end in TryHandlePastingBitmap, which only
            // acts when the clipboard holds a bitmap.
            htmlBox1.HTMLCtrlV += new EventHandler(htmlBox1_HTMLCtrlV);
            htmlBox1.HTMLPaste += new EventHandler(htmlBox1_HTMLPaste);
        }

        void htmlBox1_HTMLPaste(object sender, EventArgs e)
        {
            TryHandlePastingBitmap();
        }

        void htmlBox1_HTMLCtrlV(object sender, EventArgs e)
        {
            TryHandlePastingBitmap();
        }

        /// <summary>
        /// Shows a modal preview for a clipboard bitmap. Send closes the dialog, saves the image as
        /// a JPEG under a fixed name in the temp folder (overwriting any earlier paste), and sends
        /// it with OperatorSendFile. Cancel, Escape or closing the window dismisses the dialog
        /// without writing anything.
        /// </summary>
        private void TryHandlePastingBitmap()
        {
            //check clipboard
            Bitmap bmp = Clipboard.GetData(DataFormats.Bitmap) as Bitmap;
            // Without a bitmap on the clipboard, for example when it holds text, the method
            // returns before building any dialog.
            if (bmp == null) return;

            // create dialog
            Form dlg = new Form();
            dlg.Text = "Send Image";
            dlg.Width = 500;
            dlg.Height = 400;

            //button send
            Button buttonSend = new Button();
            buttonSend.Text = Localizer.Instance.GetString("UI_SEND");
            buttonSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSend.Click += new EventHandler(delegate(object _sender, EventArgs _e)
            {
                dlg.Close();

                string clipPath = Path.Combine(Path.GetTempPath(), "mlc-clip.jpg");
                bmp.Save(clipPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                client.OperatorSendFile(clipPath);
            });
            // The buttons are positioned from the dialog's client size: Send's left edge is the
            // width minus two button widths minus 60, and Cancel's is the width minus one button
            // width minus 30. This puts Send to the left, and both 20 pixels above the bottom.
            buttonSend.Top = dlg.ClientRectangle.Height - buttonSend.Height - 20;
            buttonSend.Left = dlg.ClientRectangle.Width - buttonSend.Width * 2 - 60;

            // button cancel
            Button btncancel = new Button();
            btncancel.Text = Localizer.Instance.GetString("CANCEL");
            btncancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btncancel.Top = dlg.ClientRectangle.Height - btncancel.Height - 20;
            btncancel.Left = dlg.ClientRectangle.Width - btncancel.Width - 30;
            dlg.Controls.Add(btncancel);

            dlg.Controls.Add(buttonSend);
            // CancelButton makes Escape close the dialog through the Cancel button.
            dlg.CancelButton = btncancel;

            // create picture box and load image
            PictureBox picbox = new PictureBox();

            picbox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The bitmap is a centered background image, so a picture larger than the box is
            // cropped rather than scaled.
            picbox.BackgroundImage = bmp;
            picbox.BackgroundImageLayout = ImageLayout.Center;
            picbox.Top = 10;
            picbox.Left = 10;
            picbox.Width = dlg.ClientRectangle.Width - 20;
            picbox.Height = dlg.ClientRectangle.Height - 60;
            dlg.Controls.Add(picbox);

            // Focus starts on Cancel, so pressing Enter straight away dismisses the dialog instead
            // of sending.
            dlg.Load += new EventHandler(delegate(object _sender, EventArgs _e)
            {
                btncancel.Focus();
            });

            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.MaximizeBox = false;
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Persists the input panel height as a decimal string after each splitter drag; the
        /// constructor reads it back the next time the control is created.
        /// </summary>
        void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            string heightstring = panel1.Height.ToString();
            Microsoft.Win32.Registry.SetValue(regkey, "HtmlBoxHeight", heightstring);
        }

        #region properties

        public HtmlBox HtmlBox
        {
            get { return htmlBox1; }
        }

        /// <summary>
        /// Does nothing in the designer. At run time it hides the old options strip and rebuilds
        /// its commands as image buttons on the editor's own toolbar, each forwarding to the
        /// matching click handler.
        /// </summary>
        private void ChannelMsg_Load(object sender, EventArgs e)
        {
            if (MyUtility.IsDesignMode(this))
            {
                return;
            }

            toolStrip1.Visible = false;

            // The emotion panel is moved from panel3 onto this control so it can float above the
            // editor. Its screen position is captured before the move and converted back
            // afterwards, so it stays at the same spot on screen.
            var emotionPanelPoint = this.PointToScreen(emotionPanel1.Location);
            this.Controls.Add(emotionPanel1);
            emotionPanel1.BringToFront();
            emotionPanel1.Location = this.PointToClient(emotionPanelPoint);
            emotionPanel1.Visible = false;

            var emotion = new ToolStripButton();
            emotion.Text = emotionsToolStripButton.Text;
            emotion.Image = emotionsToolStripButton.Image;
            emotion.DisplayStyle = ToolStripItemDisplayStyle.Image;
            emotionsToolStripButton.Visible = false;
            htmlBox1.ToolBar.Items.Add(emotion);
            // The button toggles the panel, and its Checked state follows the panel's visibility.
            // This includes when emotionPanel1_ImageSelected hides the panel.
            emotion.Click += (b, c) => { emotionPanel1.Visible = !emotionPanel1.Visible; };
            emotionPanel1.VisibleChanged += (b, c) => { emotion.Checked = emotionPanel1.Visible; };

            var sendfile = new ToolStripButton();
            sendfile.DisplayStyle = ToolStripItemDisplayStyle.Image;
            sendfile.Text = "Send file to client";
            sendfile.Image = Properties.Resources.icon_file;
            sendfile.Click += (b, c) => { sendFileToolStripButton_Click(this, e); };
            htmlBox1.ToolBar.Items.Add(sendfile);

            var nudge = new ToolStripButton();
            nudge.DisplayStyle = ToolStripItemDisplayStyle.Image;
            nudge.Text = "Nudge";
            nudge.Image = Properties.Resources.nudge;
            // Sending the BUZZ emotion requires a confirmation first.
            nudge.Click += (b, c) =>
            {
                if (MyApp.Confirm(this, SendNudgeConfirmMessage, "Nudge")){
                    client.SendEmotion("BUZZ");
                }

            };
            htmlBox1.ToolBar.Items.Add(nudge);
            htmlBox1.ToolBar.Items.Add(new ToolStripSeparator());

            var color = new ToolStripButton();
            color.DisplayStyle = ToolStripItemDisplayStyle.Image;
            color.Text = "Color";
            color.Image = Properties.Resources.color;
            color.Click += (b, c) => { colorToolStripButton_Click(this, e); };
            htmlBox1.ToolBar.Items.Add(color);


            var fontbutton = new ToolStripButton();
            fontbutton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            fontbutton.Text = "Font";
            fontbutton.Image = Properties.Resources.font;
            fontbutton.Click += (b, c) => { fontToolStripButton_Click(this, e); };
            htmlBox1.ToolBar.Items.Add(fontbutton);

            var save = new ToolStripButton();
            save.DisplayStyle = ToolStripItemDisplayStyle.Image;
            save.Text = "Save";
            save.Image = Properties.Resources.save;
            save.Click += (b, c) => { saveToolStripButton_Click(this, e); };
            htmlBox1.ToolBar.Items.Add(save);

            htmlBox1.ToolBar.Items.Add(new ToolStripSeparator());

            var connection = new ToolStripButton();
            connection.DisplayStyle = ToolStripItemDisplayStyle.Image;
            connection.Text = "Connect";
            connection.Image = Properties.Resources.connect2;
            connection.Click += (b, c) => { connectToolStripMenuItem_Click(this, e); };
        }

        #endregion

        #region bind

        /// <summary>
        /// True only when the control is visible and its form is the active window. HandleChatEvent
        /// uses it to decide whether incoming messages raise a balloon and a sound.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.Visible && MyUtility.IsActiveForm(this.FindForm());
            }
        }

        /// <summary>
        /// Binds the control to a chat client exactly once; a null client or a second call throws.
        /// The view document is written before events are attached, because AppendHtml inserts into
        /// that document's body.
        /// </summary>
        public void LoadChannel(ChatClient channelclient, bool autodispose)
        {
            if (channelclient == null)
                throw new ArgumentNullException("channelclient");

            if (client != null)
                throw new Exception("only load once");

            htmlCtrl.EnsureDocument();

            // The MSHTML open call takes optional COM arguments, which are passed as
            // Missing.Value.
            object missing = System.Reflection.Missing.Value;
            mshtml.IHTMLDocument2 doc2 = (mshtml.IHTMLDocument2)htmlCtrl.Document;
            doc2.open("about:blank", missing, missing, missing);
            doc2.write("<html><head><meta http-equiv='content-type' content='text/html; charset=utf-8' />");
            // The base href makes the relative URLs produced by FormatMessage and FormatUser
            // (images/..., DrawAvatar.Ashx) resolve against MyApp.BaseUrl. The stylesheet comes
            // from the local application folder, with backslashes turned into URL slashes.
            doc2.write("<base href='" + MyApp.BaseUrl + "'/>");
            doc2.write("<link rel=stylesheet href='file:///" + MyApp.CombineBaseDir("style.css").Replace('\\', '/') + "'/>");
            doc2.write("</head><body style='overflow-y:scroll;border-width:0;' scroll='true'></body></html>");
            doc2.close();

            client = channelclient;

            client.AttachAllEvent(new ChatEventHandler(this.HandleChatEvent));


            // The field is set to null before detaching, so this cleanup runs at most once. With
            // autodispose the control owns the client: it queues an AGENTCLOSECHAT broadcast, then
            // on a pool thread waits one second before disconnecting and disposing the client.
            this.Disposed += delegate
            {
                var c = client;
                if (c == null) return;
                client = null;
                c.DetachAllEvent(new ChatEventHandler(this.HandleChatEvent));

                if (autodispose)
                {
                    c.PushCTSMessage(ChatUtility.JoinToMsg("USER_BROADCAST", null, null, "AGENTCLOSECHAT"));
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(delegate(object state)
                    {
                        System.Threading.Thread.Sleep(1000);
                        c.Disconnect(true);
                        c.Dispose();
                    }));
                }
            };


            // Without autodispose, the Connect/Disconnect item in the options menu is hidden.
            if (!autodispose)
            {
                connectToolStripMenuItem.Visible = false;
            }

            // A client that is not yet connected starts connecting, and its content arrives
            // through events. For one that is already connected, the stored list is rendered by
            // feeding a synthetic MESSAGE/RELIST through HandleChatEvent.
            if (!client.IsConnected())
            {
                client.Connect();
            }
            else
            {
                HandleChatEvent("MESSAGE", "RELIST", null, null, null);
            }
        }

        public void SetCustomer(ChatCustomer customer)
        {

        }

        /// <summary>
        /// Null before LoadChannel and again after the control is disposed.
        /// </summary>
        public ChatClient Client
        {
            get { return client; }
        }

        #endregion

        #region events

        /// <summary>
        /// Raised by FireNewEvent after a new chat message, a system notice, or another user's
        /// entry is appended to the view.
        /// </summary>
        [Category(@"Chat")]
        public event EventHandler NewEvent;

        private void FireNewEvent()
        {
            if (NewEvent != null)
                NewEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Single callback for every client event. It is keyed by name and type, with up to three
        /// payload objects whose meaning depends on that pair. The name checks are separate if
        /// statements, but the names differ, so at most one block runs per event.
        /// </summary>
        private void HandleChatEvent(string name, string type, object info1, object info2, object info3)
        {
            // SETHTML replaces the editor content with the string carried in info1.
            if (name == "UICOMMAND" && type == "SETHTML")
            {
                htmlBox1.HTMLContent = (string)info1;
            }

            // Only the listed states print a line; ERROR and unrecognised types never do.
            // CONNECTING and READY are suppressed while the client reports a retry in progress, so
            // repeated reconnect attempts add no lines. A first CONNECTING prints
            // ConnectionConnecting.
            if (name == "CONNECTION")
            {
                string msg = null;

                switch (type)
                {
                    case "ERROR":
                        { if (client.IsConnectingRetry()) return; }
                    break;
                    case "READY":
                        { if (client.IsConnectedRetry()) return; msg = ConnectionConnected; }
                    break;
                    case "CANCELLED":
                        msg = ConnectionCancelled;
                    break;
                    case "NOTENABLE":
                        msg = ConnectionNotEnable;
                    break;
                    case "NOTLOGIN":
                        msg = ConnectionNotLogin;
                    break;
                    case "NEEDNAME":
                        msg = ConnectionNeedName;
                    break;
                    case "LOCKED":
                        msg = ConnectionLocked;
                    break;
                    case "REACHMAX":
                        msg = ConnectionReachMax;
                    break;
                    case "NEEDPASSWORD":
                        msg = ConnectionNeedPassword;
                    break;
                    case "DISCONNECT":
                        msg = ConnectionDisconnect;
                    break;
                    case "CONNECTING":
                        { if (client.IsConnectingRetry()) return; msg = ConnectionConnecting; }
                    break;
                    case "IDEXISTS":
                        msg = ConnectionIdexists;
                    break;
                    default:
                        {
                            if (client.IsConnectingRetry())
                            {
                                return;
                            }
                        }
                    break;
                }

                if (msg != null)
                {
                    AppendHtml(msg, "Connection");
                }

            }

            if (name == "MESSAGE")
            {
                // RELIST renders the whole stored message list in order, after whatever is already
                // in the view.
                if (type == "RELIST")
                {
                    ChatMessage[] msgs = client.Messages;
                    for (int i = 0; i < msgs.Length; i++)
                    {
                        ChatMessage eachmsg = msgs[i];
                        ProcessMessage(eachmsg);
                    }

                }
                else if (type == "NEW")
                {
                    // The balloon appears only for a message from another user while this
                    // conversation is not the active window. The sound check compares the sender
                    // with the application-wide client's identity rather than with this control's
                    // client.
                    ChatMessage msg = (ChatMessage)info1;
                    if (msg.Sender != null && !ChatClient.UserEquals(msg.Sender, client.MyInfo) && !this.IsActive)
                    {
                        MyApp.ShowBalloonInfo(msg.Sender.DisplayName, msg.Text, notify_Click);
                        MyApp.SetBalloonIconName("message");
                    }

                    if (msg.Sender != null && !MyApp.AppClient.IsMyInfo(msg.Sender.UserId) && !this.IsActive)
                    {
                        MyApp.PlaySound("type");
                    }

                    // The message is always rendered, whether or not a notification was raised;
                    // NewEvent fires afterwards.
                    ProcessMessage(msg);

                    FireNewEvent();
                }
            }

            if (name == "SYSMSG")
            {
                // Only INFO, ANNOUNCEMENT and ERROR notices are shown. info1 carries plain text
                // and info2 optional HTML, and both are rendered through the SYSTEM layout of
                // FormatMessage.
                if (type == "INFO" || type == "ANNOUNCEMENT" || type == "ERROR")
                {
                    ChatMessage message = new ChatMessage();
                    message.Type = "SYSTEM";
                    message.Text = (string)info1;
                    message.Html = (string)info2;
                    string html = FormatMessage(message);
                    AppendHtml(html, "System");

                    FireNewEvent();
                }
            }

            if (name == "USER")
            {

                ChatUser user = info1 as ChatUser;

                if (type == "ADDED")
                {
                    AddUser(user);
                    // Entry notices are skipped for the local user and while the client reports a
                    // reconnect, so a reconnect does not announce everyone again. The balloon uses
                    // the plain display name; the view line uses FormatUser markup.
                    if (!client.IsMyInfo(user) && !client.IsConnectedRetry())
                    {
                        MyApp.ShowBalloonInfo(user.DisplayName, string.Format(UserEnterRoom, user.DisplayName), notify_Click);
                        AppendHtml(string.Format(UserEnterRoom, FormatUser(user)), "User", true);
                        FireNewEvent();
                    }
                }
                else if (type == "UPDATED")
                {
                    UpdateUser(user);

                    if (user.PublicProperties["TypingText"] != ((ChatUser)(info2)).PublicProperties["TypingUser"])
                    {
                        HandleUserTyping(user);
                    }
                }
                else if (type == "REMOVED")
                {
                    RemoveUser(user);

                    // Leave notices appear for everyone except the local user. Unlike entry
                    // notices, they do not raise NewEvent.
                    if (!client.IsMyInfo(user))
                    {
                        MyApp.ShowBalloonInfo(user.DisplayName, string.Format(UserLeaveRoom, user.DisplayName), notify_Click);
                        AppendHtml(string.Format(UserLeaveRoom, FormatUser(user)), "User", true);
                    }
                }
                else if (type == "RELIST")
                {
                    ShowUsers();
                }
                else if (type == "TYPING")
                {
                    HandleUserTyping(user);
                }
            }

            if (name == "SELECTEDUSER" && type == "UPDATE")
            {
                UpdateSelectedUser();
            }

        }


        /// <summary>
        /// A whisper from another agent, arriving on the application-wide client, opens an agent
        /// conversation form instead of appearing here. Every other message is formatted and
        /// appended to this view.
        /// </summary>
        private void ProcessMessage(ChatMessage eachmsg)
        {
            if (eachmsg.Whisper && eachmsg.Sender.IsAgent && this.client == MyApp.AppClient && !MyApp.AppClient.IsMyInfo(eachmsg.Sender))
            {
                //进入新的回话
                Forms.AgentInstantForm.ActiveAgentInstantForm(eachmsg.Sender);
            }
            else
            {
                AppendHtml(FormatMessage(eachmsg), "Message");
            }
        }

        /// <summary>
        /// Ignores the local user. Otherwise it records a time-stamped notice, refreshes the label
        /// at once, and schedules refreshes at 1 through 8 seconds. Notices expire after six
        /// seconds, so the later refreshes hide the label when no newer notice has arrived.
        /// </summary>
        private void HandleUserTyping(ChatUser user)
        {
            if (MyApp.AppClient.IsMyInfo(user))
                return;

            AddTypingUser(user);
            UpdateTypingUsers();
            for (int i = 1; i < 9; i++)
            {
                AsyncManager.SetTimeout(TimeSpan.FromSeconds(i), new Callback(delegate
                {
                    UpdateTypingUsers();
                }));
            }
        }

        /// <summary>
        /// One typing notice: the user and the local time it was recorded.
        /// </summary>
        private class TypingInfo
        {
            public ChatUser user;
            public DateTime time = DateTime.Now;
        }

        private void AddTypingUser(ChatUser user)
        {
            TypingInfo info = new TypingInfo();
            info.user = user;
            // Inserted at the front, so the newest notice for a name is the first one
            // UpdateTypingUsers meets. Its user object therefore supplies the typing text shown.
            _typingusers.Insert(0, info);
        }

        /// <summary>
        /// Prunes expired notices and rebuilds the label from the rest: distinct display names, the
        /// typing message, then each user's non-empty TypingText on its own lines. When no live
        /// notice remains, the label is hidden.
        /// </summary>
        private void UpdateTypingUsers()
        {
            List<string> usernames = new List<string>();

            List<string> typingtexts = new List<string>();

            // Iterates over a copy because expired entries are removed from the list during the
            // loop.
            foreach (TypingInfo info in _typingusers.ToArray())
            {
                if (DateTime.Now - info.time > TimeSpan.FromSeconds(6))
                {
                    _typingusers.Remove(info);
                    continue;
                }

                // Deduplicates by display name, so two users who share a name appear only once.
                if (!usernames.Contains(info.user.DisplayName) && !MyApp.AppClient.IsMyInfo(info.user))
                {
                    usernames.Add(info.user.DisplayName);

                    var usertext = info.user.PublicProperties["TypingText"];

                    if (!string.IsNullOrEmpty(usertext))
                    {
                        // Inserts a line break every 50 characters, from position 1000 down to 50.
                        // Working backwards keeps the lower positions unshifted. For example, a
                        // 120-character text gets breaks at 100 and 50, giving lines of 50, 50 and
                        // 20 characters. Text beyond position 1000 gets no further breaks.
                        for (int i = 1000; i > 0; i -= 50)
                        {
                            if (usertext.Length > i)
                            {
                                usertext = usertext.Insert(i, "\r\n");
                            }
                        }
                        typingtexts.Add(usertext);
                    }
                }

            }

            if (usernames.Count == 0)
            {
                labelTypingUsers.Visible = false;
                return;
            }

            {
                // The leading space of UserTypingMessage is trimmed before a single space is
                // added. For example, users X and Y give "X,Y is typing a message." followed by
                // any typing texts on new lines.
                string t = string.Join(",", usernames.ToArray()) + " " + UserTypingMessage.TrimStart();
                if (typingtexts.Count > 0)
                {
                    t += "\r\n" + string.Join("\r\n", typingtexts.ToArray());
                }
                labelTypingUsers.Text = t;

                labelTypingUsers.Visible = true;
            }
        }


        private void ShowUsers()
        {
            ChatUser myinfo = client.MyInfo;

            InsertUser(myinfo);

            foreach (ChatUser user in this.client.Users)
            {
                if (!ChatClient.UserEquals(user, myinfo))
                    InsertUser(user);
            }
        }

        private void InsertUser(ChatUser user)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Tag = user;
            UpdateUser(user, item);
        }

        private void AddUser(ChatUser user)
        {
            if (ChatClient.UserEquals(user, client.MyInfo))
            {
                return;
            }

            InsertUser(user);
        }

        private void RemoveUser(ChatUser user)
        {
            if (ChatClient.UserEquals(user, client.MyInfo))
            {
                return;
            }
        }

        private void UpdateUser(ChatUser user)
        {
            if (ChatClient.UserEquals(user, client.MyInfo))
            {
                user = client.MyInfo;
            }
        }

        /// <summary>
        /// Sets the item text to the display name plus a status suffix. APPEAROFFLINE adds
        /// TextAppearOffline in parentheses and ONLINE adds nothing. Any other status is
        /// lower-cased in parentheses, so BUSY gives name(busy) and a null status gives name().
        /// </summary>
        private void UpdateUser(ChatUser user, ToolStripMenuItem item)
        {
            item.Text = user.DisplayName;

            switch (user.OnlineStatus)
            {
                case "APPEAROFFLINE":
                    item.Text += "(" + TextAppearOffline + ")";
                    break;
                case "ONLINE":
                    break;
                default:
                    item.Text += "(" + (user.OnlineStatus + "").ToLower() + ")";
                    break;
            }

        }


        private void UpdateSelectedUser()
        {
        }



        #endregion

        #region notify

        /// <summary>
        /// Balloon click handler: brings this control into view and puts focus in the editor.
        /// </summary>
        private void notify_Click(object sender, EventArgs args)
        {
            MyUtility.MakeVisible(this);
            htmlBox1.Focus();
        }

        #endregion

        #region Format Message

        /// <summary>
        /// Renders one message as HTML. The HTML body, passed through HtmlSanitizer, is used when
        /// it is non-empty; otherwise the plain text is HTML-encoded and its URLs are linked. Image
        /// and emotion tokens are expanded either way. The result is then wrapped by msg.Type: USER
        /// and SYSTEM get a full-width table with a timestamp, EMOTION a table without one, and any
        /// other type a span.
        /// </summary>
        private string FormatMessage(ChatMessage msg)
        {
            string text = new Ganss.Xss.HtmlSanitizer().Sanitize(msg.Html ?? "");

            if (string.IsNullOrEmpty(text))
            {
                text = msg.Text ?? "";
                text = MyUtility.HtmlEncode(text);
                text = reUrl.Replace(text, "<a target='_blank' href='$1'>$1</a>");
            }

            text = reMsnimg.Replace(text, "<img src='images/msn/$1' />");
            text = reEmotion.Replace(text, "<img src='images/emotions/$1' />");

            StringBuilder html = new StringBuilder();

            switch (msg.Type)
            {

                case "USER":
                    {
                        html.Append("<table cellSpacing=0 cellPadding=1 border=0 style='width:100%' class='");

                        // The class combines WhisperUserMessage or UserMessage with MyMessage for
                        // the local user's own lines, so the stylesheet can style each case
                        // differently.
                        if (msg.Whisper)
                        {
                            html.Append("WhisperUserMessage");
                        }
                        else
                        {
                            html.Append("UserMessage");
                        }

                        if (ChatClient.UserEquals(msg.Sender, client.MyInfo))
                        {
                            html.Append(" MyMessage");
                        }

                        html.Append("'><tr><td nowrap='nowrap' style='white-space:nowrap;'>");

                        html.Append(FormatUser(msg.Sender));

                        // A targeted message reads "sender to target", or "sender whisper to
                        // target" when it is a whisper.
                        if (msg.Target != null)
                        {
                            if (msg.Whisper)
                            {
                                html.Append(" whisper");
                            }

                            html.Append(" to ");
                            html.Append(FormatUser(msg.Target));
                        }

                        html.Append(":&nbsp;</td><td style='");
                        // The message's font fields become inline CSS on the text cell, and each
                        // empty field is omitted. The semicolon before text-align separates it
                        // from whatever came before, including when nothing was added.
                        if (msg.Font != null)
                        {
                            if (msg.Font.Bold)
                            {
                                html.Append("font-weight:bold;");
                            }
                            if (msg.Font.Italic)
                            {
                                html.Append("font-style:italic;");
                            }
                            if (msg.Font.Underline)
                            {
                                html.Append("text-decoration:underline;");
                            }
                            if (!string.IsNullOrEmpty(msg.Font.FontName))
                            {
                                html.Append("font-family:" + msg.Font.FontName + ";");
                            }
                            if (!string.IsNullOrEmpty(msg.Font.FontSize))
                            {
                                html.Append("font-size:" + msg.Font.FontSize + ";");
                            }
                            if (!string.IsNullOrEmpty(msg.Font.FontColor))
                            {
                                html.Append("color:" + msg.Font.FontColor + ";");
                            }

                        }
                        html.Append(";text-align:left;width:100%;'>");
                        html.Append(text);
                        html.Append("</td><td style='text-align:right;'><nobr class='TimeStamp'>");
                        // ClientTime is shown in the current culture's long time format.
                        html.Append(msg.ClientTime.ToLongTimeString());
                        html.Append("</nobr>");

                        html.Append("</td></tr></table>");
                    }
                    break;
                case "EMOTION":
                    html.Append("<table cellSpacing=0 cellPadding=1 border=0 class='EmotionMessage");

                    if (ChatClient.UserEquals(msg.Sender, client.MyInfo))
                    {
                        html.Append(" MyMessage");
                    }

                    html.Append("'><tr><td>");

                    html.Append(FormatUser(msg.Sender));
                    html.Append(":&nbsp;</td><td>");
                    html.Append(text);

                    html.Append("</td></tr></table>");
                    break;
                case "SYSTEM":
                    {
                        html.Append("<table cellSpacing=0 cellPadding=1 border=0 style='width:100%' class=''><tr><td nowrap='nowrap' style='white-space:nowrap;'>");
                        html.Append("<span class='system'>");
                        html.Append(text);
                        html.Append("</span>");
                        html.Append("</td><td style='text-align:right;'><nobr class='TimeStamp'>");
                        html.Append(msg.ClientTime.ToLongTimeString());
                        html.Append("</nobr>");
                        html.Append("</td></tr></table>");

                    }
                    break;
                // Unrecognised types still render, as "Type: text", after the sender when there is
                // one.
                default:
                    {
                        if (msg.Sender != null)
                        {
                            html.Append(FormatUser(msg.Sender));
                            html.Append(":&nbsp;");
                        }
                        html.Append("<span>");
                        html.Append(msg.Type + ":&nbsp;" + text);
                        html.Append("</span>");
                    }
                    break;
            }

            return html.ToString();
        }


        /// <summary>
        /// Builds the avatar image and name span for a user. Without an Avatar property the default
        /// image is used. Otherwise a DrawAvatar.Ashx URL is built whose AvatarType is the last
        /// role that matches, checked in the order anonymous, agent, admin; an admin who is also an
        /// agent counts as Moderators. Agents always get the operator icon, which overrides both
        /// choices.
        /// </summary>
        private string FormatUser(ChatUser user)
        {
            StringBuilder html = new StringBuilder();

            html.Append("<nobr>");

            string avatar = user.PublicProperties["Avatar"];

            if (avatar == null)
            {
                avatar = "Images/defaultavatar.gif";
            }
            else
            {
                string cookietype = "Members";
                if (user.IsAnonymous)
                {
                    cookietype = "Anonymous";
                }
                if (user.IsAgent)
                {
                    cookietype = "Operators";
                }
                if (user.IsAdmin)
                {
                    cookietype = "Moderators";
                }

                avatar = "DrawAvatar.Ashx?Avatar=" + avatar + "&AvatarType=" + cookietype;
            }

            if (user.IsAgent)
            {
                avatar = "Images/icon_operator.gif";
            }

            html.Append("<img src='" + avatar + "' style='margin-bottom:-3px;'/>");

            html.Append(" <span class='");

            // Class You marks the local user and User everyone else. The display name is
            // HTML-encoded before insertion.
            if (ChatClient.UserEquals(user, client.MyInfo))
            {
                html.Append("You ");
            }
            else
            {
                html.Append("User ");
            }

            html.Append("'>");
            html.Append(MyUtility.HtmlEncode(user.DisplayName));

            // Null, empty, ONLINE and OFFLINE show no status. Anything else is appended
            // lower-cased in parentheses, so AWAY gives " (away)".
            switch (user.OnlineStatus)
            {
                case null:
                case "":
                case "ONLINE":
                case "OFFLINE":
                    break;
                default:
                    html.Append(" (");
                    html.Append((user.OnlineStatus + "").ToLower());
                    html.Append(")");
                    break;
            }

            html.Append("</span>");



            html.Append("</nobr>");

            return html.ToString();
        }

        #endregion

        #region events

        private void buttonConnection_Click(object sender, EventArgs e)
        {
            if (client.IsConnected() || client.IsConnecting())
            {
                if (MyApp.Confirm(this, DisconnectMessage, DisconnectTitle))
                {
                    client.Disconnect(false);
                }
            }
            else
            {
                client.Connect();
            }
        }

        /// <summary>
        /// Shared by the Send button and Enter in the editor. It stops while the local user is
        /// unknown. With AutoSpellCheck on and a failed silent check, Yes sends anyway, No opens
        /// the spell checker and stops, and Cancel (the default) stops. A disconnected client is
        /// asked to connect instead of sending.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            if (MyApp.AppClient.MyInfo == null)
            {
                return;
            }

            //check spell
            if (MyApp.AppClient.PriPropEquals("True", "AutoSpellCheck")
                && !htmlBox1.ShowSpellCheck(false))
            {
                DialogResult dr = MessageBox.Show(
                    this,
                    SpellErrorMessage,
                    SpellErrorTitle,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button3);

                if (dr == DialogResult.Cancel)
                {
                    return;
                }
                else if (dr == DialogResult.No)
                {
                    htmlBox1.ShowSpellCheck(true);
                    return;
                }
            }


            if (this.client == null)
                return;

            if (!client.IsConnected())
            {
                client.Connect();
                return;
            }

            // Wraps the editor HTML in a div carrying the body's inline styles, which the font and
            // color dialogs set. Only non-empty values are emitted, in a fixed order; a red color
            // with bold gives style='color:#FF0000;font-weight:bold;'.
            StringBuilder html = new StringBuilder();

            html.Append("<div style='");

            var strVal = ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontFamily;
            if (!string.IsNullOrEmpty(strVal))
            {
                html.Append("font-family:").Append(strVal).Append(";");
            }

            // fontSize and color are COM variants, so they are concatenated with an empty string
            // to get text. A null value becomes empty and is skipped.
            strVal = ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontSize + "";
            if (!string.IsNullOrEmpty(strVal))
            {
                html.Append("font-size:").Append(strVal).Append(";");
            }

            strVal = ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.color + "";
            if (!string.IsNullOrEmpty(strVal))
            {
                html.Append("color:").Append(strVal).Append(";");
            }

            strVal = ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontWeight;
            if (!string.IsNullOrEmpty(strVal))
            {
                html.Append("font-weight:").Append(strVal).Append(";");
            }

            strVal = ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontStyle;
            if (!string.IsNullOrEmpty(strVal))
            {
                html.Append("font-style:").Append(strVal).Append(";");
            }
            strVal = ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.textDecoration;
            if (!string.IsNullOrEmpty(strVal))
            {
                html.Append("text-decoration:").Append(strVal).Append(";");
            }

            html.Append("'>").Append(htmlBox1.HTMLContent).Append("</div>");

            // The editor is cleared only when SendMessage reports success; focus returns to it
            // either way.
            if (SendMessage(htmlBox1.TextContent, html.ToString()))
            {
                htmlBox1.HTMLContent = "";
            }

            htmlBox1.Focus();


        }


        /// <summary>
        /// Null arguments count as empty. The method returns false without sending when the text is
        /// blank and the HTML contains no &lt;img, checked case-insensitively, so an image-only
        /// message still goes out.
        /// </summary>
        public bool SendMessage(string text, string html)
        {
            if (html == null) { html = ""; }
            if (text == null) { text = ""; }

            if (text.Trim().Length == 0 && html.IndexOf("<img", StringComparison.OrdinalIgnoreCase) == -1)
            {
                return false;
            }

            // A leading slash marks a shortcut. The trimmed rest is looked up by name in the
            // canned message documents, in reverse array order, and the first match replaces the
            // HTML and empties the text. With no match the message is sent as typed, slash
            // included.
            if (text.StartsWith("/"))
            {
                string name = text.Substring(1).Trim();

                string shortcutmsg_html = null; ;

                var xmlDocs = Forms.CannedForm.InitToolStrip();

                if (xmlDocs != null)
                {
                    Array.Reverse(xmlDocs);
                    foreach (XmlDocument doc in xmlDocs)
                {
                        shortcutmsg_html = FindShortcut(doc, name);
                        if (shortcutmsg_html != null)
                        {
                            text = "";
                            html = shortcutmsg_html;
                    break;
                }
            }
                }

            }

            //replace canned username

            if (!string.IsNullOrEmpty(this.CannedUser))
            {
                string user = CannedUser;
                if (user.StartsWith("Guest", StringComparison.OrdinalIgnoreCase))
                {
                    user = "";
                }

                // The placeholder is replaced in both the plain text and the HTML, including HTML
                // that came from a shortcut.
                text = re_user.Replace(text, user);
                html = re_user.Replace(html, user);
            }

            // %%OPERATOR%% is always expanded, whether or not CannedUser is set. This reads
            // MyApp.AppClient.MyInfo without a null check, so callers need a known local user.
            string op = MyApp.AppClient.MyInfo.DisplayName;


            text = re_operator.Replace(text, op);
            html = re_operator.Replace(html, op);

            return this.client.SendMessage(text, html);
        }

        /// <summary>
        /// With appendNow false, the html is passed on unchanged. With true, it is first wrapped in
        /// a one-row table with a span of the given class and the current local time, the same
        /// layout as SYSTEM messages.
        /// </summary>
        public void AppendHtml(string html, string className, bool appendNow)
        {
            if (!appendNow)
            {
                AppendHtml(html, className);
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("<table cellSpacing=0 cellPadding=1 border=0 style='width:100%' class=''><tr><td nowrap='nowrap' style='white-space:nowrap;'>");
            sb.Append("<span class='" + className + "'>");
            sb.Append(html);
            sb.Append("</span>");
            sb.Append("</td><td style='text-align:right;'><nobr class='TimeStamp'>");
            sb.Append(DateTime.Now.ToLongTimeString());
            sb.Append("</nobr>");
            sb.Append("</td></tr></table>");

            html = sb.ToString();

            AppendHtml(html, className);
        }

        /// <summary>
        /// Appends the markup as given, inside a div of the given class (info when null or empty),
        /// at the end of the view body. It then scrolls to the bottom by setting scrollTop to
        /// scrollHeight minus clientHeight.
        /// </summary>
        public void AppendHtml(string html, string className)
        {
            if (className == null || className == "")
            {
                className = "info";
            }
            mshtml.DispHTMLDocument doc = (mshtml.DispHTMLDocument)htmlCtrl.Document;

            doc.body.insertAdjacentHTML("BeforeEnd", "<div class='" + className + "'>" + html + "</div>");

            mshtml.IHTMLElement2 body2 = (mshtml.IHTMLElement2)doc.body;
            body2.scrollTop = body2.scrollHeight - body2.clientHeight;
        }

        /// <summary>
        /// A null document yields no match; otherwise the search starts at the root element.
        /// </summary>
        private string FindShortcut(XmlDocument doc, string name)
        {
            if (doc == null) return null;

            return FindShortcut(doc.DocumentElement, name);
        }

        /// <summary>
        /// Depth-first search, in document order, for the first msg element whose name attribute
        /// equals the shortcut, ignoring case. Its inner text is returned and the caller sends it
        /// as HTML. A msg element ends its branch whether or not it matches, so msg elements nested
        /// inside another msg are never reached.
        /// </summary>
        private string FindShortcut(XmlElement element, string name)
        {
            if (element.Name == "msg")
            {
                if (string.Equals(element.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
                {
                    return element.InnerText;
                }
                else
                {
                    return null;
                }
            }

            foreach (XmlElement child_element in element.SelectNodes("*"))
            {
                string value = FindShortcut(child_element, name);
                if (value != null)
                {
                    return value;
                }
            }

            return null;
        }

        /// <summary>
        /// Requires a connected client. The user picks any file starting from the Documents folder;
        /// files over MaxFileSize are rejected. The confirmation shows the path and size in whole
        /// kilobytes, so a 1,500,000-byte file appears as 1464KB. Exceptions from OperatorSendFile
        /// are shown as an alert.
        /// </summary>
        private void sendFileToolStripButton_Click(object sender, EventArgs e)
        {
            if (!client.IsConnected())
            {
                MyApp.Alert(this, SendFileNotConnectedMessage, "ERROR");
                return;
            }

            string fileString;

            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                openFileDialog1.Filter = "*.*|*.*";
                if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                fileString = openFileDialog1.FileName;
            }

            FileInfo fileinfo = new FileInfo(fileString);


            if (fileinfo.Length > MaxFileSize)
            {
                // The 3M in the message becomes the limit in whole megabytes by integer division
                // by 1,000,000: 3000000 gives 3M, and 2500000 would give 2M.
                MyApp.Alert(this, FileSizeMessage.Replace("3M",(MaxFileSize/1000/1000).ToString()+"M"), FileSizeTitle);
                return;
            }

            if (MyApp.Confirm(this, string.Format(SendFileConfirm, fileString, fileinfo.Length / 1024), fileString))
            {
                try
                {
                    client.OperatorSendFile(fileString);
                }
                catch (Exception ex)
                {
                    MyApp.Alert(this, ex.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Presets the color dialog from the stored HTML color, or empty when there is none. On OK
        /// it stores the choice as an HTML color string and applies it to the editor body's color,
        /// where buttonSend_Click reads it.
        /// </summary>
        private void colorToolStripButton_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = string.IsNullOrEmpty(font.FontColor) ? Color.Empty : System.Drawing.ColorTranslator.FromHtml(font.FontColor);
            if (DialogResult.OK == colorDialog1.ShowDialog(this))
            {
                if (colorDialog1.Color.IsEmpty)
                {
                    font.FontColor = null;
                }
                else
                {
                    font.FontColor = System.Drawing.ColorTranslator.ToHtml(colorDialog1.Color);
                }
                ((mshtml.DispHTMLDocument)htmlBox1.Document).body.style.color = (font.FontColor ?? "");
            }
        }

        /// <summary>
        /// Seeds the font dialog with the stored bold, italic and underline flags and color, and
        /// limits sizes to 12 to 32 points. On OK it copies the chosen font into the stored
        /// settings and the editor body's style. The font-family and font-size assignments swallow
        /// exceptions the MSHTML style may raise.
        /// </summary>
        private void fontToolStripButton_Click(object sender, EventArgs e)
        {

            FontStyle style = fontDialog1.Font.Style;
            if (font.Bold)
            {
                style |= FontStyle.Bold;
            }
            else
            {
                style &= ~FontStyle.Bold;
            }

            if (font.Italic)
            {
                style |= FontStyle.Italic;
            }
            else
            {
                style &= ~FontStyle.Italic;
            }

            if (font.Underline)
            {
                style |= FontStyle.Underline;
            }
            else
            {
                style &= ~FontStyle.Underline;
            }
            // A new Font is built from the dialog's current font with the adjusted style, because
            // a Font's style cannot be changed in place.
            fontDialog1.Font = new Font(fontDialog1.Font, style);

            fontDialog1.Color = string.IsNullOrEmpty(font.FontColor) ? Color.Empty : System.Drawing.ColorTranslator.FromHtml(font.FontColor);
            fontDialog1.MinSize = 12;
            fontDialog1.MaxSize = 32;

            if (DialogResult.OK == fontDialog1.ShowDialog(this))
            {
                font.Bold = fontDialog1.Font.Bold;
                font.Italic = fontDialog1.Font.Italic;
                font.Underline = fontDialog1.Font.Underline;
                font.FontName = fontDialog1.Font.Name;
                font.FontSize = fontDialog1.Font.Size.ToString();


                ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontWeight = font.Bold ? "bold" : "";
                ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontStyle = font.Italic ? "italic" : "";
                ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.textDecoration = font.Underline ? "underline" : "";

                try
                {
                    ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontFamily = font.FontName ?? "";
                }
                catch (Exception)
                {

                }
                try
                {
                    ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontSize = fontDialog1.Font.Size.ToString();
                }
                catch (Exception)
                {
                }

            }
        }

        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            font.FontSize = null;
            ((mshtml.DispHTMLDocument)(htmlBox1.Document)).body.style.fontSize ="";
        }

        /// <summary>
        /// Captures the whole view document's HTML before asking for a file name. It then writes
        /// that HTML to the chosen file, replacing any existing one.
        /// </summary>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            string html = ((mshtml.DispHTMLDocument)htmlCtrl.Document).documentElement.outerHTML;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "HTML file (*.html)|*.html";
                if (DialogResult.OK != dlg.ShowDialog(this))
                {
                    return;
                }

                using (StreamWriter writer = new StreamWriter(dlg.FileName, false))
                {
                    writer.Write(html);
                }
            }
        }

        private void emotionsToolStripButton_Click(object sender, EventArgs e)
        {
            emotionPanel1.Visible = !emotionPanel1.Visible;
        }

        /// <summary>
        /// Appends the selected emotion as an img tag at the end of the editor content and hides
        /// the panel.
        /// </summary>
        private void emotionPanel1_ImageSelected(object sender, EventArgs e)
        {
            htmlBox1.HTMLContent = htmlBox1.HTMLContent + "<img src='" + emotionPanel1.SelectedUrl + "' />";
            emotionPanel1.Visible = false;
        }

        /// <summary>
        /// Each key press in the editor reports typing to the client.
        /// </summary>
        private void htmlBox1_HTMLKeyPress(object sender, EventArgs e)
        {
            client.SetIsTyping();
        }

        /// <summary>
        /// Enter in the editor sends by the same path as the Send button.
        /// </summary>
        private void htmlBox1_HTMLEnterKeyPress(object sender, EventArgs e)
        {
            buttonSend_Click(this, e);

        }

        /// <summary>
        /// Menu handler: when connected, it asks for confirmation and calls Disconnect(true);
        /// otherwise it calls Connect.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (client.IsConnected())
            {
                if (MyApp.Confirm(this, DisconnectConfirmMessage, "Disconnect"))
                {
                    client.Disconnect(true);
                }
            }
            else
            {
                client.Connect();
            }
        }

        /// <summary>
        /// Relabels the connect item each time the menu opens: Disconnect when connected, Cancel
        /// while connecting, and Connect otherwise.
        /// </summary>
        private void optionsStripDropDownButton_DropDownOpening(object sender, EventArgs e)
        {
            if (client.IsConnected())
            {
                this.connectToolStripMenuItem.Text = "Disconnect";
            }
            else if (client.IsConnecting())
            {
                this.connectToolStripMenuItem.Text = "Cancel";
            }
            else
            {
                this.connectToolStripMenuItem.Text = "Connect";
            }
        }

        private void checkedToolStripButton_Paint(object sender, PaintEventArgs e)
        {
            if (((ToolStripMenuItem)sender).Checked)
            {
                Rectangle rect = e.ClipRectangle;
                rect.Inflate(-2, -2);
                e.Graphics.DrawRectangle(Pens.Gray, rect);
            }
        }

        private void onlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            client.SetOnlineStatus("ONLINE");
        }

        private void awayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            client.SetOnlineStatus("AWAY");
        }

        private void busyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            client.SetOnlineStatus("BUSY");
        }

        private void appearOfflineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            client.SetOnlineStatus("APPEAROFFLINE");
        }

        private void nudgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            client.SendEmotion("BUZZ");
        }

        #endregion

        /// <summary>
        /// Releases designer components. Client cleanup runs from the Disposed handler attached in
        /// LoadChannel, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the message view (panel3) fills the top, and a 4-pixel splitter sits
        /// above the bottom input panel (panel1). panel1 holds the editor and a 110-pixel right
        /// column with the options strip and the Send button. The fill panel is added first, so
        /// docking places the bottom panel and splitter before filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelMsg));
            this.buttonSend = new Button();
            this.panel3 = new Panel();
            this.labelTypingUsers = new Label();
            this.panel4 = new Panel();
            this.toolStrip1 = new ToolStrip();
            this.optionsStripDropDownButton = new ToolStripDropDownButton();
            this.fontToolStripButton = new ToolStripMenuItem();
            this.emotionsToolStripButton = new ToolStripMenuItem();
            this.colorToolStripButton = new ToolStripMenuItem();
            this.saveToolStripButton = new ToolStripMenuItem();
            this.connectToolStripMenuItem = new ToolStripMenuItem();
            this.panel1 = new Panel();
            this.colorDialog1 = new ColorDialog();
            this.fontDialog1 = new FontDialog();
            this.splitter1 = new Splitter();
            this.emotionPanel1 = new EmotionPanel();
            this.htmlCtrl = new HtmlControl();
            this.htmlBox1 = new HtmlBox();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSend
            // 
            this.buttonSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSend.Location = new Point(9, 25);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new Size(93, 45);
            this.buttonSend.TabIndex = 2;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = false;
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.Controls.Add(this.labelTypingUsers);
            this.panel3.Controls.Add(this.emotionPanel1);
            this.panel3.Controls.Add(this.htmlCtrl);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new Padding(3);
            this.panel3.Size = new Size(646, 405);
            this.panel3.TabIndex = 6;
            // 
            // labelTypingUsers
            // 
            this.labelTypingUsers.AutoSize = true;
            this.labelTypingUsers.BackColor = Color.Transparent;
            this.labelTypingUsers.BorderStyle = BorderStyle.FixedSingle;
            this.labelTypingUsers.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTypingUsers.ForeColor = Color.SteelBlue;
            this.labelTypingUsers.Location = new Point(35, 4);
            this.labelTypingUsers.Name = "labelTypingUsers";
            this.labelTypingUsers.Padding = new Padding(3);
            this.labelTypingUsers.Size = new Size(153, 23);
            this.labelTypingUsers.TabIndex = 2;
            this.labelTypingUsers.Text = "User is typing a message.";
            this.labelTypingUsers.Visible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.toolStrip1);
            this.panel4.Controls.Add(this.buttonSend);
            this.panel4.Dock = DockStyle.Right;
            this.panel4.Location = new Point(536, 0);
            this.panel4.Margin = new Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new Padding(0, 2, 0, 0);
            this.panel4.Size = new Size(110, 75);
            this.panel4.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = SystemColors.MenuBar;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.optionsStripDropDownButton});
            this.toolStrip1.Location = new Point(0, 2);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(110, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // optionsStripDropDownButton
            // 
            this.optionsStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.fontToolStripButton,
            this.emotionsToolStripButton,
            this.colorToolStripButton,
            this.saveToolStripButton,
            this.connectToolStripMenuItem});
            this.optionsStripDropDownButton.Image = Properties.Resources.Organize;
            this.optionsStripDropDownButton.ImageTransparentColor = Color.Magenta;
            this.optionsStripDropDownButton.Name = "optionsStripDropDownButton";
            this.optionsStripDropDownButton.Size = new Size(83, 22);
            this.optionsStripDropDownButton.Text = "Options";
            this.optionsStripDropDownButton.DropDownOpening += new EventHandler(this.optionsStripDropDownButton_DropDownOpening);
            // 
            // fontToolStripButton
            // 
            this.fontToolStripButton.Image = Properties.Resources.font;
            this.fontToolStripButton.ImageTransparentColor = Color.Magenta;
            this.fontToolStripButton.Name = "fontToolStripButton";
            this.fontToolStripButton.Size = new Size(167, 22);
            this.fontToolStripButton.Text = "Font";
            this.fontToolStripButton.Click += new EventHandler(this.fontToolStripButton_Click);
            // 
            // emotionsToolStripButton
            // 
            this.emotionsToolStripButton.Image = Properties.Resources.emotion;
            this.emotionsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.emotionsToolStripButton.Name = "emotionsToolStripButton";
            this.emotionsToolStripButton.Size = new Size(167, 22);
            this.emotionsToolStripButton.Text = "Insert Emotions";
            this.emotionsToolStripButton.ToolTipText = "Insert Emotions";
            this.emotionsToolStripButton.Click += new EventHandler(this.emotionsToolStripButton_Click);
            // 
            // colorToolStripButton
            // 
            this.colorToolStripButton.Image = ((Image)(resources.GetObject("colorToolStripButton.Image")));
            this.colorToolStripButton.ImageTransparentColor = Color.Magenta;
            this.colorToolStripButton.Name = "colorToolStripButton";
            this.colorToolStripButton.Size = new Size(167, 22);
            this.colorToolStripButton.Text = "Color";
            this.colorToolStripButton.Click += new EventHandler(this.colorToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.Image = Properties.Resources.save;
            this.saveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new Size(167, 22);
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.Click += new EventHandler(this.saveToolStripButton_Click);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = Properties.Resources.connect2;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new Size(167, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.htmlBox1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 409);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(646, 75);
            this.panel1.TabIndex = 4;
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new Point(0, 405);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(646, 4);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // emotionPanel1
            // 
            this.emotionPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.emotionPanel1.BackColor = Color.White;
            this.emotionPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.emotionPanel1.Font = new Font("Microsoft Sans Serif", 9F);
            this.emotionPanel1.Location = new Point(154, 273);
            this.emotionPanel1.Margin = new Padding(3, 4, 3, 4);
            this.emotionPanel1.Name = "emotionPanel1";
            this.emotionPanel1.Size = new Size(212, 128);
            this.emotionPanel1.TabIndex = 1;
            this.emotionPanel1.ImageSelected += new EventHandler(this.emotionPanel1_ImageSelected);
            // 
            // htmlCtrl
            // 
            this.htmlCtrl.Dock = DockStyle.Fill;
            this.htmlCtrl.Location = new Point(3, 3);
            this.htmlCtrl.Name = "htmlCtrl";
            this.htmlCtrl.Size = new Size(640, 399);
            this.htmlCtrl.TabIndex = 0;
            // 
            // htmlBox1
            // 
            this.htmlBox1.BackColor = SystemColors.Window;
            this.htmlBox1.Dock = DockStyle.Fill;
            this.htmlBox1.Font = new Font("Microsoft Sans Serif", 9F);
            this.htmlBox1.Location = new Point(0, 0);
            this.htmlBox1.Margin = new Padding(0);
            this.htmlBox1.Name = "htmlBox1";
            this.htmlBox1.Size = new Size(536, 75);
            this.htmlBox1.TabIndex = 6;
            this.htmlBox1.HTMLKeyPress += new EventHandler(this.htmlBox1_HTMLKeyPress);
            this.htmlBox1.HTMLEnterKeyPress += new EventHandler(this.htmlBox1_HTMLEnterKeyPress);
            // 
            // ChannelMsg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Name = "ChannelMsg";
            this.Size = new Size(646, 484);
            this.Load += new EventHandler(this.ChannelMsg_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
#pragma warning restore 1591
