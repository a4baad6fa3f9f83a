<%@ Control Language="C#" AutoEventWireup="false" CodeFile="config_iprules.ascx.cs" Inherits="dashboard_config_iprules" %>
<div class="container">
    <div class="row">
        <div class="col-md-12">
            <div>
                <!-- RIGHT PANEL -->
                <div>
                    <div class="panel panel-default">
                        <div class="panel-heading">
                            <div>
                                <table>
                                    <tr>
                                        <td>Action</td>
                                        <td>
                                            <asp:DropDownList ID="ddl_new_op" runat="server" Width="100px" CssClass="form-control">
                                                <asp:ListItem Value="Deny">Deny</asp:ListItem>
                                                <asp:ListItem Value="Allow">Allow</asp:ListItem>
                                            </asp:DropDownList></td>
                                        <td>IP&nbsp;</td>
                                        <td>
                                            <asp:TextBox ID="tb_new_exp" runat="server" Width="135px" CssClass="form-control" placeholder="192.168.0.1"></asp:TextBox></td>
                                        <td>Priority</td>
                                        <td>
                                            <asp:DropDownList ID="sel_new_sort" runat="server" Width="70px" CssClass="form-control">
                                                <asp:ListItem Value="1">1</asp:ListItem>
                                                <asp:ListItem Value="2">2</asp:ListItem>
                                                <asp:ListItem Value="3">3</asp:ListItem>
                                                <asp:ListItem Value="4">4</asp:ListItem>
                                            </asp:DropDownList></td>
                                    </tr>
                                </table>
                                <asp:Button ID="ButtnAddNew" runat="server" Text="Add New Rule" CssClass="btn btn-primary" OnClick="ButtnAddNew_Click" />
                            </div>
                        </div>
                        <div class="panel-body">
                            <asp:DataGrid ID="DataGrid1" runat="server" DataKeyField="RuleId" CssClass="table table-hover" AutoGenerateColumns="False" GridLines="None" OnDeleteCommand="DataGrid1_DeleteCommand" OnUpdateCommand="DataGrid1_UpdateCommand">
                                <HeaderStyle />
                                <Columns>
                                    <asp:TemplateColumn HeaderText="IP Address">
                                        <ItemTemplate>
                                            <asp:TextBox ID="TextBox1" runat="server" Width="170px" CssClass="form-control" Text='<%# DataBinder.Eval(Container.DataItem, "Expression") %>'></asp:TextBox>
                                        </ItemTemplate>
                                    </asp:TemplateColumn>
                                    <asp:TemplateColumn HeaderText="Priority">
                                        <ItemTemplate>
                                            <asp:TextBox ID="TextBox2" runat="server" Width="48px" CssClass="form-control" Text='<%# DataBinder.Eval(Container.DataItem, "Sort") %>'></asp:TextBox>
                                        </ItemTemplate>
                                    </asp:TemplateColumn>
                                    <asp:TemplateColumn HeaderText="Action">
                                        <ItemTemplate>
                                            <asp:DropDownList ID="DropDownList1" runat="server" Width="100px" CssClass="form-control" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "Mode") %>'>
                                                <asp:ListItem Value="Deny">Deny</asp:ListItem>
                                                <asp:ListItem Value="Allow">Allow</asp:ListItem>
                                            </asp:DropDownList>
                                        </ItemTemplate>
                                    </asp:TemplateColumn>
                                    <asp:ButtonColumn Text="Update" ButtonType="PushButton" CommandName="Update"></asp:ButtonColumn>
                                    <asp:ButtonColumn Text="Delete" ButtonType="PushButton" CommandName="Delete"></asp:ButtonColumn>
                                </Columns>
                            </asp:DataGrid>
                        </div>
                    </div>

            

            <div>
                <asp:Button ID="ButtonUpdateAll" runat="server" Text="Update All Rules" CssClass="btn btn-success" OnClick="ButtonUpdateAll_Click" />
            </div>
                </div>
                <!-- END RIGHT PANEL -->
            </div>
        </div>
    </div>
</div>
