<%@ Page Language="C#" ContentType="text/plain" AutoEventWireup="true" CodeFile="chatapi.aspx.cs" Inherits="chatapi" %>


<html>
<head id="Head1" runat="server"></head>
<body>
</body>
</html>
