<%@ Control Language="C#" AutoEventWireup="false" Inherits="dashboard_missed_chats_ascx" %>
<div class="panel">
	<h2>Missed chats</h2>
	<asp:Panel ID="SearchPanel" runat="server">
		<table>
			<tr>
				<td>Agent</td><td><asp:DropDownList ID="DDL_Agent" runat="server" /></td>
				<td>Department</td><td><asp:DropDownList ID="DDL_Department" runat="server" /></td>
			</tr>
			<tr>
				<td>From</td><td><asp:TextBox ID="TB_Start" runat="server" /></td>
				<td>To</td><td><asp:TextBox ID="TB_End" runat="server" /></td>
			</tr>
			<tr>
				<td>Customer</td><td><asp:TextBox ID="TB_Customer" runat="server" /></td>
				<td>E-mail</td><td><asp:TextBox ID="TB_Email" runat="server" /></td>
			</tr>
		</table>
		<p>
			<asp:Button ID="ButtonSearch" runat="server" Text="Search" OnClick="ButtonSearch_Click" />
			<asp:DropDownList ID="DDL_ExportFormat" runat="server">
				<asp:ListItem Value="csv">CSV</asp:ListItem>
				<asp:ListItem Value="xml">XML</asp:ListItem>
			</asp:DropDownList>
			<asp:Button ID="ButtonExport" runat="server" Text="Export" OnClick="ButtonExport_Click" />
		</p>
	</asp:Panel>
	<table id="missed_chats" border="1" cellpadding="4">
		<thead><tr><th>Time</th><th>Customer</th><th>E-mail</th><th>IP address</th><th>Agent</th><th>Department</th><th>Question</th></tr></thead>
		<tbody>
<% foreach (var s in Sessions) { %>
			<tr>
				<td><%= s.BeginTime.ToString("yyyy-MM-dd HH:mm") %></td>
				<td><%= Server.HtmlEncode(s.DisplayName) %></td>
				<td><%= Server.HtmlEncode(s.Email) %></td>
				<td><%= Server.HtmlEncode(s.IPAddress) %></td>
				<td><%= Server.HtmlEncode(s.Agent) %></td>
				<td><%= Server.HtmlEncode(s.Department) %></td>
				<td><%= Server.HtmlEncode(s.Question) %></td>
			</tr>
<% } %>
		</tbody>
	</table>
	<asp:Panel ID="BottomPanel" runat="server">
		<p><asp:Button ID="ButtonDelete" runat="server" Text="Delete all search results" /></p>
	</asp:Panel>
</div>
