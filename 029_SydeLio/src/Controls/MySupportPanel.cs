/*
 * Shows one chat customer's details in a tabbed panel and lets the agent push a co-browse URL to
 * that customer. SetInfo must be called once after construction. It stores the customer and
 * client, subscribes to the chat client's and the application client's events, asks the server for
 * stored customer data, and queues a callback that loads an HTML template and fills it through
 * SetHtmlText, whose values are escaped by EncodeJScript. The GeoMap, Transcripts and Canned
 * Messages pages are built the first time they are selected. The cobrowser field holds the single
 * active co-browse control: the Start Push button creates it, a reconnect of the user re-announces
 * it, and a confirmed cancel clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using System.Text;

namespace SydeLio.Controls
{
    public partial class MySupportPanel : UserControl
    {
        public MySupportPanel()
        {
            this.InitializeComponent();
            Localizer.Instance.Register(this);
        }

        /// <summary>
        /// Both fields stay null until SetInfo runs, and UpdateStatus, the event handlers and the
        /// tab, menu and button handlers all dereference them, so SetInfo has to come before any of
        /// those can fire.
        /// </summary>
        private ChatCustomer _customer;
        private ChatClient _client;        

        /// <summary>
        /// Non-null only while a URL push is running; buttonStartPushUrl_Click returns early while
        /// it is set, and cobrowser_CancelCoBrowse sets it back to null.
        /// </summary>
        private CoBrowseCtrl cobrowser = null;

        #region Localize
        /// <summary>
        /// Public fields rather than constants, so their text can be replaced at run time; the last
        /// three are shown by the email toolbar button and the co-browse cancel handler.
        /// </summary>
        public string RatingLevel0 = "Not Rated";
        public string RatingLevel5 = "Very Good";
        public string RatingLevel4 = "Good";
        public string RatingLevel3 = "Normal";
        public string RatingLevel2 = "Bad";
        public string RatingLevel1 = "Very Bad";
        public string EmailRequireConnectMessage = "You need to connect to server for this function";
        public string EmailTypeAddressMessage = "Please specify the email address";
        public string CancelPushUrlConfirmMessage = "Are you sure you want to cancel the push url function?";

        #endregion

        private void MySupportPanel_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Binds the panel to one customer and chat client; msgctrl is used only to reach the
        /// toolbar that receives the email button. Call it once per panel, because each call adds
        /// another pair of event subscriptions and another toolbar button.
        /// </summary>
        public void SetInfo(ChatCustomer customer, ChatClient client, ChannelMsg msgctrl)
        {
            _customer = customer;
            _client = client;

            tb_cobrowseurl.Text = customer.Url;

            UpdateStatus();

            client.AllEvent += new ChatEventHandler(client_AllEvent);
            MyApp.AppClient.AllEvent += new ChatEventHandler(AppClient_AllEvent);
            // Removing a newly created delegate works because delegate equality compares target
            // and method, and the captured client is the same instance that was subscribed above.
            this.Disposed += delegate
            {
                client.AllEvent -= new ChatEventHandler(client_AllEvent);
                MyApp.AppClient.AllEvent -= new ChatEventHandler(AppClient_AllEvent);
            };

            
            // The reply comes back as a RAWSTCMSG event of type LSAGENT_COMMAND carrying
            // CUSTOMERDATA, which AppClient_AllEvent matches against this customer's id.
            MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "LOADCUSTOMERDATA", _customer.UserId);                      

            
            AsyncManager.AddCallback(new Callback(delegate()
            {
                string tplfile = "customerinfo.html";
                // For example, a customer whose OAuthInfo is null or empty gets customerinfo.html,
                // and one with any OAuthInfo text gets customerinfo_oauth.html.
                if (!String.IsNullOrEmpty(customer.OAuthInfo))
                {
                    tplfile = "customerinfo_oauth.html";
                }
                // Every SetHtmlText call below runs the page's _set_property script function, so
                // they all depend on the template being loaded here first.
                htmlControl1.LoadDocument(MyApp.CombineBaseDir("templates/" + tplfile), true);

                SetHtmlText("Subsite", MyApp.SiteUrl);
                SetHtmlText("Mainsite", MyApp.SydeLioWebsite);
                SetHtmlText("UserId", customer.UserId);
                SetHtmlText("UserName", customer.UserName);
                SetHtmlText("DisplayName", customer.DisplayName);
                SetHtmlText("Email", customer.Email);
                SetHtmlText("SessionCount", customer.SessionCount.ToString());
                SetHtmlText("Question", customer.Question);
                SetHtmlText("Platform", customer.Platform);
                SetHtmlText("Browser", customer.Browser);
                SetHtmlText("Culture", customer.Culture);
                SetHtmlText("IPAddress", customer.IPAddress);
                SetHtmlText("Url", customer.Url);
                SetHtmlText("Hostname", customer.CalcHostname());
                SetHtmlText("Referrer", customer.Referrer);
                SetHtmlText("UserAgent", customer.UserAgent);
                SetHtmlText("ScreenSize", customer.ScreenSize);
                SetHtmlText("PageTitle", customer.PageTitle);
                SetHtmlText("ProductKey", customer.ProductKey);
                SetHtmlText("ProductName", customer.ProductName);
                SetHtmlText("ContextData", customer.ContextData);
                SetHtmlText("CustomData", customer.CustomData);

                SetHtmlText("OAuthInfo", customer.OAuthInfo);
                SetHtmlText("OAuthWebsite", customer.OAuthWebsite); 
                SetHtmlText("OAuthUserID", customer.OAuthUserID);
                SetHtmlText("OAuthAccountID", customer.OAuthAccountID);
                SetHtmlText("OAuthAvatarIsDefault", customer.OAuthAvatarIsDefault.ToString());
                SetHtmlText("OAuthAvatarUrl", customer.OAuthAvatarUrl);
                SetHtmlText("OAuthDisplayName", customer.OAuthDisplayName);
                SetHtmlText("OAuthEmail", customer.OAuthEmail);
                SetHtmlText("OAuthHomePage", customer.OAuthHomePage);              

                // When the customer has no IP data, the country, region, city and coordinate
                // fields are simply not sent to the page.
                IPDataClass ipdata = customer.IPData;                
                if (ipdata != null)
                {
                    SetHtmlText("CountryCode", ipdata.CountryCode);
                    SetHtmlText("CountryName", ipdata.CountryName);
                    SetHtmlText("RegionName", ipdata.RegionCode);
                    SetHtmlText("RegionName", ipdata.RegionName);
                    SetHtmlText("City", ipdata.City);
                    SetHtmlText("Latitude", ipdata.Latitude);
                    SetHtmlText("Longitude", ipdata.Longitude);
                }

                // Only the time of day is shown, on a 24-hour clock.
                SetHtmlText("BeginTime", customer.BeginTime.ToString("HH:mm:ss"));

                // The history is written only when there are at least two URLs, numbered backwards
                // so the last array entry becomes Url0. For example, with three URLs, Urls[0] is
                // sent as Url2, Urls[1] as Url1 and Urls[2] as Url0.
                if (customer.Urls != null && customer.Urls.Length > 1)
                {
                    for (int i = 0; i < customer.Urls.Length; i++)
                    {
                        SetHtmlText("Url" + (customer.Urls.Length - i - 1).ToString(), customer.Urls[i]);
                    }
                }             
                
                // This loop runs after the customer fields, so a setting whose key matches a field
                // name replaces that field's value in the page.
                foreach (KeyValuePair<string, string> pair in MyApp.Settings)
                {
                    SetHtmlText(pair.Key, pair.Value);
                }

                // The handler runs once the IP lookup has a result; Done is set last, after the
                // location, hostname and map URL have been sent.
                IPInfo ip = new IPInfo(customer.IPAddress, customer.IPData);
                ip.RunUpdateHandler(new EventHandler(delegate(object sender2, EventArgs e2)
                {
                    SetHtmlText("Location", ip.CountryAndCity);
                    SetHtmlText("IPHostname", ip.Hostname);                    
                    SetHtmlText("MapUrl", ip.GetMapPageUrl());                    
                    SetHtmlText("Done", "Done");
                }), true);

                {
                    // The button is added to the chat message box's toolbar rather than to this
                    // panel, and its click handler captures this customer's id.
                    ToolStripButton btn = new ToolStripButton();
                    btn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    btn.Text = "Email chat transcript";
                    btn.Image = Properties.Resources.mail;
                    btn.Click += delegate
                    {
                        // The connection check comes before the prompt, so the agent is not asked
                        // for an address that could not be sent; an empty answer, or one without
                        // '@', ends the handler silently.
                        if (!MyApp.AppClient.IsConnected())
                        {
                            MyApp.Alert(this, EmailRequireConnectMessage, "Error");
                            return;
                        }

                        string email = MyApp.PromptEmail(this, EmailTypeAddressMessage);
                        if (String.IsNullOrEmpty(email))
                            return;
                        if (email.IndexOf("@") == -1)
                            return;
                        MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "SENDMAIL", email, "Customer", customer.UserId);
                        // The confirmation appears as soon as the command has been pushed; it does
                        // not wait for any reply from the server.
                        MessageBox.Show("The chat transcript has been sent.");
                    };
                    msgctrl.HtmlBox.ToolBar.Items.Add(btn);
                }
            }));

        }

        /// <summary>
        /// Builds a call such as _set_property('Email','a\x27b') and runs it in the page's window,
        /// so the loaded document must define _set_property. Both arguments go through
        /// EncodeJScript because they are placed inside single-quoted script literals.
        /// </summary>
        private void SetHtmlText(string name, string text)
        {           
            mshtml.HTMLDocument doc = (mshtml.HTMLDocument)htmlControl1.Document;

            mshtml.IHTMLWindow2 win = (mshtml.IHTMLWindow2)doc.parentWindow;
            win.execScript("_set_property('" + EncodeJScript(name) + "','" + EncodeJScript(text) + "')",
                "JavaScript");
        }
        /// <summary>
        /// Returns an empty string for null and the same string instance when nothing needs
        /// escaping. Otherwise it builds a copy in which each listed character becomes a \xHH
        /// escape. Example: "a'b" reaches the quote at i=1, creates the builder holding "a",
        /// appends \x27 and then b, and returns "a\x27b". None of the escapes contains a quote, a
        /// backslash sequence that ends a literal, a line break or markup characters.
        /// </summary>
        public static string EncodeJScript(string str)
        {
            if (str == null)
            {
                return "";
            }
            string hexchars = "0123456789ABCDEF";
            StringBuilder sb = null;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if ((c == '\\') ||
                    (c == '"') ||
                    (c == '\'') ||
                    (c == '>') ||
                    (c == '<') ||
                    (c == '&') ||
                    (c == '\r') ||
                    (c == '\n'))
                {
                    // The builder is created lazily at the first character that needs escaping,
                    // and the untouched prefix before it is copied in one step.
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                        if (i > 0)
                        {
                            sb.Append(str, 0, i);
                        }
                    }
                    if (c == '\\')
                    {
                        sb.Append("\\x5C");
                    }
                    else if (c == '"')
                    {
                        sb.Append("\\x22");
                    }
                    else if (c == '\'')
                    {
                        sb.Append("\\x27");
                    }
                    else if (c == '\r')
                    {
                        sb.Append("\\x0D");
                    }
                    else if (c == '\n')
                    {
                        sb.Append("\\x0A");
                    }
                    else if (c == '<')
                    {
                        sb.Append("\\x3C");
                    }
                    else if (c == '>')
                    {
                        sb.Append("\\x3E");
                    }
                    else if (c == '&')
                    {
                        sb.Append("\\x26");
                    }
                    else
                    {

                        char b = (char)c;
                        long i1 = b % 16;
                        long i2 = ((b - i1) / 16) % 16;
                        sb.Append("\\x");
                        sb.Append(hexchars[(int)i2]);
                        sb.Append(hexchars[(int)i1]);
                    }
                }
                else
                {
                    // Plain characters are copied only once the builder exists; before that they
                    // are already covered by the prefix copy.
                    if (sb != null)
                    {
                        sb.Append(c);
                    }
                }
            }
            if (sb != null)
            {
                return sb.ToString();
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// Looks up the customer's location and, once it is known, sends Location and IPHostname to
        /// the page. Only if IPInfo.ShowMap is on and a position is known does it insert a hidden,
        /// absolutely positioned map image as the first child of the body; clicking the image opens
        /// the map page in a new window.
        /// </summary>
        private void InitMap(ChatCustomer customer)
        {
            bool mapsetted = false;
            mshtml.IHTMLElement img = null;
            IPInfo ip = new IPInfo(customer.IPAddress, customer.IPData);
            ip.RunUpdateHandler(new EventHandler(delegate(object sender2, EventArgs e2)
            {
                SetHtmlText("Location", ip.CountryAndCity);
                SetHtmlText("IPHostname", ip.Hostname);                
                  
                if (!IPInfo.ShowMap)
                    return;
                    
                if (String.IsNullOrEmpty(ip.Position))
                    return;

                string src = ip.GetMapImageUrl();
                string url = ip.GetMapPageUrl();

                mshtml.HTMLDocument doc1 = (mshtml.HTMLDocument)htmlControl1.Document;
                img = (mshtml.IHTMLElement)doc1.createElement("IMG");
                img.setAttribute("src", src, 1);
                img.setAttribute("title", ip.CountryAndCity + "\r\n" + src, 1);
                img.setAttribute("onclick", "window.open('" + url + "')", 1);
                img.style.width = "100%";
                img.style.height = "100%";                
                img.style.display = "none";
                img.style.cursor = "pointer";
                mshtml.IHTMLStyle2 style2 = (mshtml.IHTMLStyle2)img.style;
                style2.position = "absolute";
                mshtml.IHTMLElement2 ele = (mshtml.IHTMLElement2)(doc1.body);
                ele.insertAdjacentElement("AfterBegin", (mshtml.IHTMLElement)img);
                mapsetted = true;
            }));
        }


        /// <summary>
        /// Handles events from the application-wide client. For CUSTOMERDATA, info1 is a string
        /// array holding the command, the user id and the XML, and only replies for this panel's
        /// customer are parsed. A COBROWSE_UPDATE of any event name moves the active co-browser to
        /// the new URL and is ignored when no push is running.
        /// </summary>
        void AppClient_AllEvent(string name, string type, object info1, object info2, object info3)
        {
            if (name == "RAWSTCMSG" && type == "LSAGENT_COMMAND")
            {
                string[] info = ((string[])info1);
                if (info[0] == "CUSTOMERDATA" && info[1] == _customer.UserId)
                {                                      
                    CustomerData cd = new CustomerData();
                    cd.FromXml(info[2]);
                    
                }
            }

            if (type == "COBROWSE_UPDATE" && cobrowser != null)
            {
                cobrowser.Url = (string)info1;
            }
        }

        /// <summary>
        /// Any USER event refreshes the status. ADDED also re-sends the co-browse start and current
        /// URL, so a user who connects again receives the push that is still running.
        /// </summary>
        void client_AllEvent(string name, string type, object info1, object info2, object info3)
        {
            if (name == "USER")
            {
                if (type == "ADDED") // The user is connected
                {                    
                    ResentStartPushUrl();
                }         
                UpdateStatus();
            }
            if (name == "RAWSTCMSG")
            {
                string[] info = (string[])info1;
            }
        }

        /// <summary>
        /// Forms a title from the display name plus a status suffix. For example, with a display
        /// name of Guest, a status of AWAY gives "Guest(AWAY)", ONLINE adds nothing, and a user the
        /// client cannot find gives "Guest(Offline)".
        /// </summary>
        private void UpdateStatus()
        {
            string title = _customer.DisplayName;
            ChatUser cu = (_client.FindUser(_customer.UserId));
            if (cu != null)
            {
                if (cu.OnlineStatus != "ONLINE")
                {
                    title += "(" + cu.OnlineStatus + ")";
                }
            }
            else
            {
                title += "(Offline)";
            }
        }       

        /// <summary>
        /// The using block disposes the form after the modal dialog closes, and the form is
        /// centered on the window that owns this panel.
        /// </summary>
        private void detailsToolStripButton_Click(object sender, EventArgs e)
        {
            using (CustomerDetailsForm form = new CustomerDetailsForm(_customer))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }            
        }

        /// <summary>
        /// The customer is loaded into the form before it is shown, so the dialog opens with that
        /// customer's data already in place.
        /// </summary>
        private void notetextButton_Click(object sender, EventArgs e)
        {
            using (SydeLio.Forms.CustomerDataForm form = new SydeLio.Forms.CustomerDataForm())
            {                
                form.LoadCustomer(_customer);
                form.ShowDialog(this);
            }
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (CustomerDetailsForm form = new CustomerDetailsForm(_customer))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }            
        }

        private void notesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SydeLio.Forms.CustomerDataForm form = new SydeLio.Forms.CustomerDataForm())
            {                
                form.LoadCustomer(_customer);
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Raised by the push URL menu item so that the hosting control can react; it is separate
        /// from the Start Push button on the Push URL page.
        /// </summary>
        public event EventHandler CoBrowseClick;



        private void detailsToolStripButton_MouseHover(object sender, EventArgs e)
        {

        }

        private void detailsToolStripButton_MouseLeave(object sender, EventArgs e)
        {

        }

        private void nudgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the BUZZ emotion through this panel's chat client.
            _client.SendEmotion("BUZZ");            
        }

        private void pushURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CoBrowseClick != null)
                CoBrowseClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// A page is filled only while it still has no child controls, so each lazy page is built
        /// once, on its first visit. The Info and Push URL pages already have designer children and
        /// are never touched here. The canned message panel is built from the chat client; the map
        /// and transcript views are built from the customer.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab.Controls.Count == 0)
            {
                if (tabControl1.SelectedTab == geomapPage)
                {
                    GeoMap map = new GeoMap(_customer);
                    map.Dock = DockStyle.Fill;
                    geomapPage.Controls.Add(map);
                }
                if (tabControl1.SelectedTab == lognotePage)
                {
                    CustomerLognote lognote = new CustomerLognote(_customer);
                    lognote.Dock = DockStyle.Fill;
                    lognotePage.Controls.Add(lognote);
                }
                if (tabControl1.SelectedTab == cannedmsgpage)
                {
                    CannedMsgPanel panel = new CannedMsgPanel(_client);
                    panel.Dock = DockStyle.Fill;
                    cannedmsgpage.Controls.Add(panel);
                }
            }

        }

        /// <summary>
        /// Does nothing while a push is active. The URL comes from the text box, which SetInfo
        /// fills with the customer's current URL. If the agent declines the HTTPS warning,
        /// cobrowser stays null and the button can be pressed again. The handlers are attached
        /// before Url is set and CoStart is called, so any UrlChanged raised from then on reaches
        /// cobrowser_UrlChanged.
        /// </summary>
        private void buttonStartPushUrl_Click(object sender, EventArgs e)
        {
            if (cobrowser != null)
                return;

            string url = tb_cobrowseurl.Text;

            CoBrowseCtrl cc = new CoBrowseCtrl(_client);
            if (cc.GetShowWarning(url))
            {
                if (!MyApp.Confirm(this, cc.HttpsWarning, "SSL"))
                    return;
            }
            cobrowser = cc;
            cobrowser.UrlChanged += new EventHandler(cobrowser_UrlChanged);             
            cobrowser.CancelCoBrowse += new EventHandler(cobrowser_CancelCoBrowse);
            cobrowser.Url = url;
            cobrowser.CoStart();
            cobrowser.Dock = DockStyle.Fill;
            pushurlPage.Controls.Add(cobrowser);
            // Child index 0 puts the co-browser in front of panel1, which holds the URL box and
            // the Start Push button; both fill the page, so the co-browser covers them.
            pushurlPage.Controls.SetChildIndex(cobrowser, 0);

            // START is sent before the first UPDATE, so the other side learns that a push has
            // begun before it receives the URL; ResentStartPushUrl repeats the same order.
            _client.PushCTSMessage("LSAGENT_COMMAND", null, "COBROWSE_START");
            _client.PushCTSMessage("LSAGENT_COMMAND", null, "COBROWSE_UPDATE", url);      
        }

        /// <summary>
        /// Only a confirmed cancel stops the push: it sends COBROWSE_STOP, stops the control,
        /// removes it from the page, and clears the field so Start Push works again. If the agent
        /// declines, the push keeps running.
        /// </summary>
        void cobrowser_CancelCoBrowse(object sender, EventArgs e)
        {
            if (MyApp.Confirm(this, CancelPushUrlConfirmMessage, "Cancel"))
            {
                _client.PushCTSMessage("LSAGENT_COMMAND", null, "COBROWSE_STOP");
                cobrowser.CoStop();
                pushurlPage.Controls.Remove(cobrowser);
                cobrowser = null;
            }
        }

        void cobrowser_UrlChanged(object sender, EventArgs e)
        {            
            // Forwards each URL change of the active co-browser to the customer.
            _client.PushCTSMessage("LSAGENT_COMMAND", null, "COBROWSE_UPDATE", cobrowser.Url);
        }

        /// <summary>
        /// Called when the user is added again; it does nothing unless a push is active.
        /// </summary>
        void ResentStartPushUrl()
        {
            if (cobrowser != null)
            {
                _client.PushCTSMessage("LSAGENT_COMMAND", null, "COBROWSE_START");
                _client.PushCTSMessage("LSAGENT_COMMAND", null, "COBROWSE_UPDATE", cobrowser.Url);
            }
        }

    }
}
