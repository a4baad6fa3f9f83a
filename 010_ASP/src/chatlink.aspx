<%@ Page Language="C#" AutoEventWireup="true" ContentType="text/plain" CodeFile="chatlink.aspx.cs" Inherits="chatlink" %>

<html>
<head id="Head1" runat="server"></head>
<body>
</body>
</html>
