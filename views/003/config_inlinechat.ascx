<%@ Control Language="C#" Inherits="dashboard_config_inlinechat_ascx" %>
<div class="panel">
	<h2>Embedded chat</h2>
	<p>The chat shows inside your page. Paste this code where it should stand:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode(TemplateCode) %></textarea>
</div>
