<%@ Control Language="C#" ClassName="chatapi_setinfor_demo_view" Inherits="ASP.dashboard_chatapi_setinfor_demo_ascx" %>
<div class="panel">
	<h2>Set information demo</h2>
	<p>Your page tells the chat who the visitor is. Put the chat API code of your site into the page:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode("<script type=\"text/javascript\" src=\"" + UrlBase + "/chatapi.aspx?hccid=" + HCCID + "\"></script>") %></textarea>
	<p>and name the visitor when the chat starts:</p>
	<textarea id="setinfor" readonly="readonly" rows="4" cols="100">&lt;script type="text/javascript"&gt;function SydeLio_OnInit() { SydeLio_SetUserName("HelloWorld", "userid123"); SydeLio_SetEmail("hello@world.com"); }&lt;/script&gt;</textarea>
</div>
