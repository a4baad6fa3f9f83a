<%@ Control Language="C#" Inherits="ASP.dashboard_config_sound_ascx" ClassName="dashboard_config_sound_view" %>
<div class="panel">
	<h2>Sounds</h2>
	<p>The sound agents hear for each event: the URL of a sound file (blank: the built-in sound) and its volume (0-100, blank: full).</p>
	<table>
		<tr><th></th><th>Sound file</th><th>Volume</th></tr>
		<tr><td>A visitor arrives</td><td><input id="SoundVisitor" size="40" /></td><td><input id="SoundVisitorVolume" size="4" /></td></tr>
		<tr><td>A visitor asks to chat</td><td><input id="SoundRequest" size="40" /></td><td><input id="SoundRequestVolume" size="4" /></td></tr>
		<tr><td>An invitation</td><td><input id="SoundInvitation" size="40" /></td><td><input id="SoundInvitationVolume" size="4" /></td></tr>
		<tr><td>A new message</td><td><input id="SoundMessage" size="40" /></td><td><input id="SoundMessageVolume" size="4" /></td></tr>
		<tr><td>A nudge</td><td><input id="SoundNudge" size="40" /></td><td><input id="SoundNudgeVolume" size="4" /></td></tr>
		<tr><td>An agent joins</td><td><input id="SoundJoin" size="40" /></td><td><input id="SoundJoinVolume" size="4" /></td></tr>
		<tr><td>Operating hours begin or end</td><td><input id="SoundOperatingHours" size="40" /></td><td><input id="SoundOperatingHoursVolume" size="4" /></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = [];
	["Visitor", "Request", "Invitation", "Message", "Nudge", "Join", "OperatingHours"].forEach(function (name) {
		fields.push("Sound" + name, "Sound" + name + "Volume");
	});
	LoadSettings(fields, "");
	function SaveConfig() {
		SaveSettings(fields, "", "");
	}
</script>
