<%@ Control Language="C#" ClassName="config_localinline_view" Inherits="ASP.dashboard_config_localinline_ascx" %>
<div class="panel">
	<h2>Embedded chat texts</h2>
	<p>The texts of the embedded chat in every language.</p>
	<table id="langitems" border="1" cellpadding="4">
		<thead><tr><th>Culture</th><th>Name</th><th>Text</th></tr></thead>
		<tbody></tbody>
	</table>
	<p>
		<label>Culture <input id="new_culture" /></label>
		<label>Name <input id="new_name" /></label>
		<label>Text <input id="new_value" size="60" /></label>
		<button type="button" id="item_add">Add</button>
	</p>
	<p><button type="button" id="config_submit">Save</button></p>
</div>
<script>
	var items = [];
	function Text(value) {
		return String(value == null ? "" : value).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/"/g, "&quot;");
	}
	function Show() {
		document.querySelector("#langitems tbody").innerHTML = items.map(function (item, i) {
			return "<tr><td>" + Text(item.Culture) + "</td><td>" + Text(item.Name) + "</td><td><input size='60' id='item_value_" + i + "' value=\"" + Text(item.Value) + "\" /></td></tr>";
		}).join("");
	}
	function Load() {
		SydeLioAjax("*", "LoadConfig", function (call) {
			if (call.Error) return alert(call.Error.message);
			items = call.ReturnValue.LangItems;
			Show();
		});
	}
	document.getElementById("item_add").onclick = function () {
		items.forEach(function (item, i) { item.Value = document.getElementById("item_value_" + i).value; });
		items.push({ Culture: document.getElementById("new_culture").value, Name: document.getElementById("new_name").value, Value: document.getElementById("new_value").value });
		Show();
	};
	document.getElementById("config_submit").onclick = function () {
		items.forEach(function (item, i) { item.Value = document.getElementById("item_value_" + i).value; });
		SydeLioAjax("*", "SaveConfig", function (call) {
			alert(call.Error ? call.Error.message : call.ReturnValue.Message);
			Load();
		}, { LangItems: items });
	};
	Load();
</script>
