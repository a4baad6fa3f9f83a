<%@ Control Language="C#" ClassName="chatapi_userkey_demo_view" Inherits="ASP.dashboard_chatapi_userkey_demo_ascx" %>
<div class="panel">
	<h2>User key demo</h2>
	<p>Your page tells the chat who the signed-in visitor is, by a user key of your own (here <b><%= Server.HtmlEncode(CurrentUserKey) %></b>); the chat knows the visitor by it on every page and visit.
	With the basic encryption of <a href="config_integration.ascx">Chat API settings</a>, the page sends the key encrypted with your key. Put this code into the page:</p>
	<textarea id="code" readonly="readonly" rows="6" cols="100"><%= Server.HtmlEncode(ScriptCode) %></textarea>
</div>
