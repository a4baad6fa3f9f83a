<%@ Control Language="C#" Inherits="dashboard_config_smtp_ascx" %>
<div class="panel">
	<h2>SMTP settings</h2>
	<p>The mail server the site sends its mail through (notifications, transcripts, agent accounts).</p>
	<table>
		<tr><td>Send mail</td><td><input type="checkbox" id="SS_SmtpEnable" /></td></tr>
		<tr><td>Server name</td><td><input id="SS_SmtpServerName" /></td></tr>
		<tr><td>Server port</td><td><input id="SS_SmtpServerPort" /></td></tr>
		<tr><td>Use SSL</td><td><input type="checkbox" id="SS_SmtpUseSSL" /></td></tr>
		<tr><td>Username</td><td><input id="SS_SmtpMailUsername" /></td></tr>
		<tr><td>Password</td><td><input type="password" id="SS_SmtpMailPassword" /></td></tr>
		<tr><td>E-mail address</td><td><input id="SS_SmtpMailAddress" /></td></tr>
		<tr><td>Sender name</td><td><input id="SS_SenderNickName" /></td></tr>
	</table>
	<p>
		<button type="button" id="config_submit" onclick="Call('SaveConfig')">Save</button>
		<button type="button" id="config_test" onclick="Call('TestConfig')">Send a test mail</button>
	</p>
</div>
<script>
	var fields = ["SS_SmtpEnable", "SS_SmtpServerName", "SS_SmtpServerPort", "SS_SmtpUseSSL",
		"SS_SmtpMailUsername", "SS_SmtpMailPassword", "SS_SmtpMailAddress", "SS_SenderNickName"];
	function Call(method) {
		var param = {};
		fields.forEach(function (name) {
			var input = document.getElementById(name);
			param[name] = input.type == "checkbox" ? (input.checked ? "True" : "False") : input.value;
		});
		SydeLioAjax("*", method, function (call) {
			alert(call.Error ? call.Error.message : call.ReturnValue.Message);
		}, param);
	}
	SydeLioAjax("*", "LoadConfig", function (call) {
		if (call.Error) return alert(call.Error.message);
		fields.forEach(function (name) {
			var input = document.getElementById(name), value = call.ReturnValue[name];
			if (input.type == "checkbox") input.checked = value == "True";
			else input.value = value == null ? "" : value;
		});
	});
</script>
