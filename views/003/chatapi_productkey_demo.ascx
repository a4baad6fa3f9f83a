<%@ Control Language="C#" ClassName="chatapi_productkey_demo_view" Inherits="dashboard_chatapi_productkey_demo_ascx" %>
<div class="panel">
	<h2>Product key demo</h2>
	<p>Your page tells the chat which product, and which key of it, the visitor has; the agent sees them with the visitor. Put this code into the page (here with the key <b><%= CurrentProductKey %></b>):</p>
	<textarea id="code" readonly="readonly" rows="6" cols="100"><%= Server.HtmlEncode(ScriptCode + "\r\n<script type=\"text/javascript\">function SydeLio_OnInit() { SydeLio_SetProductKey(\"Demo product\", \"" + CurrentProductKey + "\"); }</script>") %></textarea>
</div>
