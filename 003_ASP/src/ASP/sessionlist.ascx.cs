/*
 * Lists support sessions on a dashboard and exports them. OnInit fills the agent and department
 * filters, and the search, export and delete handlers save the criteria in ViewState. Click
 * handlers run before PreRender, so OnPreRender reads those criteria in the same request and loads
 * either one page of sessions or, for an export, up to 10,000. Agent ids on the loaded sessions
 * are swapped for display names. An export builds CSV or XML in memory, optionally with chat
 * messages and parsed custom data, and sends it as a download that ends the request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Collections.Generic;
using SydeLioSubsite;
using SydeLio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace ASP
{
public partial class dashboard_sessionlist_ascx : SydeLioController
{
	// page size
	private int _pageSize = 20;

	/// <summary>
	/// Created in OnInit through InitAuth; every load, delete and message call goes through it,
	/// with authinfo as the first argument.
	/// </summary>
	private SydeLioSubsite.SubsiteService service;
	private string authinfo;

	private Customer cust;
	public Customer Customer { get { return cust; } }

	/// <summary>
	/// Zero-based page of the normal listing, taken from the one-based page query value in OnInit;
	/// _totalcount is filled by reference from LoadSessions.
	/// </summary>
	private int _pageIndex = 0;
	private int _totalcount = 0;

	/// <summary>
	/// Lazy cache from session id to parsed custom data. It is built from _sessions the first time
	/// GetCustomDataList runs and lives only as long as this control instance.
	/// </summary>
	private Dictionary<int, List<CustomDataItem>> custfieldmap;

	private void InitAuth()
	{
		service = new SubsiteService();
	}

	public int PageSize { get { return _pageSize; } }
	public int PageIndex { get { return _pageIndex; } }
	public int TotalCount { get { return _totalcount; } }

	public SupportSession[] Sessions { get { return _sessions; } }

    protected override void OnInit(System.EventArgs e)
    {
        base.OnInit(e);
        InitAuth();

        // The blank first item means no agent filter, which the click handlers detect as
        // SelectedIndex 0. Agents whose login name starts with deleted_ are left out, and each
        // item's value is the numeric user id.
        DDL_Agent.Items.Add("");
        foreach (SydeLioAgent agent in service.LoadAgents(authinfo))
            if (!agent.LoginName.StartsWith("deleted_"))
            DDL_Agent.Items.Add(new ListItem(agent.DisplayName, agent.UserId.ToString()));

        DDL_Department.Items.Add("");
        foreach (SydeLioSubsite.SupportDepartment dept in service.LoadDepartments(authinfo))
            DDL_Department.Items.Add(new ListItem(dept.Name, dept.DepartmentId.ToString()));

        {   // parse page index
            // For page=3, TryParse yields 3 and the decrement gives index 2. A missing or
            // non-numeric value makes TryParse set 0 and skip the decrement, so the first page is
            // shown.
            string s = Request.QueryString["page"];
            if (Int32.TryParse(s, out _pageIndex))
                _pageIndex--;

            ButtonDelete.Attributes["onclick"] = "return confirm('Are you sure you want to delete all search results?')";

            // end date is today by default
            TB_End.Text = DateTime.Now.ToString("MM/dd/yyyy");
            // Gives OnPreRender an end date of today when no search has stored one. On a postback,
            // the posted box text is loaded after OnInit and replaces this default.
            ViewState["Search_End"] = ParseDate(TB_End.Text);
        }
    }

    /// <summary>
	/// Search button pressed
	/// </summary>
	protected void ButtonSearch_Click(object sender, EventArgs e)
	{
		// Stores the agent filter in the User:<id> form. OnPreRender and ButtonDelete_Click read
		// it back as a string, where null means any agent.
		if (DDL_Agent.SelectedIndex == 0)
			ViewState["Search_Agent"] = null;
		else
			ViewState["Search_Agent"] = "User:" + DDL_Agent.SelectedValue;

		if (DDL_Department.SelectedIndex == 0)
			ViewState["Search_Department"] = null;
		else
			ViewState["Search_Department"] = DDL_Department.SelectedValue;

		// ParseDate stores a DateTime or null, so an empty or unreadable box clears that bound
		// instead of keeping an older one.
		ViewState["Search_Start"] = ParseDate(TB_Start.Text);
		ViewState["Search_End"] = ParseDate(TB_End.Text);
		ViewState["Search_Customer"] = TB_Customer.Text.Trim();
		ViewState["Search_Email"] = TB_Email.Text.Trim();
		// Clearing the flag makes a search after an export show the paged list instead of
		// exporting again.
		ViewState["IsExport"] = false;
    }

	/// <summary>
	/// Export button pressed
	/// </summary>
	protected void ButtonExport_Click(object sender, EventArgs e)
	{
		if (DDL_Agent.SelectedIndex == 0)
			ViewState["Search_Agent"] = null;
		else
			ViewState["Search_Agent"] = "User:" + DDL_Agent.SelectedValue;

		if (DDL_Department.SelectedIndex == 0)
			ViewState["Search_Department"] = null;
		else
			ViewState["Search_Department"] = DDL_Department.SelectedValue;

		ViewState["Search_Start"] = ParseDate(TB_Start.Text);
		ViewState["Search_End"] = ParseDate(TB_End.Text);
		ViewState["Search_Customer"] = TB_Customer.Text.Trim();
		ViewState["Search_Email"] = TB_Email.Text.Trim();

		// 检查日期不能为空
		DateTime start_date = GetDateTime("Search_Start", DateTime.MinValue);
		DateTime tmp_end_date = GetDateTime("Search_End", DateTime.Today);
		// Moving the end to 23:59 of its day lets sessions from the whole last day fall inside the
		// range.
		DateTime end_date = tmp_end_date.AddHours(23).AddMinutes(59);

		// set export flag
		if (start_date == DateTime.MinValue)
		{
			ViewState["IsExport"] = false;
			Page.ClientScript.RegisterStartupScript(typeof(Page), "date_start_limit", "alert('Please select a date range when exporting.');", true);
		}
		else if (start_date < end_date.AddDays(-31).Date)
		{
			// Reached when, for end day D, end_date.AddDays(-31).Date is midnight of D−31 and the
			// start is earlier, so a start on D−31 passes and D−32 is refused.
			ViewState["IsExport"] = false;
			Page.ClientScript.RegisterStartupScript(typeof(Page), "date_range_limit", "alert('Date range cannot exceed 31 days.');", true);
		}
		else
			ViewState["IsExport"] = true;

		// save export format
		ViewState["ExportFormat"] = DDL_ExportFormat.Text;
		// Format and type are saved with IsExport for OnPreRender and the export methods, which
		// run later in this same request.
		ViewState["ExportType"] = DDL_ExportType.Text;
	}

	/// <summary>
	/// Returns a boxed DateTime or null so the result can go straight into ViewState; the text is
	/// trimmed before TryParse.
	/// </summary>
	static object ParseDate(string text)
	{
		DateTime date;
		if (DateTime.TryParse(text.Trim(), out date))
			return date;
		else
			return null;
	}

	/// <summary>
	/// A missing key gives defval. A stored value is unboxed, so the key must hold only a DateTime
	/// or null.
	/// </summary>
	DateTime GetDateTime(string name, DateTime defval)
	{
		object obj = ViewState[name];
		if (obj == null)
			return defval;
		else
			return (DateTime)obj;
	}

	/// <summary>
	/// Delete all results button pressed
	/// </summary>
	void ButtonDelete_Click(object sender, EventArgs e)
	{
		// Deletion uses the criteria saved by the last search or export in ViewState, not what is
		// currently typed in the form.
		DateTime start_date = GetDateTime("Search_Start", DateTime.MinValue);
		DateTime tmp_end_date = GetDateTime("Search_End", DateTime.Today);
		DateTime end_date = tmp_end_date.AddHours(23).AddMinutes(59);

		string agent = ViewState["Search_Agent"] as string;
		string dept = ViewState["Search_Department"] as string;
		string cust = ViewState["Search_Customer"] as string;
		string email = ViewState["Search_Email"] as string;

		// Without a start date nothing is deleted; only the alert is shown.
		if (start_date == DateTime.MinValue)
		{
			Alert("Please specify beginning date when try to delete all records.");
		}
		else
		{
			service.DeleteSessions(authinfo,
				start_date, end_date, agent, dept, cust, email, null, null
				);
		}
	}

	SupportSession[] _sessions;

	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);

		// get date range from ViewState
		DateTime start_date = GetDateTime("Search_Start", DateTime.MinValue);
		DateTime tmp_end_date = GetDateTime("Search_End", DateTime.Today);
		DateTime end_date = tmp_end_date.AddHours(23).AddMinutes(59);

		// get search filter from ViewState
		string agent = ViewState["Search_Agent"] as string;
		string dept = ViewState["Search_Department"] as string;
		string cust = ViewState["Search_Customer"] as string;
		string email = ViewState["Search_Email"] as string;

		// An export loads page 0 with up to 10,000 rows in one call; otherwise one page of
		// _pageSize rows at _pageIndex is loaded.
		if (Convert.ToBoolean(ViewState["IsExport"]))
		{
			_sessions = service.LoadSessions(
			authinfo,
			start_date,
			end_date,
			agent, dept, cust, email, null, null, 10000, 0, ref _totalcount
			);
		}
		else
		{
			_sessions = service.LoadSessions(
			authinfo,
			start_date,
			end_date,
			agent, dept, cust, email, null, null, _pageSize, _pageIndex, ref _totalcount
			);
		}

		//for SAAS client,replace the 'user:' to the the UserName
		Dictionary<string, string> uids = new Dictionary<string, string>();
		// Sessions hold agent ids such as User:12. Lower-casing gives user:12, the key form built
		// here, and the value becomes that agent's display name. An id with no matching agent, or
		// a null id, throws inside the try and is left unchanged.
		SydeLioAgent[] allAgents = service.LoadAgents(authinfo);
		foreach (SydeLioAgent item in allAgents) uids["user:" + item.UserId] = item.DisplayName;
		foreach (SupportSession item in _sessions)
		{
			try
			{
				item.AgentUserId = uids[item.AgentUserId.ToLower()];
			}
			catch { }
		}

		if (Convert.ToBoolean(ViewState["IsExport"]))
		{
			string exporttype = Convert.ToString(ViewState["ExportType"]);
			// _totalcount is the full match count, so above 10,000 only the first 10,000 rows were
			// loaded. The export is refused rather than cut short, and the page renders normally.
			if (_totalcount > 10000)
			{
				Page.ClientScript.RegisterStartupScript(typeof(Page), "record_max_limit", "alert('The maximum number of chat sessions to be exported is 10,000 , please select another date range.');", true);
				return;
			}

			// Both export methods end the response, so no page HTML is rendered after the file.
			if (exporttype == "session")
				Export_Session();
			else
				Export_SessionChat();
		}
    }


    /// <summary>
    /// 解析Customdata 返回要customdata对应值
    /// </summary>
    private List<CustomDataItem> GetCustomDataList(int sid)
    {
        // The cache covers all of _sessions at once, so the first call must come after OnPreRender
        // has loaded them.
        if (custfieldmap == null)
        {
            custfieldmap = new Dictionary<int, List<CustomDataItem>>();

            foreach (SupportSession item in _sessions)
            {
                if (!String.IsNullOrEmpty(item.CustomData))
                {
                    List<CustomDataItem> strarray = MakeCustomDataArray(item.CustomData);
                    // Sessions whose custom data yields no enabled items get no entry, so they
                    // return null just like sessions without custom data.
                    if (strarray.Count != 0)
                        custfieldmap[item.SessionId] = strarray;
                }
            }
        }

        List<CustomDataItem> res;
        if (custfieldmap.TryGetValue(sid, out res))
            return res;

        return null;
    }

	/// <summary>
	/// Export sessions without chat content
	/// </summary>
	private void Export_Session()
	{
		//get export format from ViewState
		string exportformat = Convert.ToString(ViewState["ExportFormat"]);

		// The End Time column carries ActiveTime as a time of day only, without its date.
		string[] title_array = { "ID", "Agent", "Customer", "Email", "IP Address", "Start Time", "End Time"};
		StringBuilder sb = new StringBuilder();

		if (exportformat == "csv")
		{
			for (int i = 0; i < title_array.Length; i++)
			{
				sb.Append(title_array[i]);
				if (i != title_array.Length - 1)
					sb.Append(",");
				else sb.Append("\r\n");
            }



			foreach (SupportSession item in _sessions)
			{
				// Every field is wrapped in double quotes. Agent and customer names also have
				// embedded quotes doubled, as CSV quoting requires.
				sb.Append("\"");
				sb.Append(item.SessionId);
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(item.AgentUserId.Replace("\"", "\"\""));
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(item.DisplayName.Replace("\"", "\"\""));
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(item.Email);
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(item.IPAddress);
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(item.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"));
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(item.ActiveTime.ToString("HH:mm:ss"));
				sb.Append("\"");

				sb.Append("\r\n");
            }


            sb.Append("\r\n");
		}
		else /* if (exportformat == "xml") */
		{
			sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sb.AppendLine("<sessions from=\"sydelio\">");

			foreach (SupportSession item in _sessions)
			{
				sb.AppendLine("  <session id=\"" + item.SessionId + "\">");
				sb.AppendLine("    <agent>" + ReplaceXMLString(item.AgentUserId) + "</agent>");
				sb.AppendLine("    <customer>" + ReplaceXMLString(item.DisplayName) + "</customer>");
				sb.AppendLine("    <email>" + ReplaceXMLString(item.Email) + "</email>");
				sb.AppendLine("    <ip>" + item.IPAddress + "</ip>");
				sb.AppendLine("    <beginTime>" + item.BeginTime.ToString("yyyy-MM-dd HH:mm:ss") + "</beginTime>");
				sb.AppendLine("    <endTime>" + item.ActiveTime.ToString("HH:mm:ss") + "</endTime>");

                // A customdata element is written only when the session has parsed custom data
                // items.
                List<CustomDataItem> arr = GetCustomDataList(item.SessionId);
                if (arr != null)
                {
                    sb.AppendLine("    <customdata>");
                    foreach (CustomDataItem cdi in arr)
                    {
                        sb.AppendLine("      <item name='" + ReplaceXMLString(cdi.Name) + "' value='" + ReplaceXMLString(cdi.Value) + "' />");
                    }
                    sb.AppendLine("    </customdata>");
                }
				sb.AppendLine("  </session>");
			}
			sb.AppendLine("</sessions>");
		}

		// Write output
		Response.ClearHeaders();
		Response.Charset = "UTF-8";
		Response.ContentEncoding = Encoding.UTF8;
		Response.HeaderEncoding = Encoding.UTF8;

		if (exportformat == "csv")
		{
			// The three raw bytes are written only for CSV, before any text.
			Response.BinaryWrite(new byte[] { 0xEF, 0xBB, 0xBF });
			Response.AppendHeader("Content-disposition", "attachment;filename=sessionlist.csv");
		}
		else
		{
			Response.AppendHeader("Content-disposition", "attachment;filename=sessionlist.xml");
		}

		Response.Write(sb.ToString());
		Response.Flush();
		// Response.End stops the request here, so the control's HTML is not appended to the
		// downloaded file.
		Response.End();
	}

	class SessionItem
	{
		public int SessionId;
		public ChatMsgData[] Messages;

		/// <summary>
		/// Copies one session's contiguous run of sorted messages out of the shared array. The run
		/// must be non-empty, because the session id is read from its first message.
		/// </summary>
		public SessionItem(ChatMsgData[] msgs, int index, int count)
		{
			Messages = new ChatMsgData[count];
			Array.Copy(msgs, index, Messages, 0, count);
			SessionId = msgs[index].SessionId;
		}
	}

	private void Export_SessionChat()
	{
		//get export format from ViewState
		string exportformat = Convert.ToString(ViewState["ExportFormat"]);

		string[] title_array = { "ID", "Agent", "Customer", "Email", "IP Address", "Start Time", "End Time" };
		string[] chat_title_array = { "", "Sender", "Message", "Time", };
		StringBuilder sb = new StringBuilder();

		// 表头
		if (exportformat == "csv")
		{
			for (int i = 0; i < title_array.Length; i++)
			{
				sb.Append(title_array[i]);
				if (i != title_array.Length - 1)
					sb.Append(",");
				else sb.Append("\r\n");
			}
		}

		// get all sessions and index
		Dictionary<int, SupportSession> sesmap = new Dictionary<int, SupportSession>();
		List<int> sids = new List<int>();
		foreach (SupportSession item in _sessions)
		{
			sids.Add(item.SessionId);
			sesmap[item.SessionId] = item;
		}

		// load all chat messages
		ChatMsgData[] msgs = service.LoadSessionMessages2(authinfo, sids.ToArray());

		// resort message list
		Array.Sort(msgs,
			delegate(ChatMsgData p1, ChatMsgData p2)
			{
				// Sorting by session id and then by message id puts each session's messages next
				// to each other in id order. The grouping loop below depends on this order.
				int d = p1.SessionId - p2.SessionId;
				if (d != 0) return d;
				return p1.MessageId - p2.MessageId;
			}
			);

		// separate messages into dictionary
		List<SessionItem> SessionMsgs = new List<SessionItem>();
		{
			int start = 0;
			int count = msgs.Length;
			ChatMsgData prev = null;
			// The loop runs one step past the end, and at i == count it flushes the last run. For
			// sorted ids 5, 5, 7 it adds a run of 2 at i = 2 and a run of 1 at i = 3; an empty
			// array produces no runs.
			if (count != 0)
			for (int i = 0; i <= count; i++)
			{
				if (i == count)
				{
					SessionMsgs.Add(new SessionItem(msgs, start, i - start));
					break;
				}

				ChatMsgData item = msgs[i];
				if (i != 0 && item.SessionId != prev.SessionId)
				{
					SessionMsgs.Add(new SessionItem(msgs, start, i - start));
					start = i;
				}

				prev = item;
			}
		}

		if (exportformat == "csv")
		{
			foreach (SessionItem item in SessionMsgs)
			{
				// Messages come from the ids in sids, so each SessionId is expected to be a key in
				// sesmap.
				SupportSession sess = sesmap[item.SessionId];

				// details list
				sb.Append("\"");
				sb.Append(sess.SessionId);
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(sess.AgentUserId.Replace("\"", "\"\""));
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(sess.DisplayName.Replace("\"", "\"\""));
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(sess.Email);
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(sess.IPAddress);
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(sess.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"));
				sb.Append("\",");

				sb.Append("\"");
				sb.Append(sess.ActiveTime.ToString("HH:mm:ss"));


				sb.Append("\"\r\n");

				// chat history list
				if (item.Messages.Length > 0)
				{
					// title
					for (int i = 0; i < chat_title_array.Length; i++)
					{
						// Each session row is followed by this sub-header, whose first column is
						// empty, then one row per message with an empty first cell, then a blank
						// line.
						sb.Append(chat_title_array[i]);
						if (i != chat_title_array.Length - 1)
							sb.Append(",");
						else sb.Append("\r\n");
					}

					//  details
					foreach (ChatMsgData msg in item.Messages)
					{
						sb.Append("\"");
						sb.Append("\",");

						sb.Append("\"");
						sb.Append(msg.Sender.Replace("\"", "\"\""));
						sb.Append("\",");

						sb.Append("\"");
						sb.Append(msg.Text.Replace("\"", "\"\""));
						sb.Append("\",");

						sb.Append("\"");
						sb.Append(msg.Time.ToString("HH:mm:ss"));
						sb.Append("\"");

						sb.Append("\r\n");
					}
				}

				sb.Append("\r\n");
			}
			sb.Append("\r\n");
		}
		else /* if (exportformat == "xml") */
		{
			sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sb.AppendLine("<sessions from=\"sydelio\">");

			// output sessions including messages
			foreach (SessionItem item in SessionMsgs)
			{
				SupportSession sess = sesmap[item.SessionId];
				sb.AppendLine("  <session id=\"" + sess.SessionId + "\">");
				sb.AppendLine("    <agent>" + ReplaceXMLString(sess.AgentUserId) + "</agent>");
				sb.AppendLine("    <customer>" + ReplaceXMLString(sess.DisplayName) + "</customer>");
				sb.AppendLine("    <email>" + ReplaceXMLString(sess.Email) + "</email>");
				sb.AppendLine("    <ip>" + sess.IPAddress + "</ip>");
				sb.AppendLine("    <beginTime>" + sess.BeginTime.ToString("yyyy-MM-dd HH:mm:ss") + "</beginTime>");
				sb.AppendLine("    <endTime>" + sess.ActiveTime.ToString("HH:mm:ss") + "</endTime>");

                List<CustomDataItem> arr = GetCustomDataList(item.SessionId);
                if (arr != null)
                {
                    sb.AppendLine("    <customdata>");
                    foreach (CustomDataItem cdi in arr)
                    {
                        sb.AppendLine("      <item name='" + ReplaceXMLString(cdi.Name) + "' value='" + ReplaceXMLString(cdi.Value) + "' />");
                    }
                    sb.AppendLine("    </customdata>");
                }


                sb.AppendLine("    <chat>");

				foreach (ChatMsgData msg in item.Messages)
				{
					sb.AppendLine("      <message time=\"" + msg.Time.ToString("HH:mm:ss") + "\" sender=\"" + ReplaceXMLString(msg.Sender) + "\">");
					// CDATA markers are stripped from the text so a message cannot close the
					// section early.
					sb.AppendLine("        <![CDATA[" + msg.Text.Replace("<![CDATA[", "").Replace("]]>", "") + "]]>"); // replace to avoid confusion
					sb.AppendLine("      </message>");
				}

				sb.AppendLine("    </chat>");

				sb.AppendLine("  </session>");
			}
			sb.AppendLine("</sessions>");
		}

		// Write output
		Response.ClearHeaders();
		Response.Charset = "UTF-8";
		Response.ContentEncoding = Encoding.UTF8;
		Response.HeaderEncoding = Encoding.UTF8;

		if (exportformat == "csv")
		{
			Response.BinaryWrite(new byte[] { 0xEF, 0xBB, 0xBF });
			Response.AppendHeader("Content-disposition", "attachment;filename=sessionlist.csv");
		}
		else
		{
			Response.AppendHeader("Content-disposition", "attachment;filename=sessionlist.xml");
		}

		Response.Write(sb.ToString());
		Response.Flush();
		Response.End();
	}

	/// <summary>
	/// &amp; is replaced first so the entities produced by the later replacements are not escaped
	/// again: a&lt;b&amp;c becomes a&amp;lt;b&amp;amp;c. Null or empty input gives an empty string.
	/// </summary>
	private string ReplaceXMLString(string str)
	{
		if (String.IsNullOrEmpty(str))
			return "";
		return str
			.Replace("&", "&amp;")
			.Replace("<", "&lt;")
			.Replace(">", "&gt;")
			.Replace("'", "&apos;")
			.Replace("\"", "&quot;")
			;
	}

    /// <summary>
    /// json字符串转化为CustomDataItem数组
    /// </summary>
    private static List<CustomDataItem> MakeCustomDataArray(string msg)
    {
		try {
        List<CustomDataItem> resarray = new List<CustomDataItem>();

        string json = msg;

        Regex r = new Regex(@"\\x[a-fA-F0-9]{2}");
        json = r.Replace(json, delegate(Match m)
        {
            return "\\u00" + m.Value.Substring(2, 2);
        });

        // Any failure falls to the catch, which returns one item named CustomData holding the raw
        // string. Failures include invalid JSON, a top-level value that is not an array, and an
        // element that is not an object.
        JArray root = (JArray)JsonConvert.DeserializeObject(json);

        foreach (JObject j in root)
        {
			// An item is skipped only when an enable value is present and converts to false; a
			// missing enable keeps it.
			JValue enabled = j["enable"] as JValue;
			if (enabled != null && !Convert.ToBoolean(enabled.ToObject(typeof(bool))))
				continue;
            CustomDataItem cdi = new CustomDataItem();
            // Name and value come from the text and value properties; Convert.ToString turns a
            // missing property into an empty string.
            cdi.Name = Convert.ToString(j["text"]);
            cdi.Value = Convert.ToString(j["value"]);

            resarray.Add(cdi);
        }

        return resarray;
		} catch (Exception) {
			List<CustomDataItem> resarray = new List<CustomDataItem>();

			CustomDataItem cdi = new CustomDataItem();

			cdi.Name = "CustomData";
			cdi.Value = msg;

			resarray.Add(cdi);

			return resarray;				
		}
    }

    public class CustomDataItem
    {
        private string _n;

        public string Name
        {
            get { return _n; }
            set { _n = value; }
        }
        private string _v;

        public string Value
        {
            get { return _v; }
            set { _v = value; }
        }
    }
}
}
