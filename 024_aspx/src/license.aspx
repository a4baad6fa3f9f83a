<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="webconsole_dialogs_aspx_license" EnableSessionState="True" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="X-UA-Compatible" content="IE=edge" />
    <title>SydeLio License</title>
</head>
<body style="">

</body>

</html>
