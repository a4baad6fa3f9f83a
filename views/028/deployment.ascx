<%@ Control Language="C#" Inherits="dashboard_deployment" %>
<div class="panel">
	<h2>Deployment</h2>
	<p>To put live chat on your web site, paste this code into your web pages where the chat button should show:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode(TemplateCode) %></textarea>
	<p>The code loads the chat from <b><%= Server.HtmlEncode(UrlBase) %></b>.
		<button type="button" id="check_installed" onclick="CheckInstalled()">Check the chat server</button></p>
</div>
<script>
	function CheckInstalled() {
		SydeLioAjax("*", "CheckInstalled", function (call) {
			alert(call.Error ? call.Error.message : call.ReturnValue == 1 ? "The chat server is installed." : "The chat server is not installed.");
		});
	}
</script>
