<%@ Control Language="C#" Inherits="dashboard_config_routing_ascx" %>
<div class="panel">
	<h2>Auto distribution</h2>
	<p>Waiting visitors are handed to the available agents in turn.</p>
	<p><label><input type="checkbox" id="RoutingEnable" /> Distribute chats to agents automatically</label></p>
	<p><label><input type="checkbox" id="RoutingNoWait" /> Don't keep visitors waiting for an agent who does not answer</label></p>
	<p>Hand the chat to the next agent after <input id="RoutingTimeout" size="4" /> seconds without an answer</p>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["RoutingEnable", "RoutingNoWait", "RoutingTimeout"];
	LoadSettings(fields, "True");
	function SaveConfig() {
		SaveSettings(fields, "True", "False");
	}
</script>
