<%@ Control Language="C#" Inherits="dashboard_config_inlineprechat" %>
<div class="panel">
	<h2>Pre-chat form</h2>
	<p>What the embedded chat asks the visitor before the chat.</p>
	<table>
		<tr><td>Don't let visitors change what they were given</td><td><select id="InlineChatWaitingLockPreset"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>E-mail field</td><td><input id="InlineChatWaitingFieldEmail" /></td></tr>
		<tr><td>Question field</td><td><input id="InlineChatWaitingFieldQuestion" /></td></tr>
		<tr><td>Department field</td><td><input id="InlineChatWaitingFieldDepartment" /></td></tr>
		<tr><td>Show the form only when the visitor clicks to chat</td><td><select id="InlineChatWaitingShowForClick"><option value="">no</option><option value="1">yes</option></select></td></tr>
		<tr><td>Longest wait for an agent (seconds)</td><td><input id="InlineChatmaxWaitTime" size="6" /></td></tr>
		<tr><td>Longest wait on hold (seconds)</td><td><input id="InlineChatOnholdWaitTime" size="6" /></td></tr>
		<tr><td>Mail a waiting visitor's request to (addresses separated by commas)</td><td><input id="SmartNotificationMails" size="60" /></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["InlineChatWaitingLockPreset", "InlineChatWaitingFieldEmail", "InlineChatWaitingFieldQuestion", "InlineChatWaitingFieldDepartment", "InlineChatWaitingShowForClick", "InlineChatmaxWaitTime", "InlineChatOnholdWaitTime", "SmartNotificationMails"];
	LoadSettings(fields, "");
	function SaveConfig() {
		SaveSettings(fields, "", "");
	}
</script>
