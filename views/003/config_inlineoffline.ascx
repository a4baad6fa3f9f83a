<%@ Control Language="C#" Inherits="dashboard_config_inlineoffline" %>
<div class="panel">
	<h2>Offline messages</h2>
	<p>What the embedded chat offers when no agent is online.</p>
	<table>
		<tr><td>When no agent is online</td><td><select id="InlineChatFeedbackBehavior"><option value="Show">show the offline message form</option><option value="Redirect">go to a page of yours</option></select></td></tr>
		<tr><td>That page's URL</td><td><input id="InlineChatFeedbackRedirectUrl" size="60" /></td></tr>
		<tr><td>Hide the subject field</td><td><select id="InlineChatHideSubject"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>Mail offline messages to (addresses separated by commas)</td><td><input id="FeedbackMailAddress" size="60" /></td></tr>
		<tr><td>Don't keep offline messages on the server</td><td><select id="SS_STOPSAVEFEEDBACK"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>Don't show offline messages in the agents' console</td><td><select id="SS_DISABLECONSOLEFEEDBACK"><option value="">no</option><option value="1">yes</option></select></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["InlineChatFeedbackBehavior", "InlineChatFeedbackRedirectUrl", "InlineChatHideSubject", "FeedbackMailAddress", "SS_STOPSAVEFEEDBACK", "SS_DISABLECONSOLEFEEDBACK"];
	LoadSettings(fields, "");
	function SaveConfig() {
		SaveSettings(fields, "", "");
	}
</script>
