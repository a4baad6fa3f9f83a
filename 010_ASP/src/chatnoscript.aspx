<%@ Page Language="C#" ContentType="text/plain" AutoEventWireup="true" CodeFile="chatnoscript.aspx.cs" Inherits="chatnoscript" %>

<html>
<head id="Head1" runat="server"></head>
<body>
</body>
</html>
