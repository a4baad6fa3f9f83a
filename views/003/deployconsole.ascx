<%@ Control Language="C#" ClassName="deployconsole_view" Inherits="ASP.dashboard_deployconsole_ascx" %>
<div class="panel">
	<h2>Agent console</h2>
	<p>Agents answer chats in the <a id="webconsole" href="../webconsole/default.aspx">web console</a>, or in the desktop client<%= IsNetFrameworkSupport ? "" : " (it needs the .NET Framework, which this browser does not report)" %>.</p>
	<p>The chat code of your site:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode(TemplateCode) %></textarea>
</div>
