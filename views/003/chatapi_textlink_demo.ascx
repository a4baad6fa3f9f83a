<%@ Control Language="C#" ClassName="chatapi_textlink_demo_view" Inherits="ASP.dashboard_chatapi_textlink_demo_ascx" %>
<div class="panel">
	<h2>Chat text link demo</h2>
	<p>A text link of your own opens the chat. Put the chat API code of your site into the page:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode("<script type=\"text/javascript\" src=\"" + UrlBase + "/chatapi.aspx?hccid=" + HCCID + "\"></script>") %></textarea>
</div>
