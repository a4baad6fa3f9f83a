<%@ Control Language="C#" Inherits="dashboard_config_chatbutton_ascx" %>
<script runat="server">
	// The uploaders the class adds (hidden file inputs opened by the upload buttons) render before this view.
	protected override void Render(HtmlTextWriter writer)
	{
		upload_online.RenderControl(writer);
		upload_offline.RenderControl(writer);
		base.Render(writer);
	}
</script>
<div class="panel">
	<h2>Chat button</h2>
	<p>Paste this code into your web pages where the chat button should show:</p>
	<textarea id="code" readonly="readonly" rows="4" cols="100"><%= Server.HtmlEncode(TemplateCode) %></textarea>
	<table>
		<tr><td>Show the button</td><td><select id="ButtonVisible"><option value="1">yes</option><option value="0">no</option></select></td></tr>
		<tr><td>When no agent is online</td><td><select id="MonitorShowOffline"><option value="1">show the offline button</option><option value="0">hide the button</option></select></td></tr>
		<tr><td>Online image</td><td><select id="ButtonOnlineImage"><option value="1">default image</option><option value="upload">your own image</option></select>
			<button type="button" id="upload_ctl_online">Upload your own image</button></td></tr>
		<tr><td>Offline image</td><td><select id="ButtonOfflineImage"><option value="1">default image</option><option value="upload">your own image</option></select>
			<button type="button" id="upload_ctl_offline">Upload your own image</button></td></tr>
		<tr><td>Online tooltip</td><td><input id="ButtonOnlineTooltip" /></td></tr>
		<tr><td>Offline tooltip</td><td><input id="ButtonOfflineTooltip" /></td></tr>
		<tr><td>Open the chat in a new window</td><td><select id="ButtonOpenNewWindow"><option value="">no</option><option value="1">yes</option></select></td></tr>
	</table>
	<p><button type="button" id="config_submit" onclick="SaveConfig()">Save</button></p>
</div>
<script src="upload.js"></script>
<script src="embedcodes.js"></script>
<script>
	ConfigForm(["ButtonVisible", "MonitorShowOffline", "ButtonOnlineImage", "ButtonOfflineImage",
		"ButtonOnlineTooltip", "ButtonOfflineTooltip", "ButtonOpenNewWindow"]);
</script>
