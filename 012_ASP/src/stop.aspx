<%@ Page Language="C#" AutoEventWireup="true" CodeFile="stop.aspx.cs" Inherits="install_stop" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8"/>
	<title></title>
	<style type="text/css">
		#inp_connstr {
			width: 400px;
		}
	</style>
</head>
<body>

	<form id="Form1" runat="server" onsubmit="return false" />

	<h1>Installation is Currently Disabled</h1>

	<p>
		Installation completed successfully. Installation is disabled for security reasons.
	</p>

	<p>
		If you want to run the installer again, please modify web.config and remove the tag for key='ConnectionString'.  <br /><br />
        
        Run SydeLio installer script by accessing the URL (<a href="/install/init.aspx">/install/init.aspx</a>) in a web browser.
	</p>

	<p>
		<a href="/"> Back To Home Page </a>
	</p>

</body>

</html>
