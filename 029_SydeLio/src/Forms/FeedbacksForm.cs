/*
 * Lists support offline messages in an HTML-based table control, one FeedbackRow per
 * SupportFeedback, with sortable Time, Name, Email, Title and CommentBy columns. Rows are seeded
 * from MyApp.AppClient.Feedbacks on load, then kept current by FEEDBACK and FEEDBACKHISTORY chat
 * events that add, replace, remove or clear rows. Toolbar buttons send read or delete requests for
 * every row through AppClient. Buttons inside each row's detail HTML call back into ItemCommand
 * through window.external, which works because the form is ComVisible and set as the table's
 * ExternalTarget. The search box hides rows whose fields don't contain the typed text, after a
 * short timeout.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Media;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using mshtml;
using SydeLio.Controls;
using Microsoft.Win32;
using System.Diagnostics;

namespace SydeLio.Forms
{
	[ComVisible(true)]
	public partial class FeedbacksForm : Form
	{
		/// <summary>
		/// Built in the constructor; its Rows collection is the single list every handler walks to
		/// find a feedback by id.
		/// </summary>
		private TableControl _tablecontrol = null;
		/// <summary>
		/// True while a search pass is scheduled, so a burst of keystrokes leads to one filtering
		/// pass instead of one per key.
		/// </summary>
		private bool textchanging = false;

		/// <summary>
		/// Public message texts shown by the toolbar handlers in their alert and confirmation
		/// boxes.
		/// </summary>
		public String OnlyAdminCanDelete = "Only administrator can delete the offline messages.";
		public String AreYouSureDelete = "Are you sure you want to delete this offline message?";
		public String AreYouSureReadAll = "Are you sure you want to mark all offline messages as read?";
		public String AreYouSureDeleteAll = "Are you sure you want to delete all offline messages?";

		/// <summary>
		/// Each AddColumn key ("Time", "Name", ...) must match a case label in
		/// FeedbackRow.GetCellHTML, or that column's cells render empty.
		/// </summary>
		public FeedbacksForm()
		{
			InitializeComponent();
			Localizer.Instance.Register(this);

			var options = new TableOption();

			_tablecontrol = new TableControl(options);
			// Header text comes from the localizer; the key stays fixed and is what rows switch
			// on.
			TableColumn headtime = _tablecontrol.AddColumn("Time", Localizer.Instance.GetString("CS_COLUMN_TIME"));
			((DispHTMLTableCell)(headtime._headercell)).style.cssText += "width:116px";
			// Every Compare delegate casts both rows to FeedbackRow, so only FeedbackRow instances
			// may be added to this table.
			headtime.Compare = (r1, r2) =>
			{
				FeedbackRow row1 = (FeedbackRow)r1;
				FeedbackRow row2 = (FeedbackRow)r2;
				return row1._feedback.FbTime.CompareTo(row2._feedback.FbTime);
			};
			TableColumn headname = _tablecontrol.AddColumn("Name", Localizer.Instance.GetString("CS_COLUMN_NAME"));
			((DispHTMLTableCell)(headname._headercell)).style.cssText += "min-width:126px";
			headname.Compare = (r1, r2) =>
			{
				FeedbackRow row1 = (FeedbackRow)r1;
				FeedbackRow row2 = (FeedbackRow)r2;

				// Instance CompareTo needs a non-null DisplayName on the first row; Title and
				// CommentBy below use static string.Compare, which orders null before any string.
				return row1._feedback.DisplayName.CompareTo(row2._feedback.DisplayName);
			};
			TableColumn heademail = _tablecontrol.AddColumn("Email", Localizer.Instance.GetString("CS_COLUMN_EMAIL"));
			((DispHTMLTableCell)(heademail._headercell)).style.cssText += "min-width:136px";
			heademail.Compare = (r1, r2) =>
			{
				FeedbackRow row1 = (FeedbackRow)r1;
				FeedbackRow row2 = (FeedbackRow)r2;
				return row1._feedback.Email.CompareTo(row2._feedback.Email);
			};
			var headtitle = _tablecontrol.AddColumn("Title", Localizer.Instance.GetString("CS_COLUMN_SUBJECT"));
			headtitle.Compare = (r1, r2) =>
			{
				FeedbackRow row1 = (FeedbackRow)r1;
				FeedbackRow row2 = (FeedbackRow)r2;

				return string.Compare(row1._feedback.Title, row2._feedback.Title);
			};
			// This column shows CommentBy under the read-column header: a filled CommentBy marks
			// the message as handled.
			var headcommentby = _tablecontrol.AddColumn("CommentBy", Localizer.Instance.GetString("CS_COLUMN_READ"));
			headcommentby.Compare = (r1, r2) =>
			{
				FeedbackRow row1 = (FeedbackRow)r1;
				FeedbackRow row2 = (FeedbackRow)r2;

				return string.Compare(row1._feedback.CommentBy, row2._feedback.CommentBy);
			};
			_tablecontrol.Dock = DockStyle.Fill;
			// Lets script inside the table reach this form's public members as
			// window.external.Target; AddDetailButton's onclick relies on this.
			_tablecontrol.ExternalTarget = this;

			this.Controls.Add(_tablecontrol);
			// Index 0 puts the table at the front of the z-order, so it is docked last and its
			// Fill takes the area left below the top-docked toolbar.
			this.Controls.SetChildIndex(_tablecontrol, 0);
		}

		/// <summary>
		/// Called from the detail HTML with the id as text; int.Parse throws on a non-numeric id.
		/// Only requests are sent here; the table changes once AppClient raises the matching
		/// FEEDBACK event.
		/// </summary>
		public void ItemCommand(string feedbackid, string cmdname)
		{
			int fid = int.Parse(feedbackid);
			foreach(FeedbackRow row in _tablecontrol.Rows)
			{
				if (row._feedback.FeedbackId == fid)
				{
					switch (cmdname)
					{
						case "setread":
							// Marking read is done by setting an empty comment, which the server
							// side records against the current user.
							MyApp.AppClient.SetFeedbackComment(row._feedback.FeedbackId, "");
							break;
						case "delete":
							if (MyApp.Confirm(this, Localizer.Instance.GetString("CS_MESSAGE_DELETEFEEDBACK"), Localizer.Instance.GetString("CS_TITLE_CONFIRM")))
							{
								MyApp.AppClient.DeleteFeedback(row._feedback.FeedbackId);
							}
							break;
						case "mailto":
							// Reply template: greeting, a blank line to type in, a separator, then
							// the quoted message; for name "Ann" and content "Hi" it reads "Dear
							// Ann,", blank lines, "--------", "Ann:", "Hi".
							string body =
							"Dear " + row._feedback.DisplayName + ",\r\n\r\n" +
							"\r\n--------\r\n" +
							row._feedback.DisplayName + ":\r\n" + row._feedback.Content;
							// Subject and body are URL-encoded so characters such as &, ? and line
							// breaks survive inside the mailto URI handed to the shell.
							System.Diagnostics.Process.Start("mailto:" + row._feedback.Email +
								"?subject=RE:" + MyUtility.UrlEncode(row._feedback.Title) +
								"&body=" + MyUtility.UrlEncode(body));
							break;
							
					}
				}
			}
		}

		   private void FeedbacksForm_Load(object sender, EventArgs e)
        {
			// Both event names go to one handler; the Disposed lambda detaches with new delegates
			// of the same target and method, which compare equal to the attached ones.
			MyApp.AppClient.AttachChatEvent("FEEDBACK", new ChatEventHandler(AppClient_AllEvent));
			MyApp.AppClient.AttachChatEvent("FEEDBACKHISTORY", new ChatEventHandler(AppClient_AllEvent));
            this.Disposed += (o1, e1) =>
            {
				MyApp.AppClient.DetachChatEvent("FEEDBACK", new ChatEventHandler(AppClient_AllEvent));
				MyApp.AppClient.DetachChatEvent("FEEDBACKHISTORY", new ChatEventHandler(AppClient_AllEvent));
            };
			foreach (var m in MyApp.AppClient.Feedbacks)
			{
				InsertFeedback(m);
			}
        }

		private void InsertFeedback(SupportFeedback feedback)
		{
			// Every insertion path (load, live NEW, history NEW) goes through here.
			this._tablecontrol.AddRow(new FeedbackRow(feedback), true);
		}

		   private static void SetItem(SupportFeedback feedback, ListViewItem item)
        {
            item.SubItems.Clear();
			item.Tag = feedback;
            item.Text = feedback.FbTime.ToString(@"MM-dd HH:mm");
			item.SubItems.Add(feedback.DisplayName);
            item.SubItems.Add(feedback.Email);
			item.SubItems.Add(feedback.Title);
			if (string.IsNullOrEmpty(feedback.CommentBy))
			{
				item.SubItems.Add("");
			}
			else if (string.IsNullOrEmpty(feedback.Comment))
			{
				item.SubItems.Add(feedback.CommentBy);
			}
			else
			{
				item.SubItems.Add(feedback.CommentBy + " - " + feedback.Comment);
			}
            item.SubItems.Add(feedback.Platform+"/"+feedback.Browser+"/"+feedback.Culture);
            item.SubItems.Add(feedback.IPAddress);

            if (feedback.IPData != null)
            {
                item.SubItems.Add(feedback.IPData.City + "," + feedback.IPData.CountryCode);
          
            }
            else
            {
                item.SubItems.Add("");
            }
			item.SubItems.Add(feedback.PageUrl);
			item.SubItems.Add(feedback.Referrer);
     
        }

		/// <summary>
		/// Dispatches on event name and type; info1 carries the SupportFeedback, info2 and info3
		/// are not read. Each pair of tests is exclusive, so at most one branch runs per event.
		/// </summary>
		private void AppClient_AllEvent(string name, string type, object info1, object info2, object info3)
		{
			if (name == "FEEDBACK" && type=="NEW")
			{
				SupportFeedback newfeedback = (SupportFeedback)info1;
				InsertFeedback(newfeedback);
			}
			if (name == "FEEDBACK" && type == "UPDATE")
			{
				SupportFeedback newfeedback = (SupportFeedback)info1;
				// UPDATE swaps in the new feedback object and re-renders; every row with that id
				// is refreshed.
				foreach (FeedbackRow row in _tablecontrol.Rows)
				{
					if (row._feedback.FeedbackId == newfeedback.FeedbackId)
					{
						row._feedback = newfeedback;
						row.UpdateAll();
					}
				}
			}
			if (name == "FEEDBACK" && type == "DELETE")
			{
				SupportFeedback del = (SupportFeedback)info1;
				// DELETE removes the first matching row and stops, so the loop does not keep
				// enumerating Rows after it has changed.
				foreach (FeedbackRow row in _tablecontrol.Rows)
				{
					if (row._feedback.FeedbackId == del.FeedbackId)
					{
						_tablecontrol.RemoveRow(row);
						break;
					}
				}
			}
			// History loading starts with START, which empties the table; its NEW events then
			// refill it through the same insert path.
			if (name == "FEEDBACKHISTORY" && type == "START")
			{
				_tablecontrol.ClearRows();
			}
			if (name == "FEEDBACKHISTORY" && type == "NEW")
			{
				SupportFeedback newfeedback = (SupportFeedback)info1;
				InsertFeedback(newfeedback);
			}
		}

        private void toolStripButtonHistory_Click(object sender, EventArgs e)
        {
            // Rows are not touched here; the history arrives through FEEDBACKHISTORY events
            // handled in AppClient_AllEvent.
            MyApp.AppClient.LoadFeedbackHistory();
        }

        private void readallToolStripButton_Click(object sender, EventArgs e)
        {
            // Sends a read request for every row in the table, including rows hidden by the search
            // filter.
            if (MyApp.Confirm(this,AreYouSureReadAll,"Delete"))
            {
				foreach (FeedbackRow row in _tablecontrol.Rows)
                {
					MyApp.AppClient.SetFeedbackComment(row._feedback.FeedbackId, "");
                }
            }
        }

        private void deleteallToolStripButton_Click(object sender, EventArgs e)
        {
            // Non-admins only get an alert; no delete request is sent.
            if (MyApp.AppClient.MyInfo.IsAdmin == false)
            {
                MyApp.Alert(this, OnlyAdminCanDelete, "Delete");
              return;
            }
            if (MyApp.Confirm(this,AreYouSureDeleteAll, "Delete"))
            {
				// Deletes every row, hidden or visible; rows disappear as each DELETE event
				// arrives.
				foreach (FeedbackRow row in _tablecontrol.Rows)
				{
					MyApp.AppClient.DeleteFeedback(row._feedback.FeedbackId);
				}
            }
        }

        /// <summary>
        /// First keystroke schedules a 10 ms pass; later TextChanged events before it runs return
        /// at once. The pass reads the box's current text, so the latest keystrokes still count.
        /// </summary>
        private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
        {
			if (textchanging == true) return;
			textchanging = true;
			MyUtility.SetTimeout(10, (o1, e1) =>
			{
				textchanging = false;
				// Trimmed and lowered, e.g. "  Bob " becomes "bob"; an empty result shows every
				// row.
				string searchkeyword = toolStripTextBox1.Text.Trim().ToLower();
				foreach (FeedbackRow row in _tablecontrol.Rows)
				{
					if (searchkeyword.Length == 0)
					{
						row.Visible = true;
					}
					else if (row.Match(searchkeyword))
					{
						row.Visible = true;
					}
					else
					{
						row.Visible = false;
					}
				}
			});
        }

		/// <summary>
		/// Table row bound to one SupportFeedback; _feedback is replaced in place when an UPDATE
		/// event arrives.
		/// </summary>
		private class FeedbackRow : TableRow
		{
			public SupportFeedback _feedback;
			public FeedbackRow(SupportFeedback feedback)
			{
				_feedback = feedback;
			}
			/// <summary>
			/// Case-insensitive substring search over text, network, page, client and location
			/// fields. DisplayName, Email and IPAddress are searched without a null check, so they
			/// must be set.
			/// </summary>
			public bool Match(string keywordlower)
			{
				if (_feedback.DisplayName.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Email.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Title != null && _feedback.Title.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Content != null && _feedback.Content.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.IPAddress.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.PageUrl != null && _feedback.PageUrl.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.PageTitle != null && _feedback.PageTitle.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Referrer != null && _feedback.Referrer.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.CustomData != null && _feedback.CustomData.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Culture != null && _feedback.Culture.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Platform != null && _feedback.Platform.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Browser != null && _feedback.Browser.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				if (_feedback.Comment != null && _feedback.Comment.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;

				if (_feedback.IPData != null)
				{
					if (_feedback.IPData.CountryName != null && _feedback.IPData.CountryName.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
					if (_feedback.IPData.City != null && _feedback.IPData.City.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
					if (_feedback.IPData.RegionName != null && _feedback.IPData.RegionName.IndexOf(keywordlower, StringComparison.OrdinalIgnoreCase) != -1) return true;
				}
				return false;
			}
			/// <summary>
			/// Maps a column key to cell HTML; user text is HTML-encoded, the time uses full date
			/// and seconds, and an unknown key yields an empty cell.
			/// </summary>
			public override string GetCellHTML(string column, HTMLTableCell cell)
			{
				switch (column)
				{
					case "Time":
						return _feedback.FbTime.ToString("yyyy-MM-dd HH:mm:ss");
					case "Name":
						return GetNameHTML();
					case "Email":
						return MyUtility.HtmlEncode(_feedback.Email);
					case "Title":
						return MyUtility.HtmlEncode(_feedback.Title);
					case "CommentBy":
						return MyUtility.HtmlEncode(_feedback.CommentBy);
					case "URL":
						return MyUtility.HtmlEncode(_feedback.PageUrl);
				}
				return "";
			}
			/// <summary>
			/// For OAuth users, builds a website icon floated right, an avatar only when a
			/// non-default URL exists, the encoded name, and a homepage link through SafeHref; nobr
			/// keeps it on one line. Others get the plain encoded name.
			/// </summary>
			private string GetNameHTML()
			{
				if (!string.IsNullOrEmpty(_feedback.OAuthInfo))
				{
					string icon = "<img src='" + MyApp.GetMainSiteUrlBase() + "/images/icon_" + MyUtility.HtmlEncode(_feedback.OAuthWebsite) + ".png' style='width:16px;height:16px;float:right'/>";
					string avatar = string.Empty;
					if (!string.IsNullOrEmpty(_feedback.OAuthAvatarUrl) && !_feedback.OAuthAvatarIsDefault)
					{
						avatar = "<img src='" + MyUtility.HtmlEncode(_feedback.OAuthAvatarUrl) + "' style='width:16px;height:16px;'/>";
					}
					string pagelink = string.Empty;
					if (!string.IsNullOrEmpty(_feedback.OAuthHomePage))
					{
						pagelink = "<a href='" + MyUtility.SafeHref(_feedback.OAuthHomePage) + "' target='_blank'><img src='" + MyApp.GetMainSiteUrlBase() + "/images/link.gif' style='vertical-align:baseline;padding-left:2px;padding-bottom:2px' /></a>";
					}
					string newname = icon + avatar + "<span style='display:inline-block;vertical-align:top;line-height:17px;'>" + MyUtility.HtmlEncode(_feedback.DisplayName) + "</span>" + pagelink;
					return "<nobr>" + newname + "</nobr>";

				}
				else
				{
					return MyUtility.HtmlEncode(_feedback.DisplayName);
				}
			}
			/// <summary>
			/// Builds the expanded view: a button bar, the message content, then a
			/// label/colon/value table of location, page, URLs and custom data.
			/// </summary>
			public override string GetDetailHTML()
			{
				string complete = "";
				complete += "<div style='padding:2px;'>";
				// True when no one has commented yet, i.e. the message is unread, which is when
				// "mark read" is enabled.
				bool commentby = string.IsNullOrEmpty(_feedback.CommentBy);
				complete += AddDetailButton(commentby, "setread", Localizer.Instance.GetString("CS_MENU_MARKREAD"), "checkmark.png");
				// Delete is enabled only for admins; the mailto button is always enabled and
				// labelled with the sender's email.
				complete += AddDetailButton(MyApp.AppClient.MyInfo.IsAdmin, "delete", Localizer.Instance.GetString("CS_MENU_DELETE"), "delete.gif");
				complete += AddDetailButton(true, "mailto", _feedback.Email, "read.gif");

				complete += "</div>";

				complete += "<div style='padding:2px'>" + MyUtility.HtmlEncode(_feedback.Content, true) + "</div>";

				complete += "<table border=0 cellspacing=0 cellpadding=1 class='detailurltable' style='width:100%;margin-top:3px;margin-left:2px'>";
				complete += "<colgroup><col style='width:50px;'/><col style='width:10px;text-align:center'/><col/></colgroup>";
				IPData ipdata = _feedback.IPData;
				string ipcomplete = "";
				// Location text: with a city it is "City,Region,Country" (region only when
				// present), e.g. "Lyon,Rhone,France"; without a city only the country name. A flag
				// image is prefixed when a country code exists.
				if (ipdata != null)
				{
					string cc = ipdata.CountryCode;
					string cn = ipdata.CountryName;
					if (!string.IsNullOrEmpty(ipdata.City))
					{
						if (!string.IsNullOrEmpty(ipdata.RegionName)) cn = ipdata.RegionName + "," + cn;
						cn = ipdata.City + "," + cn;
					}
					cn = MyUtility.HtmlEncode(cn);
					ipcomplete = cn;
					if (!string.IsNullOrEmpty(cc))
					{
						ipcomplete = "<img src='" + MyApp.GetMainSiteUrlBase() + "/images/flags/" + MyUtility.HtmlEncode(cc) + ".png' style='width:16px;height:11px;margin-bottom:-1px;margin-right:4px;' />" + cn;
					}

					complete += "<tr><td>" + Localizer.Instance.GetString("CS_COLUMN_LOCATION") + "</td><td>:</td><td>" + ipcomplete + "</td></tr>";
				}
				complete += "<tr><td>Page</td><td>:</td><td>" + MyUtility.HtmlEncode(_feedback.PageTitle) + "</td></tr>";
				string imageurl = MyApp.GetMainSiteUrlBase() + "/images/link.gif";
				if (!string.IsNullOrEmpty(_feedback.PageUrl))
				{
					complete += string.Format("<tr><td>URL</td><td>:</td><td><a style='color:black;text-decoration:none;background-repeat:no-repeat;background-position:0% 50% ;background-image:url(" + imageurl + ");padding-left:16px;' title='View this link' href='{1}' target=_blank>{0}</a></nobr></td></tr>", MyUtility.HtmlEncode(_feedback.PageUrl), MyUtility.SafeHref(_feedback.PageUrl));
					// The REF row sits inside the URL check, so a referrer shows only when a page
					// URL is also present.
					if (!string.IsNullOrEmpty(_feedback.Referrer))
					{
						complete += string.Format("<tr><td>REF</td><td>:</td><td><a style='color:black;text-decoration:none;background-repeat:no-repeat;background-position:0% 50% ;background-image:url(" + imageurl + ");padding-left:16px;' title='View this link' href='{1}' target=_blank>{0}</a></nobr></td></tr>", MyUtility.HtmlEncode(_feedback.Referrer), MyUtility.SafeHref(_feedback.Referrer));
					}
				}
				if (!string.IsNullOrEmpty(_feedback.CustomData))
				{
					// Custom data is JSON, turned into extra table rows by JsonToTableRow.
					complete += MyUtility.JsonToTableRow(_feedback.CustomData);
				}
				complete += "</table>";
				return complete;	
			}
			/// <summary>
			/// Emits a button whose onclick calls ItemCommand(id, cmdname) through
			/// window.external.Target; when not enabled it gets the disabled attribute, so no click
			/// reaches the form.
			/// </summary>
			private string AddDetailButton(bool enabled, string cmdname, string cmdtext, string cmdimage)
			{
				return "<button class='small' " + (enabled ? "" : "disabled") + " onclick=\"window.external.Target.ItemCommand('" + _feedback.FeedbackId.ToString() + "','" + cmdname + "')\"><img src='" + MyApp.GetMainSiteUrlBase() + "/images/" + cmdimage + "' />" + MyUtility.HtmlEncode(cmdtext) + "</button>";
			}
		}
	}
}
