<%@ Control Language="C#" Inherits="dashboard_chatapi_department_demo" %>
<div class="panel">
	<h2>Department list demo</h2>
	<p>Your page lists the departments of your site and lets the visitor start a chat with one of them. Put the chat API code of your site into the page:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode("<script type=\"text/javascript\" src=\"" + UrlBase + "/chatapi.aspx?hccid=" + HCCID + "\"></script>") %></textarea>
</div>
