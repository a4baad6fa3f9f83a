<%@ Control Language="C#" Inherits="dashboard_config_integration" ClassName="dashboard_config_integration_view" %>
<div class="panel">
	<h2>Chat API</h2>
	<p><label><input type="checkbox" id="SS_AllowMoreApiData" /> Give the chat API more data (the list of departments)</label></p>
	<h3>User key</h3>
	<p>Page of a signed-in user's details, with <code>{0}</code> where the user key goes: <input id="UserKeyInfoPageFormat" size="50" /></p>
	<p>
		User key encryption
		<select id="UserKeyEncryptMode"><option value="None">none</option><option value="Basic">basic</option></select>
		key (8 to 15 characters): <input id="UserKeyEncryptBasicKey" size="16" />
	</p>
	<h3>Product key</h3>
	<p>Page of a product, with <code>{0}</code> where the product key goes: <input id="ProductKeyPageFormat" size="50" /></p>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["SS_AllowMoreApiData", "UserKeyInfoPageFormat", "UserKeyEncryptMode", "UserKeyEncryptBasicKey", "ProductKeyPageFormat"];
	LoadSettings(fields, "True");
	function SaveConfig() {
		SaveSettings(fields, "True", "False");
	}
</script>
