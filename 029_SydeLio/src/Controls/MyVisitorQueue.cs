/*
 * Shows the agent the visitors who are waiting for a chat, as HTML rows in a TableControl, and
 * keeps that list in step with the chat client. On load it subscribes to the client's CUSTOMER and
 * MYINFO events and rebuilds the list whenever the client connects. Each customer event adds,
 * refreshes or removes a row, filters by department when the LS_ShowAllCustomers setting asks for
 * it, and announces new arrivals with a balloon and a sound. Auto-accept and auto-invite rules
 * from the agent's private properties run on these events. A 20-second timer re-announces the
 * first visitor who has waited a minute or more.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;
using mshtml;
using SydeLio.Properties;
using SydeLio.Forms;


namespace SydeLio.Controls
{
	[ComVisible(true)]
	public partial class MyVisitorQueue : UserControl
	{
		/// <summary>
		/// Each row in this table is a VisitorRow. The row buttons' HTML calls
		/// window.external.Target.ItemCommand, and ExternalTarget is set to this control below.
		/// </summary>
		TableControl _tablecontrol;
		public string TextIgnored = "(Ignored)";
		/// <summary>
		/// Static, so every instance writes to the same map. Keys are UserIds compared
		/// case-insensitively, and each value is when that user's last WAIT event arrived here.
		/// </summary>
		public static Dictionary<string, DateTime> LastWaitTimeMap = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

		public MyVisitorQueue()
		{
			InitializeComponent();
			Localizer.Instance.Register(this);

			{
				var opt = new TableOption()
				 {
				 };
				_tablecontrol = new TableControl(opt);
				_tablecontrol.DisableSort();

				_tablecontrol.AddColumn("Name", Localizer.Instance.GetString("CS_COLUMN_NAME")).Compare = delegate(TableRow r1, TableRow r2)
				{
					var c1 = (VisitorRow)r1;
					var c2 = (VisitorRow)r2;
					return string.Compare(c1._cust.DisplayName, c2._cust.DisplayName);
				};

				_tablecontrol.AddColumn("Department", Localizer.Instance.GetString("CS_COLUMN_DEPARTMENT")).Compare = delegate(TableRow r1, TableRow r2)
				{
					var c1 = (VisitorRow)r1;
					var c2 = (VisitorRow)r2;
					return string.Compare(c1._cust.Department, c2._cust.Department);
				};

				// Sorts by BeginTime, so in ascending order the visitor who started earliest, and
				// so has waited longest, comes first.
				_tablecontrol.AddColumn("Duration", Localizer.Instance.GetString("CS_COLUMN_DURATION")).Compare = delegate(TableRow r1, TableRow r2)
				{
					var c1 = (VisitorRow)r1;
					var c2 = (VisitorRow)r2;
					return c1._cust.BeginTime.CompareTo(c2._cust.BeginTime);
				};

				_tablecontrol.Dock = DockStyle.Fill;
				_tablecontrol.ExternalTarget = this;
				this.Controls.Add(_tablecontrol);
				// Index 0 makes the table the last control docked, so its Fill takes only the
				// space left above the bottom-docked button panel.
				this.Controls.SetChildIndex(_tablecontrol, 0);
				_tablecontrol.ShowDetails = true;
				_tablecontrol.GetNoDataDiv().innerText = Localizer.Instance.GetString("CS_LABEL_EMPTYQUEUE");
			}
		}

		/// <summary>
		/// Scans every row for an exact, case-sensitive UserId match and runs the named command for
		/// each match. An unknown command or an id with no row does nothing.
		/// </summary>
		public void ItemCommand(string custid, string cmdname)
		{
			foreach (VisitorRow row in _tablecontrol.GetRows())
			{
				if (row._cust.UserId == custid)
				{
					switch (cmdname)
					{
						case "accept":
							MyApp.DoAcceptCustomer(custid);
							break;
						case "details":
							// The dialog is modal over the hosting form and is disposed when it
							// closes.
							using (var dlg = new CustomerDetailsForm(row._cust))
							{
								dlg.Owner = this.FindForm();
								dlg.StartPosition = FormStartPosition.CenterScreen;
								dlg.ShowDialog();
							}
							break;
						case "block":
							{
								// The ban page is loaded through LoginToSubsiteUrl in a plain
								// modal form, and the window title shows the visitor's IP address.
								var f = new Form
								{
									StartPosition = FormStartPosition.CenterParent,
									Width = 600,
									Height = 400,
								};
								var browser = new WebBrowser();
								browser.Dock = DockStyle.Fill;
								f.Controls.Add(browser);
								browser.Navigate(MyApp.LoginToSubsiteUrl("/webconsole/dialogs/aspx/ban.aspx?userid=" + row._cust.UserId));
								f.Text = "Ban " + row._cust.IPAddress;
								f.ShowDialog(this);
							}
							break;
					}
				}
			}
		}

		private void MyVisitorQueue_Load(object sender, EventArgs e)
		{
			MyApp.AppClient.Connected += AppClient_Connected;
			MyApp.AppClient.AttachChatEvent("CUSTOMER", AppClient_Event_Customer);
			MyApp.AppClient.AttachChatEvent("MYINFO", AppClient_Event_MyInfo);

			// Unsubscribing on Disposed keeps the client from calling handlers on a control that
			// no longer exists.
			this.Disposed += delegate
			{
				MyApp.AppClient.Connected -= AppClient_Connected;
				MyApp.AppClient.DetachChatEvent("CUSTOMER", AppClient_Event_Customer);
				MyApp.AppClient.DetachChatEvent("MYINFO", AppClient_Event_MyInfo);
			};

			// Connected may already have fired before this control loaded, so the list is filled
			// here directly.
			if (MyApp.AppClient.IsConnected())
			{
				this.AppClient_Connected(sender, e);
			}
		}

		void AppClient_Connected(object sender, EventArgs e)
		{
			// Replays every WAIT or VISIT customer as an ADDED event. VISIT customers only reach
			// the auto-invite logic; the handler never gives them a row.
			_tablecontrol.ClearRows();
			foreach (ChatCustomer cust in MyApp.AppClient.Customers)
			{
				if (cust.Status == "WAIT")
				{
					this.AppClient_Event_Customer("CUSTOMER", "ADDED", cust, null, null);
				}
				if (cust.Status == "VISIT")
				{
					this.AppClient_Event_Customer("CUSTOMER", "ADDED", cust, null, null);
				}
			}

			this.buttonAcceptFirst.Enabled = (_tablecontrol.RowCount > 0);
		}

		/// <summary>
		/// Splits parts on |, comma, /, CR and LF, then trims and lowercases each piece and skips
		/// empty pieces. With matchword the text must equal a piece; otherwise it only needs to
		/// contain one. Example: parts "foo, Bar|" with text "BAR" and matchword true gives the
		/// pieces "foo" and "bar", so it returns true.
		/// </summary>
		static bool IsMatch(string parts, string text, bool matchword)
		{
			if (string.IsNullOrEmpty(parts)) return false;
			if (string.IsNullOrEmpty(text)) return false;

			text = text.ToLower();

			var arr = parts.Split('|', ',', '/', '\r', '\n');
			foreach (var item in arr)
			{
				var a = item.Trim().ToLower();
				if (a.Length > 0)
				{
					if (matchword)
					{
						if (text.Equals(a))
						{
							return true;
						}
					}
					else
					{
						if (text.Contains(a))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		void AppClient_Event_MyInfo(string name, string type, object info1, object info2, object info3)
		{
		}

		void AppClient_Event_Customer(string name, string type, object info1, object info2, object info3)
		{
			var cust = info1 as ChatCustomer;
			if (cust == null) return;

			// A VISIT customer goes to auto-invite and then falls through to the else branch
			// below, which removes any row with that UserId.
			if (cust.Status == "VISIT")
			{
				AutoInviteOrAccept(type, cust);
			}

			if (cust.Status == "WAIT" && type != "REMOVED")
			{
				// Until department XML has arrived, WAIT customers are neither recorded nor shown.
				if (string.IsNullOrEmpty(MyApp.AppClient.LastDepartmentXml)) return;

				LastWaitTimeMap[cust.UserId] = DateTime.Now;

				// An existing row is refreshed in place and gets the auto rules for this event
				// type. It returns before the balloon and sound, which play only for new rows.
				foreach (TableRow row in _tablecontrol.Rows)
				{
					var myrow = row as VisitorRow;
					if (string.Equals(myrow._cust.UserId, cust.UserId, StringComparison.InvariantCultureIgnoreCase))
					{
						myrow._cust = cust;
						myrow.UpdateAll();

						AutoInviteOrAccept(type, cust);

						return;
					}
				}

				var showall = MyApp.AppClient.GetProperty("LS_ShowAllCustomers");
				// In False or Strict mode, a customer with a department is admitted only when the
				// XML lists this agent's UserId under a department of that name, compared
				// case-insensitively. Customers with no department are always admitted, and any
				// other setting value admits everyone.
				if (showall == "False" || showall == "Strict")
				{
					if (!string.IsNullOrEmpty(cust.Department))
					{
						var admit = false;

						var xdoc = new XmlDocument();
						xdoc.LoadXml(MyApp.AppClient.LastDepartmentXml);
						foreach (XmlElement xdept in xdoc.DocumentElement.SelectNodes("department"))
						{
							if (string.Equals(xdept.GetAttribute("name"), cust.Department, StringComparison.OrdinalIgnoreCase))
							{
								foreach (XmlElement xagent in xdept.SelectNodes("agent"))
								{
									if (string.Equals(xagent.GetAttribute("userid"), MyApp.AppClient.MyInfo.UserId, StringComparison.OrdinalIgnoreCase))
									{
										admit = true;
									}
								}
							}
						}

						if (admit == false)
						{
							return;
						}
					}
				}

				_tablecontrol.AddRow(new VisitorRow(cust), true);

				this.buttonAcceptFirst.Enabled = true;

				// Ignored customers still get a row, but no auto action, balloon or sound.
				if (IgnoreForm.IsIgnore(cust)) return;


				AutoInviteOrAccept(type, cust);

				{
					// Defaults to 10000 unless BalloonTimeoutWaiting is set. A non-numeric value
					// makes int.Parse throw.
					var s = 10000;
					var sstr = MyApp.AppClient.MyInfo.PrivateProperties["BalloonTimeoutWaiting"];
					if (!string.IsNullOrEmpty(sstr))
					{
						s = int.Parse(sstr);
					}

					MyApp.ShowBalloonInfo(s, cust.CalcHostname(), string.Format(Localizer.Instance.GetString("CS_MESSAGE_VISITORISWAITING"), cust.DisplayName, cust.CalcHostname()), delegate
					{
						MyApp.MainForm.Show();
						MyApp.MainForm.Focus();
					});
					MyApp.SetBalloonIconName("request");
					// The button's closure captures this customer, so Accept targets the visitor
					// announced, not the first row.
					MyApp.SetBalloonButton("Accept", delegate
					{
						MyApp.MainForm.Show();
						MyApp.MainForm.Focus();
						MyApp.DoAcceptCustomer(cust.UserId);
					});
					MyApp.PlaySound("ring");
				}
			}
			else
			{
				// Handles removals and any non-WAIT status by dropping the matching row, compared
				// case-insensitively, and then updating the Accept First button.
				foreach (TableRow row in _tablecontrol.Rows)
				{
					VisitorRow myrow = (VisitorRow)row;
					if (string.Equals(myrow._cust.UserId, cust.UserId, StringComparison.InvariantCultureIgnoreCase))
					{
						_tablecontrol.RemoveRow(row);
						this.buttonAcceptFirst.Enabled = _tablecontrol.RowCount > 0;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Picks the AutoAccept prefix for WAIT or AutoInvite for VISIT and returns for any other
		/// status. Settings are then read as prefix plus a suffix, such as AutoAcceptUsernames.
		/// When the OnlineReady setting is "True", nothing happens unless the agent is ONLINE.
		/// </summary>
		static void AutoInviteOrAccept(string type, ChatCustomer cust)
		{
			if (IgnoreForm.IsIgnore(cust))
			{
				return;
			}

			var dict = MyApp.AppClient.MyInfo.PrivateProperties;

			string prefix = null;
			if (cust.Status == "WAIT") prefix = "AutoAccept";
			if (cust.Status == "VISIT") prefix = "AutoInvite";
			if (prefix == null) return;

			if ((dict[prefix + "OnlineReady"] == "True") && MyApp.AppClient.MyInfo.OnlineStatus != "ONLINE")
			{
				return;
			}


			// On ADDED, Usernames must equal the UserName or DisplayName exactly, while the URL
			// and referrer keywords match as substrings. The first rule that matches is enough.
			if (type == "ADDED")
			{
				var match = false;
				if (IsMatch(dict[prefix + "Usernames"], cust.UserName, true))
				{
					match = true;
				}
				else if (IsMatch(dict[prefix + "Usernames"], cust.DisplayName, true))
				{
					match = true;
				}
				else if (IsMatch(dict[prefix + "UrlKeywords"], cust.Url, false))
				{
					match = true;
				}
				else if (IsMatch(dict[prefix + "RefKeywords"], cust.Referrer, false))
				{
					match = true;
				}

				if (match == true)
				{
					if (MyApp.CanHandleMoreCustomer())
					{
						if (cust.Status == "WAIT")
						{
							MyApp.DoAcceptCustomer(cust.UserId);
						}
						if (cust.Status == "VISIT")
						{
							MyApp.DoInviteCustomer(cust.UserId, false);
						}
					}
				}
			}
			else if (type == "UPDATED")
			{
				// On UPDATED the action fires once the wait exceeds a positive Seconds value.
				// Example: AutoAcceptSeconds "30" with BeginTime 45 s ago gives 45 > 30, so the
				// visitor is accepted if CanHandleMoreCustomer allows it. A non-numeric or zero
				// value disables this rule.
				var ssec = dict[prefix + "Seconds"];
				int sec;

				if (int.TryParse(ssec, out sec) == true)
				{
					if (sec > 0)
					{
						if (DateTime.Now - cust.BeginTime > TimeSpan.FromSeconds(sec))
						{
							if (MyApp.CanHandleMoreCustomer())
							{
								if (cust.Status == "WAIT")
								{
									MyApp.DoAcceptCustomer(cust.UserId);
								}
								if (cust.Status == "VISIT")
								{
									MyApp.DoInviteCustomer(cust.UserId, false);
								}
							}
						}
					}
				}
			}
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Accepts the first row in table order that is not ignored, and does nothing if every row
		/// is ignored or the table is empty.
		/// </summary>
		private void buttonAcceptFirst_Click(object sender, EventArgs e)
		{
			foreach (VisitorRow row in _tablecontrol.Rows)
			{
				if (IgnoreForm.IsIgnore(row._cust))
				{
					continue;
				}
				MyApp.DoAcceptCustomer(row._cust.UserId);
				return;
			}
		}

		private void buttonAutoOption_Click(object sender, EventArgs e)
		{
			using (var form = new OptionsForm())
			{
				// The tab switch is queued before ShowDialog, which blocks this method until the
				// dialog closes.
				AsyncManager.AddCallback(delegate
				{
					form.SetTabPageIndex("queue");
				});
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Only the first non-ignored visitor waiting 60 s or more is announced on each tick,
		/// because the loop breaks after one balloon. Example: a visitor who began 75 s ago is
		/// reported with 75 seconds.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			foreach (VisitorRow row in _tablecontrol.Rows)
			{
				var cust = row._cust;
				if (IgnoreForm.IsIgnore(cust))
				{
					continue;
				}

				var d = DateTime.Now - cust.BeginTime;
				if (d.TotalSeconds >= 60)
				{
					MyApp.ShowBalloonInfo(cust.CalcHostname(), string.Format(Localizer.Instance.GetString("CS_MESSAGE_VISITORWAITFORSEC"), cust.DisplayName, Math.Floor(d.TotalSeconds)), delegate
					{
						MyApp.MainForm.Show();
						MyApp.MainForm.Focus();
					});
					MyApp.SetBalloonIconName("request");
					MyApp.SetBalloonButton("Accept", delegate
					{
						MyApp.MainForm.Show();
						MyApp.MainForm.Focus();
						MyApp.DoAcceptCustomer(cust.UserId);
					});
					MyApp.PlaySound("ring");
					break;
				}
			}
		}

		class VisitorRow : TableRow
		{
			/// <summary>
			/// This field is replaced in place when an UPDATED event arrives for the same UserId.
			/// </summary>
			public ChatCustomer _cust;
			public VisitorRow(ChatCustomer cust)
			{
				_cust = cust;
			}

			public override string GetCellHTML(string column, HTMLTableCell cell)
			{
				switch (column)
				{
					case "Name": return MyUtility.HtmlEncode(_cust.DisplayName);
					case "Department": return MyUtility.HtmlEncode(_cust.Department);
					case "Duration":
						{
							// Whole minutes are floored and not wrapped at an hour, and seconds
							// are padded to two digits. Example: 125 s gives "02:05", and 65 min 3
							// s gives "65:03".
							var t = (DateTime.Now - _cust.BeginTime);
							var s =
								Math.Floor(t.TotalMinutes).ToString().PadLeft(2, '0') + ":" +
								t.Seconds.ToString().PadLeft(2, '0');
							return s;
						}
				}
				return "";
			}

			public override string GetDetailHTML()
			{
				var style = "";

				style += "<table border=0 cellspacing=0 cellpadding=1 class='detailurltable' style='width:100%;margin-top:3px;'>";
				style += "<colgroup><col style='width:50px;'/><col style='width:10px;text-align:center'/><col/></colgroup>";

				var location = "";
				// The location row appears only when IP data exists. City and region are prefixed
				// to the country, and region is used only when a city is present. Example: City
				// "Paris", empty region, country "France" gives "Paris,France".
				var ipdata = _cust.IPData;
				if (ipdata != null)
				{
					var code = ipdata.CountryCode;
					var loc = ipdata.CountryName;
					if (!string.IsNullOrEmpty(ipdata.City))
					{
						if (!string.IsNullOrEmpty(ipdata.RegionName))
						{
							loc = ipdata.RegionName + "," + loc;
						}
						loc = ipdata.City + "," + loc;
					}
					location = MyUtility.HtmlEncode(loc);
					if (!string.IsNullOrEmpty(code))
					{
						// The flag image comes from the main site, named by the escaped, encoded
						// country code.
						location = "<img src='" + MyApp.GetMainSiteUrlBase() + "/images/flags/" + MyUtility.HtmlEncode(Uri.EscapeDataString(code)) + ".png' style='width:16px;height:11px;margin-bottom:-1px;margin-right:4px;' />" + MyUtility.HtmlEncode(loc);
					}
					style += "<tr><td>" + Localizer.Instance.GetString("CS_COLUMN_LOCATION") + "</td><td>:</td><td>" + location + "</td></tr>";
				}
				style += "<tr><td>" + Localizer.Instance.GetString("CS_COLUMN_QUESTION") + "</td><td>:</td><td>" + MyUtility.HtmlEncode(_cust.Question, true) + "</td></tr>";

				var linkimageurl = MyApp.GetMainSiteUrlBase() + "/images/link.gif";
				// The href goes through SafeHref, and the visible text is the encoded hostname
				// rather than the full URL.
				style += string.Format("<tr><td>URL</td><td>:</td><td><a style='color:black;text-decoration:none;background-repeat:no-repeat;background-position:0% 50% ;background-image:url(" + linkimageurl + ");padding-left:16px;' title='View this link' href='{0}' target=_blank>{1}</a></nobr></td></tr>", MyUtility.SafeHref(_cust.Url), MyUtility.HtmlEncode(_cust.CalcHostname()));

				if (!string.IsNullOrEmpty(_cust.Referrer))
				{
					style += string.Format("<tr><td>REF</td><td>:</td><td><a style='color:black;text-decoration:none;background-repeat:no-repeat;background-position:0% 50% ;background-image:url(" + linkimageurl + ");padding-left:16px;' title='View this link' href='{0}' target=_blank>{1}</a></nobr></td></tr>", MyUtility.SafeHref(_cust.Referrer), MyUtility.HtmlEncode(_cust.CalcReferrerHostname()));
				}

				if (!string.IsNullOrEmpty(_cust.CustomData))
				{
					style += MyUtility.JsonToTableRow(_cust.CustomData);
				}

				style += "</table>";

				// All three buttons are always built enabled, and each one triggers ItemCommand
				// with its command name.
				style += AddDetailButton(true, "accept", Localizer.Instance.GetString("CS_MENU_ACCEPT"), "agent_chat.png");
				style += AddDetailButton(true, "details", Localizer.Instance.GetString("CS_MENU_DETAILS"), "profile.gif");
				style += AddDetailButton(true, "block", Localizer.Instance.GetString("CS_MENU_BAN"), "ban.png");
				return style;
			}

			string AddDetailButton(bool enabled, string cmdname, string cmdtext, string cmdimage)
			{
				// The UserId is HTML-encoded into the onclick call, so ItemCommand receives it
				// back as the string that is compared against row ids.
				return "<button class='small' " + (enabled ? "" : "disabled") + " onclick=\"window.external.Target.ItemCommand('" + MyUtility.HtmlEncode(_cust.UserId) + "','" + cmdname + "')\"><img src='" + MyApp.GetMainSiteUrlBase() + "/images/" + cmdimage + "' />" + MyUtility.HtmlEncode(cmdtext) + "</button>";
			}
		}
	}
}
