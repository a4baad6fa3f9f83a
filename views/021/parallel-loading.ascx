<%@ Control Language="C#" Inherits="dashboard_parallel_loading" %>
<div class="panel">
	<h2>Parallel loading</h2>
	<p>The chat code loads its script with the page, without holding the page up. Paste it into each page, before &lt;/body&gt;:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode(TemplateCode) %></textarea>
	<p>Chats go to the agents of your site, such as <b><%= Server.HtmlEncode(DefaultAgent.LoginName) %></b>.</p>
</div>
