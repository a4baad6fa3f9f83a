<%@ Control Language="C#" Inherits="ASP.dashboard_chart_rates_ascx" ClassName="dashboard_chart_rates_view" %>
<div class="panel">
	<h2>Rates</h2>
	<p>
		From <input id="rates_start" size="10" /> to <input id="rates_end" size="10" />
		<span id="rates_agent">Agent</span> <span id="rates_customer">Customer</span>
		<button type="button" onclick="LoadRates()">Show</button>
	</p>
	<h3>Rated chats</h3>
	<table id="chart_rates" border="1" cellpadding="4"><thead><tr><th>Rating</th><th>Chats</th></tr></thead><tbody></tbody></table>
	<h3>Chats</h3>
	<table id="rates_sessions" border="1" cellpadding="4">
		<thead><tr><th>Time</th><th>Agent</th><th>Customer</th><th>E-mail</th><th>IP address</th><th>Rating</th><th>Comment</th></tr></thead>
		<tbody></tbody>
	</table>
	<p id="rates_count"></p>
</div>
<script src="charts.js"></script>
<script>
	// The agent and customer fields are the control's own, written before this markup: moved into place.
	var agent = document.querySelector("select[name$='DDL_Agent']"), customer = document.querySelector("input[name$='TB_Customer']");
	document.getElementById("rates_agent").appendChild(agent);
	document.getElementById("rates_customer").appendChild(customer);
	function Day(date) {
		return date.getFullYear() + "/" + (date.getMonth() + 1) + "/" + date.getDate();
	}
	document.getElementById("rates_start").value = Day(new Date(Date.now() - 6 * 864e5));
	document.getElementById("rates_end").value = Day(new Date());
	function LoadRates() {
		var start = document.getElementById("rates_start").value, end = document.getElementById("rates_end").value;
		ShowChart("chart_rates", "LoadChartRates", [start, end]);
		SydeLioAjax("*", "LoadSupportsSession", function (call) {
			if (call.Error) return alert(call.Error.message);
			var result = JSON.parse(call.ReturnValue);
			// Comment comes with its angle brackets escaped.
			document.querySelector("#rates_sessions tbody").innerHTML = result.List.map(function (s) {
				return "<tr><td>" + [s.ActiveTime, s.AgentUserId, s.DisplayName, s.Email, s.IPAddress, s.AgentRating].map(HtmlText).join("</td><td>")
					+ "</td><td>" + s.Comment + "</td></tr>";
			}).join("");
			document.getElementById("rates_count").textContent = result.TotalCount + " chats";
		}, start, end, agent.value, customer.value, 100, 0);
	}
	LoadRates();
</script>
