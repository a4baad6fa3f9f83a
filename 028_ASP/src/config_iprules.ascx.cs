using System;
using System.Web;
using System.Web.UI.WebControls;
using SydeLio;

public partial class dashboard_config_iprules : SydeLioController
{
	string _siteid;

    /// <summary>
    /// One service client per control instance handles every rule lookup, add, update and delete
    /// below.
    /// </summary>
    private SydeLioSubsite.SubsiteService service = new SydeLioSubsite.SubsiteService();

	protected override void OnInit(EventArgs e)
	{
		base.OnInit (e);
		Title = "IP Access Rules";
		var acct = SiteUtility.GetCurrentAccount(true);
        _siteid = acct.Customer.CustomerId.ToString();
	}

	protected override void OnLoad(EventArgs args)
	{
		base.OnLoad(args);
		// Binding only on the first request keeps typed values in the grid's text boxes across
		// postbacks, so the update handlers read the user's edits rather than freshly bound data.
		if (!IsPostBack)
		{
			BindGrid();
		}
	}

    string authinfo;

	private void BindGrid()
	{
        var doc = service.GetIPRules(authinfo);
		DataGrid1.DataSource = doc;
		DataGrid1.DataBind();
    }

	private void ButtnAddNew_Click(object sender, EventArgs args)
	{
		var ip = tb_new_exp.Text.Trim();
		try
		{
			// Invalid input is signalled by an exception, so any failure turns the box yellow and
			// returns before the service is called.
			SydeLio.IPChecker.TestIPList(ip);
		}
		catch (Exception)
		{
			tb_new_exp.BackColor = System.Drawing.Color.Yellow;
			return;
		}

		tb_new_exp.BackColor = System.Drawing.Color.Empty;

        // Falls back to sort 1 when the selected value is not an integer.
        int sort = 1;
		try { sort = Int32.Parse(sel_new_sort.SelectedValue); }
		catch { }

        service.AddIPRule(authinfo, ip, sort, ddl_new_op.SelectedValue);
        BindGrid();
	}

	private void DataGrid1_DeleteCommand(object sender, DataGridCommandEventArgs args)
	{
		int id = Convert.ToInt32(DataGrid1.DataKeys[args.Item.ItemIndex]);
        service.RemoveIPRule(authinfo, id);
        BindGrid();
	}

    private void DataGrid1_UpdateCommand(object sender, DataGridCommandEventArgs args)
    {
        UpdateItem(args.Item);
    }

    /// <summary>
    /// Set by UpdateItem when a row fails validation, which stops ButtonUpdateAll_Click from
    /// rebinding and so keeps the yellow highlights visible.
    /// </summary>
    private bool updatefailed;
	private void ButtonUpdateAll_Click(object sender, EventArgs args)
	{
		// Rows are saved one by one, so an invalid row is skipped while later valid rows are still
		// saved.
		foreach (DataGridItem item in DataGrid1.Items)
			UpdateItem(item);

        if (!updatefailed)
        {
            BindGrid();
            this.Alert("All items have been updated.");
        }
	}

	private void UpdateItem(DataGridItem griditem)
	{
		int id = Convert.ToInt32(DataGrid1.DataKeys[griditem.ItemIndex]);
        // The stored rule is fetched first so that fields not edited in the grid keep their values
        // when it is sent back.
        AppRule rule = service.GetIPRule(authinfo, id);

		var tb_exp = (TextBox)griditem.FindControl("TextBox1");
		string exp = tb_exp.Text.Trim();
		try
		{
			SydeLio.IPChecker.TestIPList(exp);
		}
		catch (Exception)
		{
            updatefailed = true;
			tb_exp.BackColor = System.Drawing.Color.Yellow;
			return;
		}

		tb_exp.BackColor = System.Drawing.Color.Empty;

		// Unparseable text leaves the stored sort unchanged.
		try { rule.Sort = Int32.Parse(((TextBox)griditem.FindControl("TextBox2")).Text); }
		catch { }

		rule.Expression = exp;
		rule.Mode = ((DropDownList)griditem.FindControl("DropDownList1")).SelectedValue;
        service.UpdateIPRule(authinfo, rule);
	}

}
