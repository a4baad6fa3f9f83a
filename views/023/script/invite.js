// The invitation template (ChatInvite2.aspx): an agent's invitation on the visitor's page. Taking it
// opens the chat window in the chat (Mode=Invite: the wait handler's ACCEPT); refusing it tells the
// wait handler (REJECT).
function SydeLio_InviteTemplate_Init(tindex, div) {
	div.id = 'SydeLioInvite';
	div.className = 'SydeLioInvite' + tindex;
	div.style.cssText = 'position:fixed;right:12px;bottom:48px;z-index:99999;width:240px;padding:8px;background:#fff;border:1px solid #999';
	div.innerHTML = '<p id="SydeLioInviteText"></p><button type="button" id="SydeLioInviteAccept"></button> <button type="button" id="SydeLioInviteReject"></button>';
	document.getElementById('SydeLioInviteText').textContent = SydeLio.SyncResult || 'An agent invites you to chat.';
	var accept = document.getElementById('SydeLioInviteAccept'), reject = document.getElementById('SydeLioInviteReject');
	accept.textContent = SydeLio.InviteAcceptText;
	reject.textContent = SydeLio.InviteRejectText;
	accept.onclick = function () {
		div.style.display = 'none';
		SydeLio.Open('Invite');
	};
	reject.onclick = function () {
		div.style.display = 'none';
		new Image().src = SydeLio.UrlBase + 'CrossDomainWaitHandler.ashx?Type=REJECT&_=' + new Date().getTime();
	};
}
