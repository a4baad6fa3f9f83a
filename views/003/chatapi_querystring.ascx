<%@ Control Language="C#" ClassName="chatapi_querystring_view" Inherits="ASP.dashboard_chatapi_querystring_ascx" %>
<div class="panel">
	<h2>Query string</h2>
	<p>The embed code's address takes these values in its query string, for example
	<code><%= Server.HtmlEncode(UrlBase + "/chatbutton.aspx?hccid=" + HCCID + "&ButtonVisible=1&culture=en-US") %></code>:</p>
	<table class="list">
		<tr><th>name</th><th>value</th></tr>
		<tr><td>hccid</td><td>your site: <%= HCCID %></td></tr>
		<tr><td>culture, lang</td><td>the language of the chat's texts (en-US, de, ...); else the site's, else the browser's</td></tr>
		<tr><td>ButtonVisible, LinkVisible, BoxVisible</td><td>0 hides the chat button, text link or chat box</td></tr>
		<tr><td>SmartVisible</td><td>1 shows the smart chat button</td></tr>
		<tr><td>InPageTemplate</td><td>the template of the embedded chat</td></tr>
		<tr><td>Name, Email</td><td>the visitor's name and e-mail</td></tr>
		<tr><td>UserKey</td><td>your key of the visitor (encrypted when Chat API settings say so)</td></tr>
		<tr><td>ProductName, ProductKey</td><td>the visitor's product and its key</td></tr>
		<tr><td>Department</td><td>the department the chat goes to</td></tr>
		<tr><td>ContextData, CustomData</td><td>data of your own, shown to the agent</td></tr>
	</table>
	<p>The chat window (<code><%= Server.HtmlEncode(UrlBase + "/chat/?hccid=" + HCCID) %></code>) takes Name, Email, Department, Question, Subject, CustomData and Url, which fill its forms.</p>
</div>
