<%@ Control Language="C#" Inherits="dashboard_config_embedmessenger_ascx" %>
<div class="panel">
	<h2>Chat messages</h2>
	<p>The buttons of the embedded chat window and the look of its messages.</p>
	<table>
		<tr><td>Show the top toolbar</td><td><select id="InlineChatShowTopToolbar"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the save button</td><td><select id="InlineChatShowSaveButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the e-mail button</td><td><select id="InlineChatShowMailButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the print button</td><td><select id="InlineChatShowPrintButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the sound button</td><td><select id="InlineChatShowSoundButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the file upload button</td><td><select id="InlineChatShowUploadButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the close button</td><td><select id="InlineChatShowCloseButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the edit toolbar</td><td><select id="InlineChatShowEditToolbar"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the bold button</td><td><select id="InlineChatShowBoldButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the italic button</td><td><select id="InlineChatShowItalicButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the underline button</td><td><select id="InlineChatShowUnderlineButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the emoticon button</td><td><select id="InlineChatShowEmotionButton"><option value="">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the time of messages</td><td><select id="InlineChatTimestampVisible"><option value="">default</option><option value="1">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Time style (CSS)</td><td><input id="InlineChatTimestampStyle" size="60" /></td></tr>
		<tr><td>System text style (CSS)</td><td><input id="InlineChatSystemTextStyle" size="60" /></td></tr>
		<tr><td>Visitor name style (CSS)</td><td><input id="InlineChatCustomerNameStyle" size="60" /></td></tr>
		<tr><td>Visitor text style (CSS)</td><td><input id="InlineChatCustomerTextStyle" size="60" /></td></tr>
		<tr><td>Agent name style (CSS)</td><td><input id="InlineChatOperatorNameStyle" size="60" /></td></tr>
		<tr><td>Agent text style (CSS)</td><td><input id="InlineChatOperatorTextStyle" size="60" /></td></tr>
		<tr><td>Bubble style</td><td><input id="InlineChatBubbleUIMode" /></td></tr>
		<tr><td>Show the agent panel</td><td><select id="InlineChatShowAgentPanel"><option value="">default</option><option value="1">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the agent's photo</td><td><select id="InlineChatShowAgentPhoto"><option value="">default</option><option value="1">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Show the brand logo</td><td><select id="InlineChatShowBrandPhoto"><option value="">default</option><option value="1">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>Brand logo URL</td><td><input id="BrandLogo" size="60" /></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="settings.js"></script>
<script>
	var fields = ["InlineChatShowTopToolbar", "InlineChatShowSaveButton", "InlineChatShowMailButton", "InlineChatShowPrintButton", "InlineChatShowSoundButton", "InlineChatShowUploadButton", "InlineChatShowCloseButton", "InlineChatShowEditToolbar", "InlineChatShowBoldButton", "InlineChatShowItalicButton", "InlineChatShowUnderlineButton", "InlineChatShowEmotionButton", "InlineChatTimestampVisible", "InlineChatTimestampStyle", "InlineChatSystemTextStyle", "InlineChatCustomerNameStyle", "InlineChatCustomerTextStyle", "InlineChatOperatorNameStyle", "InlineChatOperatorTextStyle", "InlineChatBubbleUIMode", "InlineChatShowAgentPanel", "InlineChatShowAgentPhoto", "InlineChatShowBrandPhoto", "BrandLogo"];
	LoadSettings(fields, "");
	function SaveConfig() {
		SaveSettings(fields, "", "");
	}
</script>
