<%@ Page Language="C#" AutoEventWireup="true" CodeFile="mlcnovisitor.aspx.cs" Inherits="mlcnovisitor" %>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
	<title>SydeLio Visitor</title>
	<style type="text/css">
        body
        {
		    margin: 0px; border: 0px; padding: 0px; overflow: hidden;
        }
        form
        {
            margin: 0px; border: 0px; padding: 0px;
        }
		body,table
		{
			cursor:default;
		}
		body, table, select
		{
		    font-family:"Lucida Grande", Tahoma, Verdana, Arial, sans-serif;
			font-size: 9pt;
		}
		.break-word
		{
		    font-family:"Lucida Grande", Tahoma, Verdana, Arial, sans-serif;
			font-size: 9pt;
			color:#666;
		}
		a, a:visited, a:link
		{
			color: #0000ff;
			text-decoration: underline;
		}
		a:hover
		{
			color: #FF3300;
			text-decoration: underline;
		}
		.dialogPageHeader
		{
			margin: 0px;
			border-bottom: #CFD6E0 1px solid;
			background-color: #f9fafa;
		}
		.dialogPageButtons
		{
			border-top: #CFD6E0 1px solid;
			margin: 0px;
			padding-top:10px;
			background-color: #f9fafa;
		}
    </style>

	<script type="text/javascript">
    document.oncontextmenu=function()
    {
		return false;
    }
	</script>

</head>
<body style="">
    <form id="form1" runat="server">
        <div class="dialogPageHeader">
            <table width="100%" cellpadding="4" cellspacing="0" border="0">
                <tr>
                    <td align="center" valign="middle" style="width: 50px; height: 60px;">
                        <img src='images/alert.png' alt="SydeLio License" />
                    </td>
                    <td valign="middle">
                        <div style="font-size: 10pt; font-weight: bold; margin-bottom: 8px">
                            Your online visitor list is empty.</div>
                        <div>
                            Website currently has no visitors</div>
                    </td>
                </tr>
            </table>
        </div>
        <div style="margin-bottom: 8px; padding: 5px; background-color: White;">
            <fieldset style="border: 1px solid #CFD6E0; padding: 10px">
                <legend>Visitor List Empty </legend>
                <br />
                <div>
                    Probably you have not installed the chat button or monitor code on your web sites
                    yet.
                    <br />
                    <br />
                    If you want to test the visitor list now, please visit <a target="_blank" href="mlclinkdemo.aspx">
                        this demo page</a>.
                </div>
            </fieldset>
        </div>
        <div style="margin-bottom: 8px; padding: 5px; background-color: White;">
            <fieldset style="border: 1px solid #CFD6E0; padding: 10px">
                <legend>Setup Instructions </legend>
                <br />
                <div>
                    For deployment instructions, please visit the <a target="_blank" href="dashboard/deployment.ascx">
                        website integration</a> section in the Control Panel.
                </div>
            </fieldset>
        </div>
    </form>
</body>
</html>
