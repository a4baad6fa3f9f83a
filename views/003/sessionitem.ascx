<%@ Control Language="C#" ClassName="sessionitem_view" Inherits="ASP.dashboard_sessionitem_ascx" %>
<div class="panel">
	<h2>Chat transcript</h2>
	<table id="session_info">
		<tr><td>Customer</td><td><%= Server.HtmlEncode(Session.DisplayName) %></td></tr>
		<tr><td>E-mail</td><td><%= Server.HtmlEncode(Session.Email) %></td></tr>
		<tr><td>IP address</td><td><%= Server.HtmlEncode(Session.IPAddress) %></td></tr>
		<tr><td>Agent</td><td><%= Server.HtmlEncode(Session.AgentUserId) %></td></tr>
		<tr><td>Began</td><td><%= Session.BeginTime.ToString("yyyy-MM-dd HH:mm:ss") %></td></tr>
		<tr><td>Question</td><td><%= Server.HtmlEncode(Session.Question) %></td></tr>
		<tr><td>Comment</td><td><%= Server.HtmlEncode(Comment) %></td></tr>
<% foreach (var item in CustomDataItems) { %>
		<tr><td><%= Server.HtmlEncode(item.Name) %></td><td><%= Server.HtmlEncode(item.Value) %></td></tr>
<% } %>
	</table>
	<h3>Messages</h3>
	<table id="session_messages" border="1" cellpadding="4">
<% foreach (var msg in Messages) { %>
		<tr>
			<td><%= msg.Time.ToString("HH:mm:ss") %></td>
			<td><%= Server.HtmlEncode(msg.Sender) %></td>
			<td><%= string.IsNullOrEmpty(msg.Html) ? Server.HtmlEncode(msg.Text) : msg.Html %></td>
		</tr>
<% } %>
	</table>
	<h3>Send the transcript by e-mail</h3>
	<p><input id="email_to" type="email" /> <button type="button" id="email_send">Send</button></p>
</div>
<script>
	document.getElementById("email_send").onclick = function () {
		var request = new XMLHttpRequest();
		request.open("GET", "sessionitem-email.aspx?sessionid=<%= Session.SessionId %>&email=" + encodeURIComponent(document.getElementById("email_to").value));
		request.onload = function () { alert(request.responseText == "1" ? "The transcript has been sent." : request.responseText); };
		request.send();
	};
</script>
