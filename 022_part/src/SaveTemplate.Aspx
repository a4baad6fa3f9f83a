<%@ Page Language="C#" AutoEventWireup="false" CodeFile="savetemplate.aspx.cs" Inherits="livechat2_savetemplate_aspx" %>

<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<html>
<head runat="server">
	<title>Chat Log
		<%=DateTime.Now%>
	</title>
</head>
<base href='<%=ShareUtility.GetUrlString(Request).Substring(0, ShareUtility.GetUrlString(Request).LastIndexOf("/"))%>' />
<link rel='stylesheet' href='<%=ResolveUrl("chatdialog2.css")%>' />
<% if (postedhtml == null) { %>
<body>
	<div id="chat_messagelist" style="padding: 8px">
	</div>
	<form id="form1" method="post" action="<%=HttpUtility.HtmlAttributeEncode(Request.RawUrl)%>">
		<input name="input1" type="hidden">
	</form>
</body>
<% } else { %>
<body>
	<form id="form1" method="post" action="<%=HttpUtility.HtmlAttributeEncode(Request.RawUrl)%>">
		<input id='input1' name="input1" type="hidden">
		<input name="saveas" value="yes" type="hidden">
	</form>
	<div id="chat_messagelist" style="padding: 8px">
		<%=HttpUtility.HtmlEncode(postedhtml)%>
	</div>

	<script>
		setTimeout(function()
		{
			document.getElementById("input1").value=document.getElementById("chat_messagelist").textContent;
			document.getElementById("form1").submit();
		},100);
	</script>

</body>
<% } %>
</html>
