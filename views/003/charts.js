// The report pages' charts: the control's method (SydeLioAjax) gives rows "label,count", each shown
// in the table's body as the label and a bar as long as its share of the largest count.
function ShowChart(tableId, method, args) {
	SydeLioAjax.apply(null, ["*", method, function (call) {
		if (call.Error) return alert(call.Error.message);
		var rows = call.ReturnValue.map(function (row) {
			var i = row.lastIndexOf(",");
			return { label: row.substring(0, i), count: +row.substring(i + 1) };
		});
		var max = Math.max.apply(null, rows.map(function (row) { return row.count; }).concat([1]));
		document.querySelector("#" + tableId + " tbody").innerHTML = rows.map(function (row) {
			return "<tr><td>" + HtmlText(row.label) + "</td><td><span style=\"display: inline-block; background: #4a90d9; height: 12px; width: "
				+ Math.round(row.count * 300 / max) + "px\"></span> " + row.count + "</td></tr>";
		}).join("");
	}].concat(args));
}

function HtmlText(value) {
	return String(value == null ? "" : value).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;");
}
