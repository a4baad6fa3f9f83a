<%@ Page Language="C#" AutoEventWireup="false" CodeFile="design2.aspx.cs" Inherits="livechat2_design2_aspx" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
	<title>template_design</title>
</head>

<body style="border: 1px; padding: 0px; margin: 0px;"></body>

	
<% Response.Write("<script src='livechat2.aspx?apimode=design&" + Server.HtmlEncode(Request.RawUrl.Split('?')[1]) + "'></script>"); %>
</html>
