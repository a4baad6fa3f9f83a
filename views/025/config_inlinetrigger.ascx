<%@ Control Language="C#" Inherits="dashboard_config_inlinetrigger_ascx" %>
<div class="panel">
	<h2>Invitation triggers</h2>
	<p>When the embedded chat invites a visitor on its own.</p>
	<table>
		<tr><td>Show the invitation after (seconds)</td><td><input id="InviteShowTimeout" size="6" /></td></tr>
		<tr><td>Hide it after (seconds)</td><td><input id="InviteHideTimeout" size="6" /></td></tr>
		<tr><td>Invitations per visit (at most)</td><td><input id="InlineTriggerCIPA" size="6" /></td></tr>
		<tr><td>Invitations per visitor (at most)</td><td><input id="InlineTriggerMCPA" size="6" /></td></tr>
		<tr><td>Triggers (one a line)</td><td><textarea id="InlineTriggerDefinition" rows="8" cols="70"></textarea></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["InviteShowTimeout", "InviteHideTimeout", "InlineTriggerCIPA", "InlineTriggerMCPA", "InlineTriggerDefinition"];
	LoadSettings(fields, "");
	function SaveConfig() {
		SaveSettings(fields, "", "");
	}
</script>
