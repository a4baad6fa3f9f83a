// Template 1 of the chat window: a header, then the panel the window shows (form, queue, chat, survey).

SydeLio.Template = function (root) {
	root.innerHTML = '<h3 id="SydeLioHeader"></h3><div id="SydeLioPanel"></div><p id="SydeLioStatus"></p>';
	document.getElementById('SydeLioHeader').innerHTML = SydeLio.RawConfig.PrivateHeaderHTML || SydeLio.Text('UI_LIVECHAT', 'Live chat');
	return document.getElementById('SydeLioPanel');
};
