<%@ Control Language="C#" ClassName="sessionlist_view" Inherits="ASP.dashboard_sessionlist_ascx" %>
<asp:PlaceHolder runat="server">
<div class="panel">
	<h2>Chat history</h2>
	<p>Above: agent, department, from and to (MM/DD/YYYY), customer, e-mail; Search; the export format and what to export, Export; and the deletion of all the chats found.</p>
	<table id="sessionlist" border="1" cellpadding="4">
		<thead><tr><th>Time</th><th>Customer</th><th>E-mail</th><th>IP address</th><th>Agent</th><th>Transcript</th></tr></thead>
		<tbody>
<% foreach (var s in Sessions) { %>
			<tr>
				<td><%= s.BeginTime.ToString("yyyy-MM-dd HH:mm") %></td>
				<td><%= Server.HtmlEncode(s.DisplayName) %></td>
				<td><%= Server.HtmlEncode(s.Email) %></td>
				<td><%= Server.HtmlEncode(s.IPAddress) %></td>
				<td><%= Server.HtmlEncode(s.AgentUserId) %></td>
				<td><a href="sessionitem.ascx?sessionid=<%= s.SessionId %>">View</a></td>
			</tr>
<% } %>
		</tbody>
	</table>
	<p>
		<%= TotalCount %> chats, page <%= PageIndex + 1 %> of <%= Math.Max(1, (TotalCount + PageSize - 1) / PageSize) %>
<% if (PageIndex > 0) { %> <a href="?page=<%= PageIndex %>" onclick="return goPage(this)">Previous</a><% } %>
<% if ((PageIndex + 1) * PageSize < TotalCount) { %> <a href="?page=<%= PageIndex + 2 %>" onclick="return goPage(this)">Next</a><% } %>
	</p>
</div>
<script>
	// Another page of the same search: the form, which keeps the search, posted to that page's address.
	function goPage(link) {
		var form = document.forms[0];
		form.action = link.href;
		form.submit();
		return false;
	}
	function checkDateInput() {
		if (document.querySelector("input[id$='TB_Start']").value) return true;
		alert("Please select a date range when exporting.");
		return false;
	}
</script>
</asp:PlaceHolder>
