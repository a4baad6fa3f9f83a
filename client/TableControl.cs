/*
 * Shows a list of rows as an HTML table, drawn through the mshtml DOM of an HtmlControl document.
 * The control builds a header row and a no-data div; AddColumn adds header cells, and AddRow gives
 * each TableRow two DOM rows, one for its cells and a details row under them. A row reads
 * Table.Columns and Table.ShowDetails each time it redraws, so it draws nothing until AddRow
 * attaches it. Sorting orders the row list, then re-appends each pair of DOM rows so the page
 * follows the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using mshtml;

namespace SydeLio.Controls
{
	public class TableOption
	{
	}

	public class TableColumn
	{
		public string Name;
		public string Title;
		/// <summary>
		/// Orders rows for sorting; when null, a click on this column's header leaves the order as
		/// it is.
		/// </summary>
		public Comparison<TableRow> Compare;
		/// <summary>The column's header cell.</summary>
		public HTMLTableCell _headercell;
	}

	/// <summary>
	/// A row of a TableControl: its cells' HTML (GetCellHTML) and, under it, its details
	/// (GetDetailHTML or SetDetailsHTML), shown always when the table's ShowDetails is set, else after
	/// a click on the row.
	/// </summary>
	public class TableRow
	{
		/// <summary>
		/// Null until AddRow and again after RemoveRow; the update methods return early while it is
		/// null.
		/// </summary>
		internal TableControl Table;
		internal HTMLTableRow _tr;
		internal HTMLTableRow _detailstr;
		bool _expanded;
		bool _visible = true;

		public virtual string GetCellHTML(string column, HTMLTableCell cell)
		{
			return "";
		}

		public virtual string GetDetailHTML()
		{
			return null;
		}

		/// <summary>
		/// A second click hides the details again, unless the table's ShowDetails keeps them shown.
		/// </summary>
		public virtual void OnClick()
		{
			_expanded = !_expanded;
			UpdateDetails();
		}

		protected virtual void SetDetailsHTML(HTMLTableCell detailscell)
		{
			detailscell.innerHTML = GetDetailHTML() ?? "";
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; UpdateVisible(); }
		}

		public void UpdateDetailsAsync()
		{
			AsyncManager.AddCallback(UpdateDetails);
		}

		public void UpdateAll()
		{
			if (Table == null) return;
			// Emptied first so that a repeated call rebuilds the cells instead of adding a second
			// set.
			_tr.innerHTML = "";
			foreach (TableColumn col in Table.Columns)
			{
				var cell = (HTMLTableCell)_tr.insertCell();
				cell.innerHTML = GetCellHTML(col.Name, cell) ?? "";
			}
			UpdateDetails();
		}

		void UpdateDetails()
		{
			if (Table == null) return;
			_detailstr.innerHTML = "";
			if (Table.ShowDetails || _expanded)
			{
				var cell = (HTMLTableCell)_detailstr.insertCell();
				// The one details cell spans every column; with three columns it gets colSpan 3.
				cell.setAttribute("colSpan", Table.Columns.Count.ToString());
				SetDetailsHTML(cell);
			}
			UpdateVisible();
		}

		void UpdateVisible()
		{
			// Before AddRow there are no DOM rows, so Visible only stores the flag, and the next
			// redraw applies it.
			if (_tr == null) return;
			_tr.style.display = _visible ? "" : "none";
			_detailstr.style.display = _visible ? "" : "none";
		}
	}

	/// <summary>
	/// A table of rows in an HtmlControl: a header row of columns (a click on a header sorts by it,
	/// unless DisableSort), rows with their details, and a text shown while there is no row.
	/// </summary>
	public class TableControl : HtmlControl
	{
		readonly List<TableRow> _rows = new List<TableRow>();
		internal readonly List<TableColumn> Columns = new List<TableColumn>();
		HTMLTable _table;
		HTMLTableRow _header;
		IHTMLElement _nodata;
		bool _sortable = true;
		TableColumn _sortcolumn;
		bool _sortdesc;

		public bool ShowDetails;

		public TableControl() : this(new TableOption())
		{
		}

		public TableControl(TableOption option)
		{
			LoadAboutBlank();
			var doc = (IHTMLDocument2)Document;
			_table = (HTMLTable)doc.createElement("TABLE");
			_table.style.width = "100%";
			_header = (HTMLTableRow)_table.insertRow();
			((IHTMLDOMNode)doc.body).appendChild(_table);
			_nodata = doc.createElement("DIV");
			((IHTMLDOMNode)doc.body).appendChild((IHTMLDOMNode)_nodata);
		}

		public TableColumn AddColumn(string name, string title)
		{
			var col = new TableColumn { Name = name, Title = title };
			col._headercell = (HTMLTableCell)_header.insertCell();
			var th = (HTMLButtonElement)col._headercell;
			col._headercell.innerText = title;
			// Columns added after DisableSort get no click handler.
			if (_sortable) th.onclick = new Action(() => SortBy(col));
			Columns.Add(col);
			return col;
		}

		public void DisableSort()
		{
			_sortable = false;
			foreach (TableColumn col in Columns) ((HTMLButtonElement)col._headercell).onclick = null;
		}

		public IHTMLElement GetNoDataDiv()
		{
			return _nodata;
		}

		public void AddRow(TableRow row, bool update)
		{
			row.Table = this;
			row._tr = (HTMLTableRow)_table.insertRow();
			// The details row goes in right after the cells row, so it sits under it.
			row._detailstr = (HTMLTableRow)_table.insertRow();
			((HTMLButtonElement)row._tr).onclick = new Action(row.OnClick);
			_rows.Add(row);
			if (update) row.UpdateAll();
			UpdateNoData();
		}

		public void RemoveRow(TableRow row)
		{
			// A row not in this table, or one already removed, leaves the table unchanged.
			if (!_rows.Remove(row)) return;
			((IHTMLDOMNode)row._tr).removeNode(true);
			((IHTMLDOMNode)row._detailstr).removeNode(true);
			row.Table = null;
			UpdateNoData();
		}

		public void ClearRows()
		{
			// Loops over a copy because RemoveRow changes _rows.
			foreach (TableRow row in _rows.ToArray()) RemoveRow(row);
		}

		public TableRow[] GetRows()
		{
			return _rows.ToArray();
		}

		public IEnumerable Rows
		{
			get { return _rows.ToArray(); }
		}

		public int RowCount
		{
			get { return _rows.Count; }
		}

		void UpdateNoData()
		{
			_nodata.style.display = _rows.Count == 0 ? "" : "none";
		}

		void SortBy(TableColumn col)
		{
			if (col.Compare == null) return;
			// The first click on a column sorts ascending, a second click on the same column sorts
			// descending, and a third sorts ascending again. A click on any other column always
			// starts ascending.
			_sortdesc = _sortcolumn == col && !_sortdesc;
			_sortcolumn = col;
			_rows.Sort(col.Compare);
			if (_sortdesc) _rows.Reverse();
			// appendChild moves a row already in the table to its end, so appending in list order
			// rebuilds the page's order while the header row stays first.
			foreach (TableRow row in _rows)
			{
				((IHTMLDOMNode)_table).appendChild((IHTMLDOMNode)row._tr);
				((IHTMLDOMNode)_table).appendChild((IHTMLDOMNode)row._detailstr);
			}
		}
	}
}
