/*
 * Backs a dashboard control that searches, exports and deletes missed-chat records for the current
 * account's customer. OnInit fills the agent and department dropdowns and sets the default end
 * date. The search and export click handlers store filters in ViewState under the Search_* keys.
 * On every request, OnPreRender turns those filters through AddSqlParameters into a parameterized
 * query and loads the rows into _sessions. When IsExport is set, it then writes the sessions to
 * the response as CSV or XML and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using SydeLio;
using System.Data;
using SydeLioSubsite;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public partial class dashboard_missed_chats_ascx : SydeLioController
{
	/// <summary>
	/// One missed-chat row, plus the agent display name, department name and parsed custom fields
	/// that OnPreRender adds to it.
	/// </summary>
	public class SessionItem : SydeLio.SupportSession
	{
		public string Agent { get; set; }
		public string Department { get; set; }
		public List<CustomDataItem> CustomDataItems { get; set; }
		/// <summary>
		/// CustomDataItems starts as one static empty list shared by every instance; adding to it
		/// would show up in every SessionItem that still holds it, so OnPreRender assigns a new
		/// list instead.
		/// </summary>
		public SessionItem()
		{
			CustomDataItems = _emptylist;
		}
		private static List<CustomDataItem> _emptylist = new List<CustomDataItem>();
	}

	/// <summary>
	/// Name/value pair built by MakeCustomDataArray from the custom data JSON, or from its fallback
	/// when parsing fails.
	/// </summary>
	public class CustomDataItem
	{
		private string _n;
		private string _v;
		public string Name
		{
			get { return _n; }
			set { _n = value; }
		}

		public string Value
		{
			get { return _v; }
			set { _v = value; }
		}
	}

	protected DropDownList DDL_Agent;
	protected DropDownList DDL_Department;
	protected TextBox TB_Start;
	protected TextBox TB_End;
	protected TextBox TB_Customer;
	protected TextBox TB_Email;
	protected Button ButtonSearch;
	protected DropDownList DDL_ExportFormat;
	protected Button ButtonExport;
	protected Panel SearchPanel;
	protected Button ButtonDelete;
	protected Panel BottomPanel;

    public Customer Customer
	{
		get { return this.cust; }
	}

	private SydeLioSubsite.SubsiteService service;
	private string authinfo;
	private Customer cust;
	/// <summary>
	/// Zero-based page number taken from the one-based page query value in OnInit.
	/// </summary>
	private int _pageIndex;
	private int _totalcount;
	/// <summary>
	/// Lazily built cache from session id to parsed custom fields, filled on the first
	/// GetCustomDataList call.
	/// </summary>
	private Dictionary<int, List<CustomDataItem>> custfieldmap;
	/// <summary>
	/// Filled by OnPreRender and read by Export_Session and GetCustomDataList, so both need
	/// OnPreRender to have run first.
	/// </summary>
	private SessionItem[] _sessions;

	/// <summary>
	/// Creates the service client and takes the customer from the current account; it must run
	/// before anything that uses service.
	/// </summary>
	private void InitAuth()
	{
		service = new SydeLioSubsite.SubsiteService();
		var acc = SiteUtility.GetCurrentAccount(true);
		cust = acc.Customer;
	}

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		InitAuth();

		// The blank first entry sits at index 0, which ButtonSearch_Click reads as "no agent
		// filter".
		DDL_Agent.Items.Add("");
		foreach (var a in this.service.LoadAgents(this.authinfo))
		{
            // Agents whose login name starts with "deleted_" are left out of the filter list.
            if (!a.LoginName.StartsWith("deleted_"))
            {
			DDL_Agent.Items.Add(new ListItem(a.DisplayName, a.UserId.ToString()));
            }
		}

		DDL_Department.Items.Add("");
		foreach (var d in this.service.LoadDepartments(this.authinfo))
		{
			DDL_Department.Items.Add(new ListItem(d.Name, d.DepartmentId.ToString()));
		}

		// update page index
		string s = this.Request.QueryString["page"];
		// When the page value does not parse, TryParse leaves 0, which is the first page; page=3
		// gives index 2.
		if (int.TryParse(s, out _pageIndex)) _pageIndex--; // zero-based, 0 is first page ( page=1 )

		this.ButtonDelete.Attributes["onclick"] = "return confirm('Are you sure you want to delete all search results?')";
		
		// The end box shows today, and Search_End is seeded with it, so the first load before any
		// search ends its range today.
		this.TB_End.Text = DateTime.Now.ToString("MM/dd/yyyy");
		this.ViewState["Search_End"] = ParseDate(this.TB_End.Text);
	}

	protected void ButtonSearch_Click(object sender, EventArgs e)
	{
		// Agent ids are stored with a "User:" prefix to match the AgentUserId format in the table.
		if (DDL_Agent.SelectedIndex == 0)
			this.ViewState["Search_Agent"] = null;
		else
			this.ViewState["Search_Agent"] = "User:" + DDL_Agent.SelectedValue;
		if (DDL_Department.SelectedIndex == 0)
			this.ViewState["Search_Department"] = null;
		else
			this.ViewState["Search_Department"] = DDL_Department.SelectedValue;
		// A date that does not parse is stored as null, so AddSqlParameters uses its default for
		// that end of the range.
		this.ViewState["Search_Start"] = ParseDate(this.TB_Start.Text);
		this.ViewState["Search_End"] = ParseDate(this.TB_End.Text);
		this.ViewState["Search_Customer"] = this.TB_Customer.Text.Trim();
		this.ViewState["Search_Email"] = this.TB_Email.Text.Trim();
		this.ViewState["IsExport"] = false;
	}

	protected void ButtonExport_Click(object sender, EventArgs e)
	{
		// Runs the search handler first so the export uses the same filters as a normal search.
		ButtonSearch_Click(sender, e);
		this.ViewState["ExportFormat"] = DDL_ExportFormat.Text;
		this.ViewState["IsExport"] = true;
	}

	/// <summary>
	/// Returns a boxed DateTime, or null when the text is not a date, so GetDateTime can tell
	/// "unset" from a value.
	/// </summary>
	private static object ParseDate(string text)
	{
		DateTime r;
		if (DateTime.TryParse(text.Trim(), out r)) return r;
		return null;
	}

	/// <summary>
	/// Unboxes a date stored in ViewState, or returns defval when the key is missing or was stored
	/// as null.
	/// </summary>
	private DateTime GetDateTime(string name, DateTime defval)
	{
		object o = this.ViewState[name];
		if (o == null) return defval;
		return (DateTime)o;
	}

	private void ButtonDelete_Click(object sender, EventArgs e)
	{
		DateTime beginTime = this.GetDateTime("Search_Start", DateTime.MinValue);
		// A start date is required here because AddSqlParameters would otherwise default to one
		// year back.
		if (beginTime == DateTime.MinValue)
		{
			this.Alert("Please specify beginning date when try to delete all records.");
			return;
		}
		var wheres = new List<string>();
		var args = new List<object>();

		AddSqlParameters(wheres, args);

		// Uses the same WHERE clauses as the listing, so it removes exactly the rows the current
		// filters select.
		string sql = "DELETE SupportMissChat WHERE " + string.Join(" AND ", wheres.ToArray());

		service.ExecuteNonQuery(this.authinfo, true, sql, args.ToArray());
	}

	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);

		var wheres = new List<string>();
		var args = new List<object>();

		AddSqlParameters(wheres, args);

		// The date range always adds at least two clauses, so the WHERE clause is never empty.
		string sql = "SELECT * FROM SupportMissChat WHERE " + string.Join(" AND ", wheres.ToArray());
		DataTable data = service.ExecuteDataTable(this.authinfo, true, sql, args.ToArray());
		List<SessionItem> templist = new List<SessionItem>();
		foreach (DataRow r in data.Rows)
		{
			SessionItem s = new SessionItem();
			// Direct casts need these columns to be non-null; the columns read with ToString or
			// "as string" tolerate DBNull.
			s.SessionId = (int)r["MissChatId"];
			s.BeginTime = (DateTime)r["BeginTime"];
			s.DepartmentId = (int)r["DepartmentId"];
			s.AgentUserId = (string)r["AgentUserId"];
			s.CustomerId = (string)r["CustomerId"];
			s.DisplayName = (string)r["DisplayName"];
			s.Email = r["Email"].ToString();
			s.IPAddress = r["IPAddress"].ToString();
			s.Culture = r["Culture"].ToString();
			s.Platform = r["Platform"].ToString();
			s.Browser = r["Browser"].ToString();
			s.Question = r["Question"] as string;
			s.CustomData = r["CustomDataDefinition"] as string;
			s.ProductName = r["ProductName"] as string;
			s.ProductKey = r["ProductKey"] as string;
			s.ContextData = r["ContextData"] as string;
			s.PageTitle = r["PageTitle"] as string;
			s.PageUrl = r["PageUrl"] as string;
			s.Referrer = r["Referrer"] as string;
			s.OAuthInfo = r["OAuthInfo"] as string;
			s.OAuthKey = r["OAuthKey"] as string;
			// Sessions without custom data keep the shared empty list from the constructor.
			if (!string.IsNullOrEmpty(s.CustomData))
			{
				s.CustomDataItems = MakeCustomDataArray(s.CustomData);
			}
			templist.Add(s);
		}
		_sessions = templist.ToArray();

        Dictionary<string, string> agents = new Dictionary<string, string>();
		var alist = service.LoadAgents(this.authinfo);
		foreach (var o in alist)
		{
			// Keys are "user:" plus the id; the lookup below lowercases AgentUserId, so the stored
			// "User:42" matches "user:42".
			agents["user:" + o.UserId] = o.DisplayName;
		}
		Dictionary<int, string> departments = new Dictionary<int, string>();
		var dlist = service.LoadDepartments(this.authinfo);
		foreach (var o in dlist)
		{
			departments[o.DepartmentId] = o.Name;
		}
		foreach (var s in _sessions)
		{
			// An unknown agent or department raises an exception that is swallowed, which leaves
			// Agent or Department null.
			try
			{
				s.Agent = agents[s.AgentUserId.ToLower()];
			}
			catch
			{
			}
			try
			{
				s.Department = departments[s.DepartmentId];
			}
			catch
			{
			}
		}
		// Export runs after the data is loaded and ends the response, so the page HTML is not
		// rendered.
		if (Convert.ToBoolean(this.ViewState["IsExport"])) Export_Session();
    }
	/// <summary>
	/// Builds one DataTable row per session and, for the xml format, a matching session element
	/// under a single root.
	/// </summary>
	private void Export_Session()
	{
		string exportFormat = Convert.ToString(this.ViewState["ExportFormat"]);

		// create table
		DataTable table = new DataTable();
		AddSessionColumns(table);
		XmlDocument doc = null;
		if (exportFormat == "xml")
		{
			doc = new XmlDocument();
			doc.LoadXml("<sessions from='sydelio'/>");
		}
		foreach (var s in _sessions)
		{
			DataRow row = table.NewRow();
			// The row is added to the table before it is filled; SetSessionToRow then sets every
			// column.
			table.Rows.Add(row);
			SetSessionToRow(s, row);
			if (exportFormat == "xml") CreateSessionElement(table, doc, s, row);
		}

		WriteToResponse(exportFormat, table, doc);
	}

	public string FindDeptNameFromDDL(int depid)
	{
		foreach (ListItem item in DDL_Department.Items)
		{
			if (item.Value == depid.ToString()) return item.Text;
		}
		return "";
	}

	/// <summary>
	/// Returns the parsed custom fields for a session, or null when it has none or parsing produced
	/// an empty list.
	/// </summary>
	private List<CustomDataItem> GetCustomDataList(int sid)
	{
		if (this.custfieldmap == null)
		{
			this.custfieldmap = new Dictionary<int, List<CustomDataItem>>();
			foreach (var s in _sessions)
			{
				if (!string.IsNullOrEmpty(s.CustomData))
				{
					var a = MakeCustomDataArray(s.CustomData);
					if (a.Count > 0)
					{
						this.custfieldmap[s.SessionId] = a;
					}
				}
			}
		}
		List<CustomDataItem> a1;
		if (custfieldmap.TryGetValue(sid, out a1)) return a1;
		return null;
	}

	/// <summary>
	/// Returns its input unchanged, so exported times are the stored BeginTime values.
	/// </summary>
	private DateTime ToCustomerTime(DateTime dt)
	{
		return dt;
	}


	/// <summary>
	/// Writes every table column as a child element named after the column, then the custom fields
	/// as item elements, and appends the session to the document root.
	/// </summary>
	private XmlElement CreateSessionElement(DataTable table, XmlDocument doc, SupportSession session, DataRow row)
	{
		XmlElement sessionEl = doc.CreateElement("session");
		sessionEl.SetAttribute("id", session.SessionId.ToString());

		foreach (DataColumn column in table.Columns)
		{
			// These names are left out of the per-column loop; customdata is written below as
			// separate item elements.
			switch (column.ColumnName)
			{
				case "time":
				case "sender":
				case "message":
				case "customdata":
					continue; // we handle those columns specially!
			}

			XmlElement el = doc.CreateElement(column.ColumnName);
			object value = row[column];
			string text = Convert.ToString(value);
			if (column.DataType == typeof(DateTime))
			{
				text = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
			}
			el.InnerText = text;

			sessionEl.AppendChild(el);
		}

		XmlElement customDataEl = doc.CreateElement("customdata");
		sessionEl.AppendChild(customDataEl);
		var clist = GetCustomDataList(session.SessionId);
		if (clist != null)
		{
			foreach (var cde in clist)
			{
				XmlElement cdItemE = doc.CreateElement("item");
				cdItemE.SetAttribute("name", cde.Name);
				cdItemE.SetAttribute("value", cde.Value);
				customDataEl.AppendChild(cdItemE);
			}
		}
		doc.DocumentElement.AppendChild(sessionEl);
		return sessionEl;
	}

	private void WriteToResponse(string exportFormat, DataTable table, XmlDocument doc)
	{
		table.AcceptChanges();

		string output;
		// Any format other than "csv" writes the XML document.
		if (exportFormat == "csv") output = GenerateCSV(table);
		else output = doc.OuterXml;

		// write content to response
		Response.ClearHeaders();
		Response.Charset = "UTF-8";
		Response.ContentEncoding = Encoding.UTF8;
		Response.HeaderEncoding = Encoding.UTF8;

		if (exportFormat == "csv")
		{
			// The UTF-8 byte order mark goes before the CSV text.
			Response.BinaryWrite(new byte[] { 0xEF, 0xBB, 0xBF });
			Response.AppendHeader("Content-disposition", "attachment;filename=sessionlist.csv");
		}
		else
		{
			Response.AppendHeader("Content-disposition", "attachment;filename=sessionlist.xml");
		}

		// Response.End after the flush stops the rest of the page from being written into the
		// download.
		Response.Write(output);
		Response.Flush();

		// should stop HTML writting subsequently...
		Response.End();
	}

	/// <summary>
	/// Copies a session into a row whose columns come from AddSessionColumns; the names used here
	/// must match those columns.
	/// </summary>
	private void SetSessionToRow(SupportSession session, DataRow row)
	{
		row["id"] = session.SessionId;
		row["agent"] = session.AgentUserId;
		row["deptid"] = session.DepartmentId.ToString();
		// The department name is read from the dropdown items, so it is empty for a department
		// that is not listed there.
		row["department"] = FindDeptNameFromDDL(session.DepartmentId);
		row["customer"] = session.DisplayName;
		row["email"] = session.Email;
		row["ip"] = session.IPAddress;
		row["time"] = ToCustomerTime(session.BeginTime).ToString("yyyy-MM-dd HH:mm:ss");
		row["rating"] = session.AgentRating;
		// The feedback text is fetched from the service only for sessions with a non-zero rating,
		// one call per rated session.
		row["feedback"] = (session.AgentRating == 0) ? "" : this.service.GetSessionComment(this.authinfo, session.SessionId);
		row["question"] = session.Question;
		row["browser"] = session.Browser;
		row["culture"] = session.Culture;
		row["pagetitle"] = session.PageTitle;
		row["pageurl"] = session.PageUrl;
		row["platform"] = session.Platform;
		row["referrer"] = session.Referrer;
		row["productkey"] = session.ProductKey;
		row["productname"] = session.ProductName;
		row["customdata"] = session.CustomData;

		var contexts = session.ContextData;
		if (contexts == null) contexts = "";
		string[] frameworks = new string[0];
		// Context data of the form "N:p1|p2|..." with N > 1 and at least N pieces keeps only the
		// pieces from N onward; for example, "3:a|b|c|d" is written as "c|d", and other text is
		// written unchanged.
		int c = contexts == null ? -1 : contexts.IndexOf(':');
		if (c != -1)
		{
			string numtext = contexts.Substring(0, c);
			int number;
			if (int.TryParse(numtext, out number) && number > 1)
			{
				var pieces = contexts.Substring(c + 1).Split('|');
				if (pieces.Length >= number)
				{
					frameworks = new string[number - 1];
					Array.Copy(pieces, frameworks, number - 1);
					contexts = string.Join("|", pieces, number - 1, pieces.Length - number + 1);
				}
			}
		}
		row["contextdata"] = contexts;

		row["tags"] = session.Tags;
	}

	/// <summary>
	/// The order of these columns sets the CSV column order and the order of the XML child
	/// elements; the captions become the CSV headings.
	/// </summary>
	private static void AddSessionColumns(DataTable table)
	{
		table.Columns.Add("id", typeof(int)).Caption = "ID";
		table.Columns.Add("agent", typeof(string)).Caption = "Agent";
		table.Columns.Add("deptid", typeof(string)).Caption = "DeptID";
        table.Columns.Add("department", typeof(string)).Caption = "Department";
        table.Columns.Add("customer", typeof(string)).Caption = "Customer";
		table.Columns.Add("email", typeof(string)).Caption = "Email";
		table.Columns.Add("ip", typeof(string)).Caption = "IP Address";
		table.Columns.Add("time", typeof(string)).Caption = "Time";
		table.Columns.Add("rating", typeof(int)).Caption = "Rating";
		table.Columns.Add("feedback", typeof(string)).Caption = "Feedback";
        table.Columns.Add("question", typeof(string)).Caption = "Question";
		table.Columns.Add("browser", typeof(string)).Caption = "Browser";
		table.Columns.Add("culture", typeof(string)).Caption = "Culture";
		table.Columns.Add("pagetitle", typeof(string)).Caption = "PageTitle";
		table.Columns.Add("pageurl", typeof(string)).Caption = "PageUrl";
		table.Columns.Add("platform", typeof(string)).Caption = "Platform";
		table.Columns.Add("referrer", typeof(string)).Caption = "Referrer";
		table.Columns.Add("productkey", typeof(string)).Caption = "ProductKey";
		table.Columns.Add("productname", typeof(string)).Caption = "ProductName";
		table.Columns.Add("customdata", typeof(string)).Caption = "CustomData";
		table.Columns.Add("contextdata", typeof(string)).Caption = "ContextData";
		table.Columns.Add("tags", typeof(string)).Caption = "Tags";
	}

	/// <summary>
	/// Characters that force a CSV field to be quoted.
	/// </summary>
	private static char[] cscsv = new[] { '"', ',' };

	/// <summary>
	/// Parses a JSON array of objects with text, value and optional enable fields into name/value
	/// pairs; on any failure it returns one item named "CustomData" that holds the raw text.
	/// </summary>
	private static List<CustomDataItem> MakeCustomDataArray(string msg)
	{
		try
		{
			List<CustomDataItem> customDataItems = new List<CustomDataItem>();
			string message = msg;
			var r = new Regex(@"\\x[0-9A-Fa-f]{2}");
			message = r.Replace(message, (Match m) => { return @"\u00" + m.Value.Substring(2, 2); });
			var _jarray = (JArray)JsonConvert.DeserializeObject(message);
			foreach (var j in _jarray)
			{
				var _jobj = (JObject)j;
				var enable = _jobj["enable"] as JValue;

				// An item is kept when enable is missing or converts to true.
				if (enable == null || Convert.ToBoolean(enable.ToObject(typeof(bool))))
				{
					CustomDataItem i = new CustomDataItem();
					i.Name = Convert.ToString(_jobj["text"]);
					i.Value = Convert.ToString(_jobj["value"]);
					customDataItems.Add(i);
				}
			}
			return customDataItems;
		}
		catch (Exception)
		{
			var list = new List<CustomDataItem>();
			var l = new CustomDataItem();
			l.Name = "CustomData";
			l.Value = msg;
			list.Add(l);
			return list;
		}
	}

	/// <summary>
	/// Each field, including the last, is followed by a comma, so every line ends with a trailing
	/// comma; the caption is used as the heading, falling back to the column name.
	/// </summary>
	public string GenerateCSV(DataTable table)
	{
		StringBuilder buf = new StringBuilder();

		// headings
		foreach (DataColumn column in table.Columns)
		{
			string text = column.Caption;
			if (string.IsNullOrEmpty(text)) text = column.ColumnName;
			buf.Append(CSVEncode(text));
			buf.Append(",");
		}
		buf.AppendLine();

		// items
		foreach (DataRow row in table.Rows)
		{
			foreach (DataColumn column in table.Columns)
			{
				buf.Append(CSVEncode(row[column]));
				buf.Append(",");
			}
			buf.AppendLine();
		}

		return buf.ToString();
	}

	/// <summary>
	/// Null, empty and DBNull values become empty fields; decimals keep at most four fractional
	/// digits.
	/// </summary>
	private static string CSVEncode(object obj)
	{
		if (obj == null) { return ""; }
		if (obj is decimal) { return string.Format("{0:0.####}", obj); }
		if (obj is DateTime) { return ((DateTime)obj).ToString("yyyy-MM-dd"); }

		string str = Convert.ToString(obj);
		if (string.IsNullOrEmpty(str)) { return ""; }
		// Line breaks are removed rather than quoted, so each record stays on one line; the text
		// He said "hi" becomes "He said ""hi""".
		str = str.Replace("\r", "").Replace("\n", "");
		if (str.IndexOfAny(cscsv) == -1) { return str; }

		str = str.Replace("\"", "\"\"");
		return "\"" + str + "\"";
	}

	/// <summary>
	/// Appends one clause per active filter to wheres and its value to args, so the clause list and
	/// parameter list stay in step.
	/// </summary>
	private void AddSqlParameters(List<string> wheres, List<object> args)
	{
		// With no dates given, the range runs from one year before today through today.
		DateTime beginTime = this.GetDateTime("Search_Start", DateTime.Today.AddYears(-1));
		DateTime endTime = this.GetDateTime("Search_End", DateTime.Today);
		// Moves the end date to 23:59 of the same day so records from the end day are included.
		endTime = endTime.AddHours(23).AddMinutes(59);
		var agent = this.ViewState["Search_Agent"] as string;
		var deptid = this.ViewState["Search_Department"] as string;
		var name = this.ViewState["Search_Customer"] as string;
		var email = this.ViewState["Search_Email"] as string;

		// Each parameter name is taken from args.Count before the Add, so @pN always matches index
		// N; with agent and email filters set, the names are @p0 begin, @p1 end, @p2 agent and @p3
		// email.
		wheres.Add("BeginTime>=@p" + args.Count);
		args.Add(beginTime);
		wheres.Add("BeginTime<=@p" + args.Count);
		args.Add(endTime);
		if (!string.IsNullOrEmpty(agent))
		{
			wheres.Add("AgentUserId=@p" + args.Count);
			args.Add(agent);
		}
		if (!string.IsNullOrEmpty(deptid))
		{
			wheres.Add("DepartmentId=@p" + args.Count);
			args.Add(deptid);
		}
		if (!string.IsNullOrEmpty(name))
		{
			wheres.Add("DisplayName LIKE @p" + args.Count);
			// The customer name and email are wrapped in % so the LIKE matches them anywhere in
			// the column.
			args.Add("%" + name + "%");
		}
		if (!string.IsNullOrEmpty(email))
		{
			wheres.Add("Email LIKE @p" + args.Count);
			args.Add("%" + email + "%");
		}

	}
	/// <summary>
	/// The ampersand is replaced first so the entities added afterwards are not escaped again;
	/// "a&lt;b&amp;c" becomes "a&amp;lt;b&amp;amp;c".
	/// </summary>
	private string ReplaceXMLString(string str)
	{
		if (string.IsNullOrEmpty(str)) return "";
		return str.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;");
	}   

	/// <summary>
	/// Paging values for the markup; the page size is fixed at 20.
	/// </summary>
	public int PageSize { get { return _pageSize; } }

	public int PageIndex { get { return _pageIndex; } }

	public int TotalCount { get { return _totalcount; } }

	public SessionItem[] Sessions { get { return _sessions; } }
	private int _pageSize = 20;
}
