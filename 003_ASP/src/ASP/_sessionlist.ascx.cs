/*
 * Builds this user control's child controls in code: a search panel with agent and department
 * lists, date, customer and email boxes, and search and export buttons with their format and type
 * lists, then a bottom panel holding a delete button. FrameworkInitialize creates the tree, so
 * every field is set before OnInit in the other partial part fills the lists and sets defaults.
 * Each button's Click is wired to a handler in that part. Two typed accessors cast the context's
 * application instance and profile.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using SydeLioSubsite;
using SydeLio;
using System.Xml.XPath;

namespace ASP
{
	public partial class dashboard_sessionlist_ascx : SydeLioController
	{
		protected DropDownList DDL_Agent;
		protected DropDownList DDL_Department;
		protected TextBox TB_Start;
		protected TextBox TB_End;
		protected TextBox TB_Customer;
		protected TextBox TB_Email;
		protected Button ButtonSearch;
		protected DropDownList DDL_ExportFormat;
		protected DropDownList DDL_ExportType;
		protected Button ButtonExport;
		protected Panel SearchPanel;
		protected Button ButtonDelete;
		protected Panel BottomPanel;

		/// <summary>
		/// Casts HttpContext.ApplicationInstance to the site's global_asax type; the cast throws if
		/// the running application class is a different type.
		/// </summary>
		protected global_asax ApplicationInstance
		{
			get
			{
				return ((global_asax)(this.Context.ApplicationInstance));
			}
		}

		protected DefaultProfile Profile
		{
			get
			{
				return ((DefaultProfile)(this.Context.Profile));
			}
		}

		/// <summary>
		/// Building the tree right after base initialization is what makes DDL_Agent and the other
		/// fields non-null when OnInit and postback data loading run.
		/// </summary>
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			BuildControlTree();
		}

		/// <summary>
		/// Width is given as a double but the int cast truncates it to whole pixels, so 190.9 would
		/// become 190.
		/// </summary>
		private static DropDownList CreateDropDown(string id, double width)
		{
			DropDownList list = new DropDownList();
			list.ID = id;
			list.Width = Unit.Pixel((int)width);
			list.CssClass = "form-control";
			return list;
		}

		private static TextBox CreateTextBox(string id, double width, string cssClass)
		{
			TextBox box = new TextBox();
			box.ID = id;
			box.Width = Unit.Pixel((int)width);
			box.CssClass = cssClass;
			return box;
		}

		private void BuildControlTree()
		{
			// search form
			DDL_Agent = CreateDropDown("DDL_Agent", 190);
			DDL_Department = CreateDropDown("DDL_Department", 190);

			TB_Start = CreateTextBox("TB_Start", 152, "form-control");
			// The format is only emitted as an HTML attribute for the browser; the server reads
			// the text with DateTime.TryParse in ParseDate.
			TB_Start.Attributes["data-date-format"] = "MM/DD/YYYY";

			TB_End = CreateTextBox("TB_End", 152, "form-control");
			TB_End.Attributes["data-date-format"] = "MM/DD/YYYY";

			TB_Customer = CreateTextBox("TB_Customer", 190, "form-control input-md");
			TB_Email = CreateTextBox("TB_Email", 151, "form-control input-md");

			ButtonSearch = new Button();
			ButtonSearch.ID = "ButtonSearch";
			ButtonSearch.CssClass = "btn btn-block btn-primary";
			ButtonSearch.Text = "Search";
			ButtonSearch.Click += new EventHandler(ButtonSearch_Click);

			DDL_ExportFormat = CreateDropDown("DDL_ExportFormat", 190);
			DDL_ExportFormat.Items.Add(new ListItem("csv", "csv"));
			DDL_ExportFormat.Items.Add(new ListItem("xml", "xml"));

			DDL_ExportType = CreateDropDown("DDL_ExportType", 190);
			// OnPreRender compares the stored value with "session"; any other value, here
			// "sessionchat", selects the export with chat messages.
			DDL_ExportType.Items.Add(new ListItem("Session List Only", "session"));
			DDL_ExportType.Items.Add(new ListItem("Chat Messages", "sessionchat"));

			ButtonExport = new Button();
			ButtonExport.ID = "ButtonExport";
			ButtonExport.CssClass = "btn btn-block btn-success";
			ButtonExport.Text = "Export";
			// If checkDateInput returns false the browser cancels the postback, and
			// ButtonExport_Click does not run.
			ButtonExport.OnClientClick = "return checkDateInput();";
			ButtonExport.Click += new EventHandler(ButtonExport_Click);

			SearchPanel = new Panel();
			SearchPanel.ID = "SearchPanel";
			SearchPanel.Controls.Add(DDL_Agent);
			SearchPanel.Controls.Add(DDL_Department);
			SearchPanel.Controls.Add(TB_Start);
			SearchPanel.Controls.Add(TB_End);
			SearchPanel.Controls.Add(TB_Customer);
			SearchPanel.Controls.Add(TB_Email);
			SearchPanel.Controls.Add(ButtonSearch);
			SearchPanel.Controls.Add(DDL_ExportFormat);
			SearchPanel.Controls.Add(DDL_ExportType);
			SearchPanel.Controls.Add(ButtonExport);

			// delete button
			ButtonDelete = new Button();
			ButtonDelete.ID = "ButtonDelete";
			ButtonDelete.CssClass = "btn btn-danger";
			ButtonDelete.Text = "Delete all search results";
			ButtonDelete.Click += new EventHandler(ButtonDelete_Click);

			BottomPanel = new Panel();
			BottomPanel.ID = "BottomPanel";
			// These literals only reproduce markup whitespace in the rendered HTML.
			BottomPanel.Controls.Add(new LiteralControl("\r\n\t"));
			BottomPanel.Controls.Add(ButtonDelete);
			BottomPanel.Controls.Add(new LiteralControl("\r\n"));

			Controls.Add(SearchPanel);
			Controls.Add(new LiteralControl("\r\n\r\n"));
			Controls.Add(BottomPanel);
			Controls.Add(new LiteralControl("\r\n\r\n"));
		}
	}
}
