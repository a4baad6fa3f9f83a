<%@ Control Language="C#" ClassName="config_integrationdemo_view" Inherits="ASP.dashboard_config_integrationdemo_ascx" %>
<div class="panel">
	<h2>Chat API demos</h2>
	<p>Pages that show how your web page drives the chat through the chat API:</p>
	<ul>
		<li><a href="chatapi_agent_demo.ascx">Agent list</a></li>
		<li><a href="chatapi_department_demo.ascx">Department list</a></li>
		<li><a href="chatapi_inline_demo.ascx">Embedded chat button and area</a></li>
		<li><a href="chatapi_textlink_demo.ascx">Text link</a></li>
		<li><a href="chatapi_setinfor_demo.ascx">Visitor information</a></li>
	</ul>
</div>
