<%@ Control Language="C#" ClassName="testpage_view" Inherits="ASP.dashboard_testpage_ascx" %>
<div class="panel">
	<h2>Test page</h2>
	<p>This page runs the chat code of your site (chosen with ?apimode=page&amp;ps=name-value|name-value):</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode(ScriptCode) %></textarea>
	<%= ScriptCode %>
</div>
