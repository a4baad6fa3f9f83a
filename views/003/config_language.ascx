<%@ Control Language="C#" ClassName="config_language_view" Inherits="ASP.dashboard_config_language_ascx" %>
<div class="panel">
	<h2>Language</h2>
	<p>The language of the chat and the direction of its text; left empty, the visitor's browser decides.</p>
	<table>
		<tr><td>Language (culture, e.g. fr-fr)</td><td><input id="CustomCulture" /></td></tr>
		<tr><td>Text direction</td><td><select id="TextDirection"><option value="">(default)</option><option value="ltr">Left to right</option><option value="rtl">Right to left</option></select></td></tr>
	</table>
	<p><button type="button" id="config_submit">Save</button></p>
</div>
<script>
	var fields = ["CustomCulture", "TextDirection"];
	document.getElementById("config_submit").onclick = function () {
		var param = {};
		fields.forEach(function (name) { param[name] = document.getElementById(name).value; });
		SydeLioAjax("*", "SaveConfig", function (call) {
			alert(call.Error ? call.Error.message : call.ReturnValue.Message);
		}, param);
	};
	SydeLioAjax("*", "LoadConfig", function (call) {
		if (call.Error) return alert(call.Error.message);
		fields.forEach(function (name) { document.getElementById(name).value = call.ReturnValue[name] || ""; });
	});
</script>
