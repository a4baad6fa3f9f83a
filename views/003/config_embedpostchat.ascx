<%@ Control Language="C#" Inherits="dashboard_config_embedpostchat" %>
<div class="panel">
	<h2>Post-chat survey</h2>
	<p>What the embedded chat asks the visitor after the chat.</p>
	<table>
		<tr><td>Ask visitors to rate the chat when it ends</td><td><select id="InlineChatSurveyVisible"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>Ask for a rating</td><td><select id="InlineChatSurveyUseRating"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>Ask for a comment</td><td><select id="InlineChatSurveyUseComment"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>Ask for an e-mail address</td><td><select id="InlineChatSurveyUseEmail"><option value="">no</option><option value="1">yes</option></select></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["InlineChatSurveyVisible", "InlineChatSurveyUseRating", "InlineChatSurveyUseComment", "InlineChatSurveyUseEmail"];
	LoadSettings(fields, "");
	function SaveConfig() {
		SaveSettings(fields, "", "");
	}
</script>
