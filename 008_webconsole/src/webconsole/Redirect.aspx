<%@ Page Language="C#" AutoEventWireup="true" CodeFile="appredirect1.aspx.cs" Inherits="webconsole_redirect_aspx" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
	<title></title>
</head>
<body>

	<form runat="server" onsubmit="return false"></form>

	


</body>

</html>
