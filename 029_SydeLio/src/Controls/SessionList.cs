/*
 * A WinForms control that lists support sessions in a TableControl and, when a row is clicked,
 * loads that session's chat messages into the row's details area. Loading runs through a static
 * queue: ShowSession enqueues a session id, LoadNextSession asks the app client for one session at
 * a time, and "SESSIONMESSAGE" events (START, NEW, END) feed messages into the row whose session
 * is currently loading, then move the queue on. A 15-second timer also moves the queue on if END
 * never arrives. Columns are chosen at Load from the chat-mode flag, so SetForChatMode must be
 * called before the control loads. Agent names come from department XML that is parsed once and
 * cached in static fields until the XML text changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using mshtml;

using Microsoft.Win32;

using Newtonsoft.Json;
using System.Xml;
using Newtonsoft.Json.Linq;






namespace SydeLio.Controls
{
	public class SessionList : System.Windows.Forms.UserControl
	{
		public SessionList()
		{
			InitializeComponent();
			
			// Column setup waits for Load so that SetForChatMode, called after construction, still
			// takes effect.
			this.Load += new EventHandler(SessionList_Load);
		}
		
		/// <summary>
		/// When true, the Agent column replaces VisitorID and the Rating column is left out.
		/// </summary>
		private bool _forchat = false;
		
		public void SetForChatMode()
		{
			_forchat = true;
		}
		
		public string EmailRequireConnectMessage = "You need to connect to server for this function";
		public string EmailTypeAddressMessage = "Please specify the email address";
		
		/// <summary>
		/// Returns early in the designer, before touching MyApp.AppClient. The handler attached
		/// here is detached on Disposed by passing a new delegate for the same method and target.
		/// </summary>
		private void SessionList_Load(object sender, EventArgs e)
		{
			if (MyUtility.IsDesignMode(this)) return;
			
			MyApp.AppClient.AttachChatEvent("SESSIONMESSAGE", new ChatEventHandler(this.HandleChatEvent));
			this.Disposed += delegate (object _sender, EventArgs _e) {
				MyApp.AppClient.DetachChatEvent("SESSIONMESSAGE", new ChatEventHandler(this.HandleChatEvent));
			};
			
			tableControl1.ExternalTarget = this;
			tableControl1.DisableSort();
			
			// The first argument is the key that SessionRow.GetCellHTML switches on; the second is
			// the localized header text.
			tableControl1.AddColumn("Location", Localizer.Instance.GetString("CS_COLUMN_LOCATION"));
			
			if (_forchat)
			{
				tableControl1.AddColumn("Agent", Localizer.Instance.GetString("CS_COLUMN_AGENT"));
			}
			else
			{
				tableControl1.AddColumn("VisitorID", Localizer.Instance.GetString("CS_COLUMN_VISITORID"));
			}
			
			tableControl1.AddColumn("Start", Localizer.Instance.GetString("CS_COLUMN_START"));
			tableControl1.AddColumn("Duration", Localizer.Instance.GetString("CS_COLUMN_DURATION"));
			
			if (!_forchat)
			{
				tableControl1.AddColumn("Rating", Localizer.Instance.GetString("CS_COLUMN_RATING"));
			}
		}
		
		/// <summary>
		/// Clears the selection along with the rows and raises SelectedSessionChanged, so listeners
		/// then see GetSelectedSession return null.
		/// </summary>
		public void ClearRows()
		{
			tableControl1.ClearRows();
			
			_showingrow = null;
			_showingsession = null;
			
			if (SelectedSessionChanged != null) SelectedSessionChanged(this, EventArgs.Empty);
		}
		
		public void AddSession(SupportSession session)
		{
			tableControl1.AddRow(new SessionRow(this, session), true);
		}
		
		/// <summary>
		/// Casts every row to SessionRow and returns the sessions in the table's row order.
		/// </summary>
		public SupportSession[] GetSessions()
		{
			List<SupportSession> list = new List<SupportSession>();
			
			foreach (SessionRow row in tableControl1.Rows)
			{
				list.Add(row.Session);
			}
			
			return list.ToArray();
		}
		
		public SupportSession GetSelectedSession()
		{
			return _showingsession;
		}
		
		
		public event EventHandler SelectedSessionChanged;
		
		
		private SessionRow _showingrow = null;
		private SupportSession _showingsession = null;
		
		/// <summary>
		/// Called from SessionRow.OnClick. Messages are not loaded here: the id is queued, and the
		/// rows get them later through HandleChatEvent.
		/// </summary>
		private void ShowSession(SessionRow row)
		{
			_showingrow = row;
			_showingsession = row.Session;
			
			LoadSessionMessages(row.Session.SessionId);
			
			if (SelectedSessionChanged != null) SelectedSessionChanged(this, EventArgs.Empty);
		}
		
		
		
		/// <summary>
		/// Static, so one queue is shared by every SessionList. _sidstart is true while a drain is
		/// scheduled or running; _sidloading is true from a request until its END event or timeout.
		/// </summary>
		private static Queue<int> _sidqueue = new Queue<int>();
		private static bool _sidstart = false;
		private static bool _sidloading = false;
		
		/// <summary>
		/// Id of the session last dequeued; chat events are routed to the row with this id.
		/// </summary>
		private static int _currentsid = 0; //Current sid
		
		private static int CurrentLoadingSessionId
		{
			get
			{
				return _currentsid;
			}
		}
		
		/// <summary>
		/// Duplicates are not removed, so clicking the same row twice loads it twice. Only a call
		/// made while no drain is running schedules LoadNextSession; later calls join the running
		/// drain.
		/// </summary>
		private static void LoadSessionMessages(int sessionid)
		{
			_sidqueue.Enqueue(sessionid);
			
			if (!_sidstart)
			{
				_sidstart = true;
				AsyncManager.AddCallback(LoadNextSession);
			}
		}
		
		/// <summary>
		/// An empty queue clears _sidstart so the next enqueue starts a new drain. While a load is
		/// in flight this returns at once, and the END handler or the timer calls it again.
		/// Example: clicking sessions 5 and 7 quickly queues [5,7]; 5 is requested; END for 5
		/// clears _sidloading and 7 is requested; END for 7 finds the queue empty and clears
		/// _sidstart.
		/// </summary>
		private static void LoadNextSession()
		{
			if (_sidqueue.Count == 0)
			{
				_sidstart = false;
				return;
			}
			
			if (!_sidstart) return; //Out of control
			
			if (_sidloading) return; //Already loading
			
			
			int sid = _sidqueue.Dequeue();
			
			_currentsid = sid;
			
			MyApp.AppClient.LoadSessionMessages(sid);
			
			_sidloading = true;
			
			
			
			// The timer moves on only if this same sid is still current and no END has arrived.
			// Example: END for 5 comes after 3 seconds and 7 starts; when 5's timer fires at 15
			// seconds, 5 differs from _currentsid 7, so it does nothing.
			AsyncManager.SetTimeout(TimeSpan.FromSeconds(15), delegate ()
			{
				if (sid != _currentsid) return; //Ignore
				if (!_sidstart) return; //Out of control
				if (!_sidloading) return; //Already loaded
				
				_sidloading = false;
				
				LoadNextSession();
			});
		}
		
		/// <summary>
		/// Checks the selected row first, then scans all rows. Returns null when the loading
		/// session is not in this list, for example one queued by another SessionList, and this
		/// control then ignores the events.
		/// </summary>
		private SessionRow GetCurrentLoadingSessionRow()
		{
			if (_showingrow != null)
			{
				if (_showingrow.Session.SessionId == _currentsid) return _showingrow;
			}
			
			foreach (SessionRow row in tableControl1.Rows)
			{
				if (row.Session.SessionId == _currentsid) return row;
			}
			
			return null;
		}
		
		/// <summary>
		/// START resets the row's message list, NEW appends info1 as a ChatMessage, and END
		/// finishes the current load and dequeues the next. END is acted on even when no row
		/// matches, so the shared queue still advances.
		/// </summary>
		private void HandleChatEvent(string name, string type, object info1, object info2, object info3)
		{
			if (name == "SESSIONMESSAGE")
			{
				if (type == "START")
				{
					SessionRow rowLoading = GetCurrentLoadingSessionRow();
					
					if (rowLoading != null)
					{
						rowLoading.StartMsgs();
					}
				}
				else if (type == "NEW")
				{
					SessionRow rowLoading = GetCurrentLoadingSessionRow();
					
					if (rowLoading != null)
					{
						ChatMessage msg = (ChatMessage)info1;
						rowLoading.AddMsg(msg);
					}
				}
				else if (type == "END")
				{
					_sidloading = false;
					LoadNextSession();
				}
			}
		}
		
		
		#region Action Functions...
		
		/// <summary>
		/// Requires a connection, then returns without a message if the prompt gives nothing or
		/// text without "@". The success box is shown right after the command is pushed, without
		/// waiting for any reply.
		/// </summary>
		public void Email(int sessionid)
		{
			if (!MyApp.AppClient.IsConnected())
			{
				MyApp.Alert(this, EmailRequireConnectMessage, "Error");
				return;
			}
			
			string email = MyApp.PromptEmail(this, EmailTypeAddressMessage);
			if (string.IsNullOrEmpty(email)) return;
			if (email.IndexOf("@") == -1) return;
			
			MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "SENDMAIL", email, "Session", sessionid.ToString());
			
			MessageBox.Show("The email has been sent successfully.");
		}
		
		
		#endregion
		
		
		
		#region SessionRow
		
		/// <summary>
		/// One table row per session. msgs stays null until a START or NEW event arrives, and
		/// SetDetailsHTML shows a loading image while it is null.
		/// </summary>
		private class SessionRow : TableRow
		{
			private SessionList Form;
			public SupportSession Session;
			public IPInfo IPInfo;
			
			public SessionRow(SessionList form, SupportSession session)
			{
				this.Form = form;
				this.Session = session;
				
				// Built once from the address and IPData; the Location cell falls back to it when
				// IPData has no country code.
				this.IPInfo = new IPInfo(this.Session.IPAddress, this.Session.IPData);
			}
			
			/// <summary>
			/// Only the Hours, Minutes and Seconds components are shown, so a span of 26h 5m 3s
			/// prints as "02:05:03".
			/// </summary>
			public string Duration
			{
				get
				{
					TimeSpan timespan = this.Session.ActiveTime - this.Session.BeginTime;
					return timespan.Hours.ToString("00") + ":" + timespan.Minutes.ToString("00") + ":" + timespan.Seconds.ToString("00");
				}
			}
			
			/// <summary>
			/// The base handler runs first, then ShowSession selects this row and queues its
			/// message load.
			/// </summary>
			public override void OnClick()
			{
				base.OnClick();
				
				this.Form.ShowSession(this);
			}
			
			/// <summary>
			/// Returns cell HTML for a column key; unknown keys go to the base class. Free text is
			/// HTML-encoded, dates use fixed formats.
			/// </summary>
			public override string GetCellHTML(string column, HTMLTableCell cell)
			{
				switch (column)
				{
					case "Name": return MyUtility.HtmlEncode(this.Session.DisplayName);
					case "Email": return MyUtility.HtmlEncode(this.Session.Email);
					case "Start": return "<nobr>" + this.Session.BeginTime.ToString("yy-MM-dd HH:mm:ss") + "</nobr>";
					case "Time": return this.Session.BeginTime.ToString("MM-dd HH:mm");
					case "Duration": return this.Duration;
					case "End": return this.Session.ActiveTime.ToString("HH:mm:ss");
					
					case "Location":
						{
							IPData ipdata = this.Session.IPData;
							
							// With a country code, the flag path is built from the code, the
							// tooltip is "City,Country" (or just the country when City is empty)
							// and the text is cut by LimitString to 30.
							if (ipdata != null && !string.IsNullOrEmpty(ipdata.CountryCode))
							{
								string countrycode = ipdata.CountryCode;
								string fullname = ipdata.CountryName;
								if (!string.IsNullOrEmpty(ipdata.City)) fullname = ipdata.City + "," + fullname;
								
								cell.title = fullname;
								return "<img src='" + MyApp.GetMainSiteUrlBase() + "/images/flags/" + countrycode + ".png' style='width:16px;height:11px;margin-bottom:-1px;margin-right:3px;' />" + MyUtility.LimitString(fullname, 30);
							}
							
							cell.title = this.IPInfo.CountryAndCity;
							return MyUtility.LimitString(this.IPInfo.CountryAndCity, 30);
						}
						
					case "Platform": return MyUtility.HtmlEncode(this.Session.Platform + "/" + this.Session.Browser + "/" + this.Session.Culture);
					
					case "VisitorID":
						{
							return GetVisitorIDHTML();
						}
						
					case "Agent": return MyUtility.HtmlEncode(SessionList.FindAgentName(this.Session.AgentUserId));
					
					case "Rating":
						{
							// Ratings below 1 show nothing; otherwise the box is 16px wide per
							// point of rating over a non-repeating star image, so a rating of 3
							// gives a 48px box.
							if (this.Session.AgentRating < 1) return "";
							
							return "<div style='display:inline-block;width:" + (this.Session.AgentRating * 16).ToString() + "px;height:16px;background-image:url(" + MyApp.GetMainSiteUrlBase() + "/images/star_5.gif);background-repeat:no-repeat;'></div>";
						}
						
					default:
						{
							return base.GetCellHTML(column, cell);
						}
				}
			}
			
			/// <summary>
			/// OAuth sessions render the site icon floated right, the avatar unless it is the
			/// default, the display name, then a homepage link. Other sessions render a mailto link
			/// with an icon, or a 20px spacer before the name when there is no email.
			/// </summary>
			private string GetVisitorIDHTML()
			{
				if (!string.IsNullOrEmpty(this.Session.OAuthInfo))
				{
					string part1 = "<img src='" + MyApp.GetMainSiteUrlBase() + "/images/icon_" + this.Session.OAuthWebsite + ".png' style='width:16px;height:16px;float:right'/>";
					
					string part2 = "";
					if (!string.IsNullOrEmpty(this.Session.OAuthAvatarUrl) && !this.Session.OAuthAvatarIsDefault)
					{
						part2 = "<img src='" + MyUtility.HtmlEncode(this.Session.OAuthAvatarUrl) + "' style='width:16px;height:16px;'/>";
					}
					
					string part3 = "";
					if (!string.IsNullOrEmpty(this.Session.OAuthHomePage))
					{
						part3 = "<a href='" + MyUtility.SafeHref(this.Session.OAuthHomePage) + "' target='_blank'><img src='" + MyApp.GetMainSiteUrlBase() + "/images/link.gif' style='vertical-align:baseline;padding-left:2px;padding-bottom:2px' /></a>";
					}
					
					string part4 = "<span style='display:inline-block;vertical-align:top;line-height:17px;'>" + MyUtility.HtmlEncode(this.Session.DisplayName) + "</span>";
					
					return part1 + part2 + part4 + part3;
				}
				
				string email = this.Session.Email;
				
				if (string.IsNullOrEmpty(email))
				{
					return "<span style='display:inline-block;width:20px;'>&nbsp;</span>" + MyUtility.HtmlEncode(this.Session.DisplayName);
				}
				else
				{
					return "<a href='mailto:" + MyUtility.HtmlEncode(email) + "'><img src='" + MyApp.GetMainSiteUrlBase() + "/images/read.gif' style='width:16px;height:12px;margin-bottom:-2px;margin-right:2px;border:0px' />" + MyUtility.HtmlEncode(email) + "</a>";
				}
			}
			
			
			
			/// <summary>
			/// Rebuilds the details cell from scratch on each call. The DOM order is an outer box
			/// holding a bar with the Delete and Export buttons floated right and the question
			/// header, then the message table.
			/// </summary>
			protected override void SetDetailsHTML(HTMLTableCell detailscell)
			{
				detailscell.innerHTML = "";
				
				if (this.msgs == null)
				{
					detailscell.insertAdjacentHTML("beforeEnd", "<img src='" + MyApp.GetMainSiteUrlBase() + "/images/loading.gif' style='width:16px;height:16px' />");
					return;
				}
				
				
				IHTMLDocument2 doc = (IHTMLDocument2)detailscell.ownerDocument;
				
				detailscell.style.paddingBottom = "12px";
				
				
				IHTMLElement divOuter = doc.createElement("DIV");
				divOuter.style.cssText = "border:solid 1px #cccccc;border-radius:4px;background-color:#F0F1F5;padding-top:3px;padding-bottom:3px";
				detailscell.appendChild((IHTMLDOMNode)divOuter);
				
				IHTMLElement divButtons = doc.createElement("DIV");
				divButtons.style.cssText = "padding-left:8px;padding-right:8px;padding-bottom:8px;background-color:#F0F1F5;";
				
				//Add headers
				IHTMLElement divHeader = doc.createElement("DIV");
				divHeader.innerText = Localizer.Instance.GetString("CS_COLUMN_QUESTION") + ": " + this.Session.Question;
				divHeader.style.cssText = "font-weight:bold;";
				
				//Add buttons
				HTMLButtonElement btnDelete = (HTMLButtonElement)doc.createElement("BUTTON");
				HTMLButtonElement btnExport = (HTMLButtonElement)doc.createElement("BUTTON");
				HTMLButtonElement btnPinto = (HTMLButtonElement)doc.createElement("BUTTON");
				
				string xss = "float:right;font-size:10px;line-height:10px;height:18px;vertical-align:center;margin-right:2px;";
				btnDelete.style.cssText = xss;
				btnExport.style.cssText = xss;
				btnPinto.style.cssText = xss;
				
				btnDelete.onfocus = DelegateDispatcher.ReturnFalse;
				btnExport.onfocus = DelegateDispatcher.ReturnFalse;
				btnPinto.onfocus = DelegateDispatcher.ReturnFalse;
				
				btnDelete.innerHTML = Localizer.Instance.GetString("CS_MENU_DELETE");
				
				// Only admins can delete. After confirmation the delete command is sent and the
				// row is removed locally without waiting for the server.
				if (MyApp.AppClient.MyInfo.IsAdmin)
				{
					btnDelete.onclick = DelegateDispatcher.OneReturn(
						delegate ()
						{
							MyApp.AsyncConfirm(Localizer.Instance.GetString("CS_MESSAGE_DELETESESSION"), Localizer.Instance.GetString("CS_TITLE_CONFIRM"), delegate (bool res)
							{
								if (res)
								{
									MyApp.AppClient.PushCTSMessage("LSAGENT_COMMAND", null, "DELETESESSIONBYID", this.Session.SessionId.ToString());
									
									this.Form.tableControl1.RemoveRow(this);
								}
							});
							return false;
						}
					);
				}
				else
				{
					btnDelete.disabled = true;
				}
				
				btnExport.innerHTML = Localizer.Instance.GetString("CS_MENU_EXPORT");
				btnExport.onclick = DelegateDispatcher.OneReturn(
					delegate ()
					{
						// Downloads the session page through LoginToSubsiteUrl and saves it as
						// chatsession-<id>.html.
						MyUtility.DownloadFile(MyApp.LoginToSubsiteUrl("/webconsole/aspx/sessionitem.aspx?sessionid=" + this.Session.SessionId.ToString()), "chatsession-" + this.Session.SessionId.ToString() + ".html");
						
						return false;
					}
				);
				
				((IHTMLDOMNode)divButtons).appendChild((IHTMLDOMNode)btnDelete);
				((IHTMLDOMNode)divButtons).appendChild((IHTMLDOMNode)btnExport);
				((IHTMLDOMNode)divButtons).appendChild((IHTMLDOMNode)divHeader);
				((IHTMLDOMNode)divOuter).appendChild((IHTMLDOMNode)divButtons);
				
				
				// An empty but loaded list, as after START with no NEW, shows "No messages." under
				// the buttons.
				if (this.msgs.Count == 0)
				{
					divOuter.insertAdjacentHTML("beforeEnd", "No messages.");
					return;
				}
				
				HTMLTable msgtable = (HTMLTable)doc.createElement("TABLE");
				msgtable.cellSpacing = 0;
				msgtable.style.fontSize = "9pt";
				msgtable.style.width = "100%";
				msgtable.style.backgroundColor = "#F0F1F5";
				
				foreach (ChatMessage msg in this.msgs)
				{
					// Inserting at index 0 puts each message above the previous one, so the table
					// shows the list in reverse order.
					HTMLTableRow rowmsg = (HTMLTableRow)msgtable.insertRow(0);
					rowmsg.style.borderBottom = "dotted 1px #dddddd";
					rowmsg.style.backgroundColor = "white";
					
					HTMLTableCell cellclienttime = (HTMLTableCell)rowmsg.insertCell();
					cellclienttime.innerText = msg.ClientTime.ToString("HH:mm");
					cellclienttime.style.padding = "2px";
					
					HTMLTableCell cellsender = (HTMLTableCell)rowmsg.insertCell();
					cellsender.innerText = msg.Sender.DisplayName;
					cellsender.style.padding = "2px";
					
					
					HTMLTableCell cellmsgs = (HTMLTableCell)rowmsg.insertCell();
					// Message HTML goes through HtmlSanitizer before it is inserted; a null body
					// becomes an empty string.
					cellmsgs.innerHTML = new Ganss.Xss.HtmlSanitizer().Sanitize(msg.Html ?? "");
					cellmsgs.style.padding = "2px";
				}
				
				((IHTMLDOMNode)divOuter).appendChild((IHTMLDOMNode)msgtable);
			}
			
			private List<ChatMessage> msgs = null;
			
			
			/// <summary>
			/// Called on START. Creating or clearing the list replaces the loading image with "No
			/// messages." until NEW events arrive.
			/// </summary>
			public void StartMsgs()
			{
				if (this.msgs == null) this.msgs = new List<ChatMessage>();
				
				this.msgs.Clear();
				
				this.UpdateDetailsAsync();
			}
			
			/// <summary>
			/// Appends and redraws the details on every message.
			/// </summary>
			public void AddMsg(ChatMessage msg)
			{
				if (this.msgs == null) this.msgs = new List<ChatMessage>();
				
				this.msgs.Add(msg);
				
				this.UpdateDetailsAsync();
			}
		}
		
		#endregion
		
		#region Finds
		
		/// <summary>
		/// Cache of the last department XML text, its parsed document, and flat lists of its
		/// department and agent elements.
		/// </summary>
		private static XmlDocument _dadoc = null;
		private static string _daxml = null;
		private static List<XmlElement> _agents = null;
		private static List<XmlElement> _deps = null;
		
		/// <summary>
		/// Reparses only when LastDepartmentXml differs from the cached text, and empty XML clears
		/// everything. If LoadXml throws, the lists stay null and _daxml keeps the old text, so the
		/// next call tries again. An agent listed under two departments appears twice; lookups take
		/// the first match.
		/// </summary>
		private static void EnsureDoc()
		{
			string xml = MyApp.AppClient.LastDepartmentXml;
			
			if (string.IsNullOrEmpty(xml))
			{
				_dadoc = null;
				_daxml = null;
				
				_agents = null;
				_deps = null;
				
				return; //Empty
			}
			
			if (_dadoc != null && _daxml == xml) return;
			
			//Need a doc reload
			_agents = null;
			_deps = null;
			
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			
			List<XmlElement> agents = new List<XmlElement>();
			List<XmlElement> deps = new List<XmlElement>();
			
			foreach (XmlElement dep in doc.DocumentElement.SelectNodes("department"))
			{
				deps.Add(dep);
				
				foreach (XmlElement agent in dep.SelectNodes("agent"))
				{
					agents.Add(agent);
				}
			}
			
			_agents = agents;
			_deps = deps;
			_dadoc = doc;
			_daxml = xml;
		}
		
		
		/// <summary>
		/// Compares the userid attribute with agentid ignoring case, so "AB12" matches "ab12".
		/// Returns "" when there is no XML or no match.
		/// </summary>
		public static string FindAgentName(string agentid)
		{
			EnsureDoc();
			
			if (_agents == null) return "";
			
			foreach (XmlElement agent in _agents)
			{
				if (string.Equals(agent.GetAttribute("userid"), agentid, StringComparison.OrdinalIgnoreCase))
				{
					return agent.GetAttribute("name");
				}
			}
			
			return "";
		}
		
		/// <summary>
		/// Same lookup as FindAgentName, on the departmentid attribute of department elements.
		/// </summary>
		public static string FindDepartmentName(string depid)
		{
			EnsureDoc();
			
			if (_deps == null) return "";
			
			foreach (XmlElement dep in _deps)
			{
				if (string.Equals(dep.GetAttribute("departmentid"), depid, StringComparison.OrdinalIgnoreCase))
				{
					return dep.GetAttribute("name");
				}
			}
			
			return "";
		}
		
		#endregion
		
		
		private System.ComponentModel.IContainer components = null;
		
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
		
		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableControl1 = new SydeLio.Controls.TableControl();
			this.SuspendLayout();
			// 
			// tableControl1
			// 
			this.tableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableControl1.Location = new System.Drawing.Point(0, 0);
			this.tableControl1.Name = "tableControl1";
			this.tableControl1.ShowDetails = false;
			this.tableControl1.Size = new System.Drawing.Size(953, 618);
			this.tableControl1.TabIndex = 2;
			// 
			// SessionList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tableControl1);
			this.Name = "SessionList";
			this.Size = new System.Drawing.Size(953, 618);
			this.ResumeLayout(false);
			
		}
		#endregion
		
		private TableControl tableControl1;
	}
}
