<%@ Control Language="C#" Inherits="dashboard_chatapi_inline_demo" %>
<div class="panel">
	<h2>Embedded chat button and area demo</h2>
	<p>Your page sets the look of the embedded chat button and chat area. Put the chat API code of your site into the page:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode("<script type=\"text/javascript\" src=\"" + UrlBase + "/chatapi.aspx?hccid=" + HCCID + "\"></script>") %></textarea>
</div>
