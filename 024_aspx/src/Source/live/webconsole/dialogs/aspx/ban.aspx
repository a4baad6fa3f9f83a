<%@ Page Language="C#" AutoEventWireup="false" CodeFile="ban.aspx.cs" Inherits="webconsole_dialogs_aspx_ban" EnableSessionState="True" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="X-UA-Compatible" content="IE=edge" />
    <title>Ban Visitor</title>
	<link href="dialogpage.css" rel="stylesheet" />
	<link href="../../style/style.css" rel="stylesheet" />
	<style>
            .mesagess
            {
	            margin-top:200px;
	            padding-left:50px;
            }

            .banbutton
            {
	            width:150px;
            }
    	
            .graypart
            {
	            width:100%;
	            height:150px;
	            border:1px solid #535155;
	            background:#cbcbcf;
            }
            .whitepart
            {
	             width:100%;
	             height:150px;
	             border:1px solid #535155;
            }
            .blockeddiv
            {
                margin: 5px 0;
	            border:1px solid #535155;
	            background:#cbcbcf;
	            height:100px;
            }
	</style>
    <style type="text/css">
        .grid th
        {
            display: none;
			padding: 3px;
        }
		.grid .itemblock
		{
			color:green;
			width:200px;
		}
		.grid .deletebutton input
		{
			border:solid 1px #cbcbcf;
			height:20px;
			width:100px;
		}
        .centerdiv
        {
            width:500px;
            margin:0px;
        }
	</style>
</head>
<body style="width: 100%; background: #f9f9f9; padding: 0px;">
	<form runat="server" id="form1">
		<div id="centerdiv" class="popuppanel" style="width: 550px; margin: 0">
			<div id="messagerow" class="MessageRow messages">
				<asp:Label runat="server" ID="errlabel" />
			</div>
			<table>
				<tr>
					<td>
						<label>IP Address:</label></td>
					<td>
						<asp:TextBox runat="server" ID="tbnewip" /></td>
					<td>
						<button id="btnbantb" runat="server" class="banbutton" onserverclick="btnbantb_Click">
							<img src="../../images/im_blocked.png" style="margin-bottom: -3px;" />
							Block</button>
					</td>
				</tr>
				<% if (cust != null) { %>
				<tr>
					<td><%=HttpUtility.HtmlEncode(cust.DisplayName)%>'s IP Address: </td>
					<td>
						<input name="clientip" type="text" id="clientip" value="<%=cust.IPAddress %>" disabled="disabled" /></td>
					<td>
						<button id="btnbanip" runat="server" class="banbutton" onserverclick="btnbanip_Click">
							<img src="../../images/im_blocked.png" style="margin-bottom: -3px;" />
							Block
						</button>
					</td>
				</tr>
				<% } %>
			</table>
			<div style="margin-top: 15px;">
				<asp:DataGrid runat="server" ID="datagrid1" CssClass="grid" DataKeyField="RuleId" Style="width: 100%;" AutoGenerateColumns="false" CellPadding="3" ShowHeader="false" OnItemCommand="datagrid1_ItemCommand">
					<Columns>
						<asp:BoundColumn DataField="RuleId" HeaderText="ID" Visible="False" />
						<asp:BoundColumn DataField="Expression" DataFormatString="IP: {0}" HeaderText="IP" />
						<asp:BoundColumn DataField="Expression" DataFormatString="BLOCKED" HeaderText="IP" ItemStyle-CssClass="itemblock" />
						<asp:ButtonColumn Text="Unblock" ButtonType="PushButton" CommandName="DoDelete" ItemStyle-CssClass="deletebutton" />
					</Columns>
				</asp:DataGrid>
			</div>
		</div>
	</form>
</body>
</html>
