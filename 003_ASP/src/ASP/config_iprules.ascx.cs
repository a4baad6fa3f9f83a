/*
 * Renders an admin panel for listing, adding, editing and deleting IP access rules, with all
 * storage going through a SubsiteService. The whole control tree is built in code from
 * FrameworkInitialize, so the controls exist before posted data and click events are processed.
 * That tree holds the add form and a grid with three template columns plus Update and Delete
 * button columns. The grid is bound from the service on the first request, after an add or delete,
 * and after an Update All in which no row failed. Each expression is checked with
 * IPChecker.TestIPList before saving, and a failed check turns its text box yellow instead of
 * saving.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;
using SydeLioSubsite;

namespace ASP
{
    /// <summary>
    /// Request order is: FrameworkInitialize builds the controls, OnInit reads the current account,
    /// OnLoad binds the grid on the first request, then a click or grid command handler runs and
    /// may rebind.
    /// </summary>
    public class dashboard_config_iprules_ascx : SydeLioController
    {
        /// <summary>
        /// These controls are created in BuildControlTree rather than in declared markup, so they
        /// are null until FrameworkInitialize has run.
        /// </summary>
        protected DropDownList ddl_new_op;
        protected TextBox tb_new_exp;
        protected DropDownList sel_new_sort;
        protected Button ButtnAddNew;
        protected DataGrid DataGrid1;
        protected Button ButtonUpdateAll;

        /// <summary>
        /// Customer id of the current account as a string, set in OnInit.
        /// </summary>
        private string _siteid;
        /// <summary>
        /// Passed as the first argument to every SubsiteService call in this class.
        /// </summary>
        private string authinfo;

        /// <summary>
        /// Created with each control instance, so a single service object serves all handlers
        /// within one request.
        /// </summary>
        SubsiteService service = new SubsiteService();

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            this.Title = "IP Access Rules";

            // The current account is read here, and its customer id is stored in _siteid.
            Account account = SiteUtility.GetCurrentAccount(true);
            _siteid = account.Customer.CustomerId.ToString();
        }

        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);

            // On postback the grid rows are rebuilt from view state with the posted edits. Binding
            // here would replace them with stored data before the click handlers read the text
            // boxes.
            if (!IsPostBack)
            {
                BindGrid();
            }
        }

        private void BindGrid()
        {
            // The returned items must expose RuleId, Expression, Sort and Mode, because
            // DataKeyField and the three column templates evaluate these names.
            DataGrid1.DataSource = service.GetIPRules(authinfo);
            DataGrid1.DataBind();
        }

        private void ButtnAddNew_Click(object sender, EventArgs args)
        {
            string exp = tb_new_exp.Text.Trim();

            try
            {
                // Any exception from the check counts as an invalid expression; the rule is then
                // neither saved nor the grid rebound.
                IPChecker.TestIPList(exp);
            }
            catch (Exception)
            {
                this.tb_new_exp.BackColor = System.Drawing.Color.Yellow;
                return;
            }
            // BackColor is kept in view state, so a highlight from an earlier failed attempt must
            // be cleared explicitly once the text passes.
            this.tb_new_exp.BackColor = System.Drawing.Color.Empty;

            // Falls back to priority 1 if the selected value does not parse, for example if it is
            // empty.
            int sort = 1;
            try
            {
                sort = int.Parse(this.sel_new_sort.SelectedValue);
            }
            catch { }

            // The mode is the list value, either "Deny" or "Allow".
            service.AddIPRule(authinfo, exp, sort, this.ddl_new_op.SelectedValue);

            BindGrid();
        }

        private void DataGrid1_DeleteCommand(object sender, DataGridCommandEventArgs args)
        {
            // DataKeys holds the RuleId of each bound row by position. Clicking Delete on the
            // third row gives ItemIndex 2, and DataKeys[2] is that row's RuleId.
            int ruleid = Convert.ToInt32(DataGrid1.DataKeys[args.Item.ItemIndex]);
            service.RemoveIPRule(authinfo, ruleid);
            BindGrid();
        }

        private void DataGrid1_UpdateCommand(object sender, DataGridCommandEventArgs args)
        {
            // Saves one row and does not rebind, so the row keeps the posted values, including any
            // yellow highlight.
            UpdateItem(args.Item);
        }

        private void ButtonUpdateAll_Click(object sender, EventArgs args)
        {
            // Each row is validated and saved on its own, so valid rows are stored even when other
            // rows fail.
            foreach (DataGridItem item in DataGrid1.Items)
            {
                UpdateItem(item);
            }

            // When any row failed, the rebind is skipped so the highlighted rows keep the text the
            // user typed.
            if (!updatefailed)
            {
                BindGrid();
                this.Alert("All items have been updated.");
            }
        }

        /// <summary>
        /// Set to true by UpdateItem when a row's expression fails the check. It is not reset here,
        /// and it starts false on each request because each request gets a fresh control instance.
        /// </summary>
        private bool updatefailed = false;

        private void UpdateItem(DataGridItem griditem)
        {
            // Loads the stored rule and overwrites only its Sort, Expression and Mode before
            // passing it back to UpdateIPRule.
            int ruleid = Convert.ToInt32(DataGrid1.DataKeys[griditem.ItemIndex]);
            var iprule = service.GetIPRule(authinfo, ruleid);

            // These IDs must match those given in BuildExpressionTemplate, BuildSortTemplate and
            // BuildModeTemplate, or FindControl returns null.
            TextBox tb = (TextBox)griditem.FindControl("TextBox1");
            string exp = tb.Text.Trim();

            try
            {
                IPChecker.TestIPList(exp);
            }
            catch (Exception)
            {
                // Returns before the priority and mode are read, so nothing on this row is saved.
                updatefailed = true;
                tb.BackColor = System.Drawing.Color.Yellow;
                return;
            }
            tb.BackColor = System.Drawing.Color.Empty;

            TextBox tb_sort = (TextBox)griditem.FindControl("TextBox2");
            // Any integer text is accepted here. Text that does not parse, such as "abc", is
            // ignored and the stored priority is kept.
            try
            {
                iprule.Sort = int.Parse(tb_sort.Text);
            }
            catch { }

            iprule.Expression = exp;

            DropDownList ddl = (DropDownList)griditem.FindControl("DropDownList1");
            iprule.Mode = ddl.SelectedValue;

            service.UpdateIPRule(authinfo, iprule);
        }

        /// <summary>
        /// Runs before Init, so the controls exist when posted values and view state are loaded and
        /// events are raised.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // Static heading and help markup. The formats listed in it are display text only and
            // play no part in the validation.
            Controls.Add(new LiteralControl(
                "\r\n<div class=\"panel panel-primary\">\r\n" +
                "    <div class=\"panel-heading\">\r\n" +
                "        <h3 class=\"panel-title\">IP Access Rules</h3>\r\n" +
                "    </div>\r\n\r\n" +
                "    <div class=\"form-horizontal\">\r\n" +
                "        <div class=\"panel-body\">\r\n" +
                "            <p>\r\n" +
                "                You can choose to block/allow a range of IP addresses as well as blocking/allowing\r\n" +
                "\t\t\t\tindividual IP addresses. By default the rule list will be empty, meaning that there\r\n" +
                "\t\t\t\tare no particular restrictions on access to your instance. Rules will be applied in order of priority. \r\n" +
                "            </p>\r\n" +
                "            <p>\r\n" +
                "                You can express an IP range by using a hyphen (-) and you can use a wildcard within\r\n" +
                "\t\t\t\t\ta range by using an asterisk (*). Entries that begin with an exclamation point (!)\r\n" +
                "\t\t\t\t\tdefine an IP or range of IP to be excluded.\r\n" +
                "            </p>\r\n" +
                "            <br />\r\n" +
                "            <div class=\"row\">\r\n" +
                "                <!-- BEGIN LEFT PANEL -->\r\n" +
                "                <div class=\"col-md-3 left-inbox\">\r\n" +
                "                    <ul class=\"list-group\">\r\n" +
                "                        <li class=\"list-group-item list-group-item-primary\">Formats</li>\r\n" +
                "                        <li class=\"list-group-item list-group-item\">192.168.1.20 = single IP address</li>\r\n" +
                "                        <li class=\"list-group-item list-group-item\">192.= implies 192.*.*.*</li>\r\n" +
                "                        <li class=\"list-group-item list-group-item\">192.168.1.0-192.168.1.255 = IP range</li>\r\n" +
                "                        <li class=\"list-group-item list-group-item\">!192.168. = excluding 192.168.*.*</li>\r\n" +
                "                        <li class=\"list-group-item list-group-item\">192.168.1.10|192.168.1.20|192.168.1.30 = multiple expressions. \r\n" +
                "\t\t\t\t\t\t(|) means \"or\".</li>\r\n" +
                "                    </ul>\r\n" +
                "                </div>\r\n" +
                "                <!-- BEGIN RIGHT PANEL -->\r\n" +
                "                <div class=\"col-md-9 right-inbox\">\r\n" +
                "                    <div class=\"panel panel-default\">\r\n" +
                "                        <div class=\"panel-heading\">\r\n" +
                "                            <div class=\"btn-group\">\r\n" +
                "                                <table style=\"width:450px\">\r\n" +
                "                                    <tr>\r\n" +
                "                                        <td>Action</td>\r\n" +
                "                                        <td>\r\n" +
                "                                            "));

            // These list values become the rule's Mode and must match the strings the grid's
            // DropDownList1 offers.
            ddl_new_op = new DropDownList();
            ddl_new_op.ID = "ddl_new_op";
            ddl_new_op.Width = Unit.Pixel(100);
            ddl_new_op.CssClass = "form-control";
            ddl_new_op.Items.Add(new ListItem("Deny", "Deny"));
            ddl_new_op.Items.Add(new ListItem("Allow", "Allow"));
            Controls.Add(ddl_new_op);

            Controls.Add(new LiteralControl(
                "</td>\r\n" +
                "                                        <td>IP&nbsp;</td>\r\n" +
                "                                        <td>\r\n" +
                "                                            "));

            tb_new_exp = new TextBox();
            tb_new_exp.ID = "tb_new_exp";
            tb_new_exp.Width = Unit.Pixel(135);
            tb_new_exp.CssClass = "form-control";
            tb_new_exp.Attributes["placeholder"] = "192.168.0.1";
            Controls.Add(tb_new_exp);

            Controls.Add(new LiteralControl(
                "</td>\r\n" +
                "                                        <td>Priority</td>\r\n" +
                "                                        <td>\r\n" +
                "                                            "));

            // New rules can only pick priorities 1 to 4, while the grid's priority text box
            // accepts any integer.
            sel_new_sort = new DropDownList();
            sel_new_sort.ID = "sel_new_sort";
            sel_new_sort.Width = Unit.Pixel(70);
            sel_new_sort.CssClass = "form-control";
            sel_new_sort.Items.Add(new ListItem("1", "1"));
            sel_new_sort.Items.Add(new ListItem("2", "2"));
            sel_new_sort.Items.Add(new ListItem("3", "3"));
            sel_new_sort.Items.Add(new ListItem("4", "4"));
            Controls.Add(sel_new_sort);

            Controls.Add(new LiteralControl(
                "</td>\r\n" +
                "                                        <td></td>\r\n\r\n" +
                "                                    </tr>\r\n" +
                "                                </table>\r\n" +
                "                            </div>\r\n" +
                "                            <div class=\"pull-right\">\r\n" +
                "                                "));

            ButtnAddNew = new Button();
            ButtnAddNew.ID = "ButtnAddNew";
            ButtnAddNew.Text = "Add New Rule";
            ButtnAddNew.CssClass = "btn btn-primary";
            // Event handlers are wired here because there is no markup to declare them.
            ButtnAddNew.Click += new EventHandler(ButtnAddNew_Click);
            Controls.Add(ButtnAddNew);

            Controls.Add(new LiteralControl(
                "\r\n" +
                "                            </div>\r\n" +
                "                        </div>\r\n" +
                "                        <div class=\"panel-body\">\r\n" +
                "                            "));

            // RuleId must be a property of each item returned by GetIPRules; DataKeys is filled
            // from it.
            DataGrid1 = new DataGrid();
            DataGrid1.DataKeyField = "RuleId";
            DataGrid1.ID = "DataGrid1";
            DataGrid1.CssClass = "table table-hover";
            DataGrid1.AutoGenerateColumns = false;
            DataGrid1.GridLines = GridLines.None;

            // Each template column builds its cell controls through a builder method, once per
            // grid row.
            TemplateColumn expColumn = new TemplateColumn();
            expColumn.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildExpressionTemplate));
            expColumn.HeaderText = "IP Address";
            DataGrid1.Columns.Add(expColumn);

            TemplateColumn sortColumn = new TemplateColumn();
            sortColumn.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildSortTemplate));
            sortColumn.HeaderText = "Priority";
            DataGrid1.Columns.Add(sortColumn);

            TemplateColumn modeColumn = new TemplateColumn();
            modeColumn.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildModeTemplate));
            modeColumn.HeaderText = "Action";
            DataGrid1.Columns.Add(modeColumn);

            ButtonColumn updateColumn = new ButtonColumn();
            updateColumn.Text = "Update";
            updateColumn.ButtonType = ButtonColumnType.PushButton;
            // DataGrid raises UpdateCommand for a button whose CommandName is "Update", and
            // DeleteCommand for "Delete".
            updateColumn.CommandName = "Update";
            DataGrid1.Columns.Add(updateColumn);

            ButtonColumn deleteColumn = new ButtonColumn();
            deleteColumn.Text = "Delete";
            deleteColumn.ButtonType = ButtonColumnType.PushButton;
            deleteColumn.CommandName = "Delete";
            DataGrid1.Columns.Add(deleteColumn);

            // These handlers receive the clicked row through args.Item.
            DataGrid1.DeleteCommand += new DataGridCommandEventHandler(DataGrid1_DeleteCommand);
            DataGrid1.UpdateCommand += new DataGridCommandEventHandler(DataGrid1_UpdateCommand);
            Controls.Add(DataGrid1);

            Controls.Add(new LiteralControl(
                "\r\n" +
                "                        </div>\r\n" +
                "                    </div>\r\n\r\n" +
                "            \r\n\r\n" +
                "            <div>\r\n" +
                "                "));

            ButtonUpdateAll = new Button();
            ButtonUpdateAll.ID = "ButtonUpdateAll";
            ButtonUpdateAll.Text = "Update All Rules";
            ButtonUpdateAll.CssClass = "btn btn-success";
            ButtonUpdateAll.Click += new EventHandler(ButtonUpdateAll_Click);
            Controls.Add(ButtonUpdateAll);

            Controls.Add(new LiteralControl(
                "\r\n" +
                "            </div>\r\n" +
                "                </div>\r\n" +
                "                <!-- END RIGHT PANEL -->\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n" +
                "</div>\r\n"));
        }

        /// <summary>
        /// Builds one expression cell. The ID TextBox1 is unique per row because each DataGridItem
        /// is its own naming container.
        /// </summary>
        private void BuildExpressionTemplate(Control container)
        {
            container.Controls.Add(new LiteralControl("\r\n                                            "));

            TextBox tb = new TextBox();
            tb.ID = "TextBox1";
            tb.Width = Unit.Pixel(170);
            tb.CssClass = "form-control";
            // DataBinding fires only during DataBind. On a postback without rebinding, the text
            // comes from view state and posted data instead.
            tb.DataBinding += new EventHandler(TextBox1_DataBinding);
            container.Controls.Add(tb);

            container.Controls.Add(new LiteralControl("\r\n                                        "));
        }

        private void TextBox1_DataBinding(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // During binding the text box's BindingContainer is its row, and item.DataItem is the
            // bound rule. Outside binding DataItem is not set.
            DataGridItem item = (DataGridItem)tb.BindingContainer;
            // A null Expression is shown as an empty string.
            tb.Text = Convert.ToString(DataBinder.Eval(item.DataItem, "Expression"), CultureInfo.CurrentCulture);
        }

        private void BuildSortTemplate(Control container)
        {
            container.Controls.Add(new LiteralControl("\r\n                                            "));

            TextBox tb = new TextBox();
            tb.ID = "TextBox2";
            tb.Width = Unit.Pixel(48);
            tb.CssClass = "form-control";
            tb.DataBinding += new EventHandler(TextBox2_DataBinding);
            container.Controls.Add(tb);

            container.Controls.Add(new LiteralControl("\r\n                                        "));
        }

        private void TextBox2_DataBinding(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            DataGridItem item = (DataGridItem)tb.BindingContainer;
            // Formats the rule's Sort value with the current culture for display in the editable
            // priority box.
            tb.Text = Convert.ToString(DataBinder.Eval(item.DataItem, "Sort"), CultureInfo.CurrentCulture);
        }

        private void BuildModeTemplate(Control container)
        {
            container.Controls.Add(new LiteralControl("\r\n                                            "));

            // Offers the same two values as ddl_new_op.
            DropDownList ddl = new DropDownList();
            ddl.ID = "DropDownList1";
            ddl.Width = Unit.Pixel(100);
            ddl.CssClass = "form-control";
            ddl.Items.Add(new ListItem("Deny", "Deny"));
            ddl.Items.Add(new ListItem("Allow", "Allow"));
            ddl.DataBinding += new EventHandler(DropDownList1_DataBinding);
            container.Controls.Add(ddl);

            container.Controls.Add(new LiteralControl("\r\n                                        "));
        }

        private void DropDownList1_DataBinding(object sender, EventArgs e)
        {
            DropDownList ddl = (DropDownList)sender;
            DataGridItem item = (DataGridItem)ddl.BindingContainer;
            // If Mode is neither "Deny" nor "Allow", setting SelectedValue throws
            // ArgumentOutOfRangeException during binding.
            ddl.SelectedValue = Convert.ToString(DataBinder.Eval(item.DataItem, "Mode"), CultureInfo.CurrentCulture);
        }
    }
}
