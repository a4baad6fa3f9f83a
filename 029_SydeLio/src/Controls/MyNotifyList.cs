/*
 * Turns the chat client's event stream into short notices about connection state, visitors,
 * agents, offline messages and session transfers, and also serves as a queued yes/no confirmation
 * panel. AppClient_AllEvent, subscribed on Load, matches each event by name and type and passes
 * the formatted text to AppendMessage, which defers the work through AsyncManager and re-raises it
 * as a SYSMSG chat event, optionally with a tray balloon. Offline messages that arrive during the
 * initial connection are batched by AddInitFeedback. Confirm requests go into a queue; NextDialog
 * shows one at a time in place of the list view, and OnConfirmClicked frees the slot, schedules
 * the handler and then schedules the next dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SydeLio.Controls
{
	public partial class MyNotifyList : UserControl, IConfirmProvider
	{
		/// <summary>
		/// One pending confirmation: the text shown in ConfirmCtrl and the callback that receives
		/// true for OK and false for Cancel.
		/// </summary>
		private class ConfirmItem
		{
			public string Message;

			public Action<bool> Handler;
		}
		#region Variables
		/// <summary>
		/// Format templates filled by String.Format in AppClient_AllEvent; the {n} placeholders
		/// must match the argument order used at each call site.
		/// </summary>
		public string ConsoleConnected = "Console Connected.";
		public string ConsoleDisconnected = "Console Disconnected.";
		public string AgentOnline = "Agent {0} is online now.";
		public string AgentOffline = "Agent {0} is offline now.";
		public string AgentTransfer = "{0} is transfering {1} to you.";
		public string AgentInvite = "{0} is inviting you to help {1}.";
		public string FeedbackCreated = "{0} sent an offline message: {1}.";
		public string AgentAcceptCustomer = "{0} has accepted the customer {1}.";
		public string CustomerRedirected = "{0} has joined the chat.";
		public string InviteCustomerExpired = "Unable to invite {0}, the customer has left.";
		public string InviteCustomerFailed = "Unable to invite {0}, invalid status.";
		public string AgentInviteCustomer = "{0} has invited the customer {1}.";
		public string AgentTransferTo = "{0} is transfering {1} to {2}.";
		public string AgentInviteFor = "{0} is inviting {1} for {2}.";
		public string CustomerAcceptInvite = "{0} has accepted the invitation from {1}.";
		public string CustomerRejectInvite = "{0} has rejected the invitation from {1}.";

		public string RetryConnectionMessage = "You have been disconnected from the server, click OK to retry \r\n";
        public string RetryConnectionMessage_IDEXISTS = "Your account has been logged in another place!";
        #endregion

        /// <summary>
        /// Occupies the same docked area as listView1; NextDialog keeps only one of the two
        /// visible.
        /// </summary>
        private ConfirmCtrl _ctrl;

		/// <summary>
		/// While true, FEEDBACK NEW events produce no notice.
		/// </summary>
		private bool _feedbackishistory;
		
		private ListViewItem _emptyItem = new ListViewItem();

		/// <summary>
		/// Offline messages collected during the initial connection, swapped out as one batch when
		/// a timer fires.
		/// </summary>
		private List<SupportFeedback> feedbacks = new List<SupportFeedback>();

		/// <summary>
		/// FIFO of waiting confirmations; _currentConfirm is null whenever no dialog is on screen.
		/// </summary>
		private Queue<ConfirmItem> _items = new Queue<ConfirmItem>();

		private ConfirmItem _currentConfirm;

		public MyNotifyList()
		{
			this.InitializeComponent();

			Localizer.Instance.Register(this);

			_ctrl = new ConfirmCtrl();
			_ctrl.Visible = false;
			_ctrl.Dock = DockStyle.Fill;
			this.Controls.Add(_ctrl);
			_ctrl.ClickedOK += delegate(object b, EventArgs c)
			{
				this.OnConfirmClicked(true);
			};
			_ctrl.ClickedCancel += delegate(object b, EventArgs c)
			{
				this.OnConfirmClicked(false);
			};
		}

		private void MyNotifyList_Load(object sender, EventArgs e)
		{
			// Subscribed on Load and removed on Disposed; removing a new delegate instance works
			// because delegate equality compares target and method.
			MyApp.AppClient.AllEvent += new ChatEventHandler(this.AppClient_AllEvent);

			this.Disposed += delegate(object b, EventArgs c) {
				 MyApp.AppClient.AllEvent -= new ChatEventHandler(this.AppClient_AllEvent);
			};

			this.listView1.Items.Add(_emptyItem);
		}
		
		/// <summary>
		/// Captures the message and queues the work, so the SYSMSG event and the optional "SydeLio"
		/// balloon happen later inside an AsyncManager callback.
		/// </summary>
		void AppendMessage(bool showballoon, String message)
		{
		    AsyncManager.AddCallback(delegate()
			{
				MyApp.AppClient._InvokeChatEvent("SYSMSG", "INFO", message);

				if (showballoon)
				{
					MyApp.ShowBalloonInfo("SydeLio", message);
				}
			});
		}

		void AddInitFeedback(SupportFeedback argfeedback)
		{
			feedbacks.Add(argfeedback);
			
			// Each call starts its own timer, delayed 1000 ms plus 10 ms per buffered item (the
			// third item gives 1030 ms). The first timer to fire takes the whole batch and the
			// later ones find an empty list and return.
			MyUtility.SetTimeout(1000 + feedbacks.Count * 10, delegate(object b, EventArgs c)
			{
			    if ( feedbacks.Count == 0)
			    {
				    return;
			    }

				// Swapping in a fresh list means items that arrive while this batch is reported
				// start a new batch.
				var currentfeeds = feedbacks;
				feedbacks = new List<SupportFeedback>();

				MyUtility.PlaySound("visitor");
				
				// Fewer than 10 items give one notice each; 12 items give the single summary "You
				// have 12 offline messages."
				if (currentfeeds.Count < 10)
				{
					foreach (var feedback in currentfeeds)
					{
						AppendMessage(false, String.Format(this.FeedbackCreated,  feedback.DisplayName, feedback.Title));
					}
				}
				else
				{
					AppendMessage(false, "You have " + currentfeeds.Count.ToString() + " offline messages.");
				}
			});
		}

		private void AppClient_AllEvent(String name, String type, object info1, object info2, object info3)
		{
			if (name == "MYINFO")
			{
				// Whenever own info arrives, its AppearOffline value is copied into the setting
				// used for connecting.
				MyApp.AppClient.ConnectAppearOffline = MyApp.AppClient.MyInfo.AppearOffline;
			}

			if (name == "CONNECTION")
			{
			    // During a retry connection, no connection event produces a notice or a reconnect.
			    if (MyApp.AppClient.IsConnectedRetry())
			    {
				    return;
			    }

				if (type == "READY")
				{
				}
				else if (type == "CONNECTING")
				{
				}
                else if (type == "ANOTHERLOGIN")
                {
                    //server failed, not retry
                    AppendMessage(true, Localizer.Instance.GetString("UI_CONNECTION_" + type, this.ConsoleDisconnected));
				}
				else if (type == "DISCONNECT")
				{
				}
				else if (type == "REJECTED")
				{
					String message2 = Convert.ToString(info1);

					if (String.IsNullOrEmpty(message2))
					{
						// Falls back to the localized string keyed by the type, defaulting to
						// ConsoleDisconnected.
						message2 = Localizer.Instance.GetString("UI_CONNECTION_" + type, this.ConsoleDisconnected);
					}

					AppendMessage(true, message2);
				}
				else
				{
					// Any type not matched above schedules a reconnect one second later and
					// returns, skipping the remaining handlers.
					AsyncManager.SetTimeout(TimeSpan.FromSeconds(1), () => MyApp.AppClient.Connect());
					return;
				}
			}
			#region Event - CUSTOMER
			if (name == "CUSTOMER")
			{
			    var visitor = info1 as ChatCustomer;

			    if (visitor == null)
			    {
				    return;
			    }
			    
				if (SydeLio.Forms.IgnoreForm.IsIgnore(visitor))
				{
					return;
				}

				var visitor2 = info2 as ChatCustomer;

				// info2 is read as the visitor's earlier state, so the waiting notice appears only
				// on entering WAIT, not on every update while waiting.
				if (visitor.Status == "WAIT" && type != "REMOVED")
				{
					if (visitor2 == null || visitor2.Status != "WAIT")
					{
						AppendMessage(false, String.Format(Localizer.Instance.GetString("CS_MESSAGE_VISITORISWAITING"), visitor.DisplayName, visitor.CalcHostname()));
					}
				}

				if (type == "ADDED" && !MyApp.AppClient.IsConnectedInit())
				{
					// Announces a new visitor only outside the initial connection, with
					// AwayDuration under 60, activity within 15 s of BeginTime (10 s passes, 20 s
					// does not) and NotifyNewVisitor set to "True".
					if (visitor.AwayDuration < 60 && visitor.ActiveTime - visitor.BeginTime < TimeSpan.FromSeconds(15) && MyApp.AppClient.PriPropEquals("True", "NotifyNewVisitor"))
					{
					    var ipInfo = new IPInfo(visitor.IPAddress, visitor.IPData);
					    
						// Falls back to the raw IP address when the lookup gives no country or
						// city.
						var countryAndCity = visitor.IPAddress;

						if (!String.IsNullOrEmpty(ipInfo.CountryAndCity))
						{
							countryAndCity = ipInfo.CountryAndCity;
						}

						var message = String.Format(Localizer.Instance.GetString("CS_MESSAGE_NOTIFYNEWVISITOR"), countryAndCity);
						AppendMessage(true, message);

						MyUtility.PlaySound("visitor");
					}
				}
			}
			#endregion
			
			#region Event - USER
			if (name == "USER")
			{
			    var user2 = info1 as ChatUser;
		        if (user2 != null)
		        {
		            // Own account is excluded from online notices, while REMOVED is announced for
		            // any user.
		            if (type == "ADDED" && !MyApp.AppClient.IsConnectedInit() && !MyApp.AppClient.IsMyInfo(user2))
		            {
		                AppendMessage(true, String.Format(this.AgentOnline, user2.DisplayName));
		            }

		            if (type == "REMOVED")
		            {
		                AppendMessage(true, String.Format(this.AgentOffline, user2.DisplayName));
		            }
		        }
			}
			#endregion

			#region Event - ITEM
			if (name == "ITEM" && type == "ADDED")
			{
				// Direct cast, so an ITEM ADDED event whose info1 is not a ChatItem throws here.
				var item = (ChatItem)info1;

				#region Item - GOSESSION
				if (item.Type == "GOSESSION")
				{
					// Fixed argument positions; Args[6] equal to "1" selects the transfer prompt,
					// any other value the invite prompt.
					var guid = item.Args[1];
					var customerId = item.Args[2];
					var customerName = item.Args[3];
					var targetId = item.Args[4];
					var targetName = item.Args[5];
					var isTransfer = item.Args[6] == "1";
					var invitorName = item.Args[7];

					var visitor = MyApp.AppClient.FindCustomer(customerId);

					// Only the targeted agent is prompted, and only if the customer is known
					// locally.
					if (visitor != null && MyApp.AppClient.IsMyInfo(targetId))
					{
						if (isTransfer)
						{
							// The answer is sent to the server whether accepted or declined; on
							// accept the customer's chat tab is opened.
							MyApp.AsyncConfirm(String.Format(AgentTransfer, invitorName, customerName), "Transfer", delegate(Boolean accept) {
								MyApp.AppClient.AnswerGoSession(guid, accept);

								if (accept)
								{
									MyApp.ChatTabGroup.OpenCustomer(visitor, true);
								}
							});
						}
						else
						{
							MyApp.AsyncConfirm(String.Format(AgentInvite, invitorName, customerName), "Invite", delegate(Boolean accept) {
								MyApp.AppClient.AnswerGoSession(guid, accept);

								if (accept)
								{
									MyApp.ChatTabGroup.OpenCustomer(visitor, true);
								}
							});
						}
					}
				}
				#endregion
			}
			#endregion

			#region Event - FEEDBACK
			// New offline messages during the initial connection are batched; after it each one
			// gets its own balloon and sound.
			if (name == "FEEDBACK" && type == "NEW" && !_feedbackishistory && !MyApp.AppClient.IsConnectedRetry())
			{
				var feedback = (SupportFeedback)info1;

				if (MyApp.AppClient.IsConnectedInit())
				{
					AddInitFeedback(feedback);
				}
				else
				{
					AppendMessage(true, String.Format(this.FeedbackCreated, feedback.DisplayName, feedback.Title));
					MyApp.PlaySound("newemail");
				}
			}
			#endregion

			#region Event - RAWSTCMSG
			if (name == "RAWSTCMSG")
			{
				// Positional fields whose meaning depends on the event type.
				var cmsg = (string[])info1;
				#region CMSG - AGENT COMMANDS

				if (type == "LSAGENT_COMMAND")
				{
					ChatCustomer visitor;
					ChatUser agent;

					// For ACCEPTCUSTOMER and INVITECUSTOMER, cmsg[1] is the customer id and
					// cmsg[2] the outcome; for GOSESSION, cmsg[2] is the target agent id, cmsg[3]
					// the mode and cmsg[4] the initiator's name, inserted as is.
					switch (cmsg[0])
					{
						case "ACCEPTCUSTOMER":
							visitor = MyApp.AppClient.FindCustomer(cmsg[1]);

							if (visitor != null)
							{
								agent = MyApp.AppClient.FindUser(visitor.AgentUserId);

								if (agent != null)
								{
									if (cmsg[2] == "ACCEPT")
									{
										AppendMessage(true, String.Format(this.AgentAcceptCustomer, agent.DisplayName, visitor.DisplayName));
									}

									if (cmsg[2] == "REDIRECT")
									{
										AppendMessage(true, String.Format(this.CustomerRedirected, visitor.DisplayName));
									}
								}
							}

							break;
						case "INVITECUSTOMER":
							visitor = MyApp.AppClient.FindCustomer(cmsg[1]);

							if (visitor != null)
							{
								agent = MyApp.AppClient.FindUser(visitor.AgentUserId);

								if (agent != null)
								{
									if (cmsg[2] == "EXPIRED")
									{
										AppendMessage(true, String.Format(this.InviteCustomerExpired, visitor.DisplayName));
									}

									if (cmsg[2] == "INVALIDSTATUS")
									{
										AppendMessage(true, String.Format(this.InviteCustomerFailed, visitor.DisplayName));
									}
									
									if (cmsg[2] == "INVITE")
									{
										AppendMessage(true, String.Format(this.AgentInviteCustomer, agent.DisplayName, visitor.DisplayName));
									}
								}
							}

							break;
						case "GOSESSION":
							visitor = MyApp.AppClient.FindCustomer(cmsg[1]);
							agent = MyApp.AppClient.FindUser(cmsg[2]);

							if (visitor != null && agent != null)
							{
								if (cmsg[3] == "TRANSFER")
								{
									AppendMessage(true, String.Format(this.AgentTransferTo, cmsg[4], visitor.DisplayName, agent.DisplayName));
								}
								else
								{
									AppendMessage(true, String.Format(this.AgentInviteFor, cmsg[4], agent.DisplayName, visitor.DisplayName));
								}
							}

							break;
					}
				}

				#endregion

				#region CMSG - CUSTOMER RESPONSES

				if (type == "LSCUSTOMER_ACCEPTINVITE" || type == "LSCUSTOMER_REJECTINVITE")
				{
					var visitor = MyApp.AppClient.FindCustomer(cmsg[0]);

					if (visitor != null)
					{
						var agent = MyApp.AppClient.FindUser(visitor.AgentUserId);

						if (agent != null)
						{
							if (type == "LSCUSTOMER_ACCEPTINVITE")
							{
								AppendMessage(true, String.Format(this.CustomerAcceptInvite, visitor.DisplayName, agent.DisplayName));
								// Stores the acceptance time in the customer list's shared map,
								// keyed by the visitor's UserId.
								MyCustomerList.LastInviteTimeMap[visitor.UserId] = DateTime.Now;
								MyApp.PlaySound("online");
							}
							else
							{
								AppendMessage(true, String.Format(this.CustomerRejectInvite, visitor.DisplayName, agent.DisplayName));
							}
						}
					}
				}

				#endregion
			}
			#endregion

		}

		#region IConfirmProvider

		/// <summary>
		/// Queues the request and schedules NextDialog instead of showing it at once, so requests
		/// made while a dialog is open wait their turn.
		/// </summary>
		void IConfirmProvider.Confirm(String message, Action<Boolean> handler)
		{
			var item = new ConfirmItem();
			item.Message = message;
			item.Handler = handler;

			_items.Enqueue(item);

			AsyncManager.AddCallback(this.NextDialog);
		}

		private void NextDialog()
		{
			// Only one dialog at a time; OnConfirmClicked clears this slot before scheduling the
			// next one.
			if (_currentConfirm != null)
			{
				return;
			}

			// With nothing left to confirm, the list view is shown again.
			if (_items.Count == 0)
			{
				_ctrl.Visible = false;
				this.listView1.Visible = true;
				return;
			}

			_currentConfirm = _items.Dequeue();

			this.listView1.Visible = false;
			_ctrl.Visible = true;
			_ctrl.Message = _currentConfirm.Message;

			// If the main window is hidden or inactive, a balloon whose click shows the window
			// announces the question; otherwise the window just takes focus.
			if (!MyApp.MainForm.Visible || !MyUtility.IsActiveForm(MyApp.MainForm))
			{
				MyApp.ShowBalloonInfo(null, _currentConfirm.Message, delegate(Object b, EventArgs c)
				{
					MyApp.MainForm.Show();
				});
			}
			else
			{
				MyApp.MainForm.Focus();
			}
		}

		/// <summary>
		/// The current item is captured and the slot cleared before anything is scheduled, so the
		/// scheduled NextDialog can move on to the next queued request; the handler callback is
		/// added to AsyncManager before NextDialog.
		/// </summary>
		private void OnConfirmClicked(bool res)
		{
			var currentItem = _currentConfirm;

			_currentConfirm = null;

			AsyncManager.AddCallback(delegate()
			{
				currentItem.Handler(res);
			});

			AsyncManager.AddCallback(this.NextDialog);
		}

		#endregion
	}
}
