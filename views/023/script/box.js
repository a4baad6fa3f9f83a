// The chat box template (ChatBox2.aspx): a box on the visitor's page (chat box code) that opens the chat window.
function SydeLio_BoxTemplate_Init(tindex, div) {
	div.id = 'SydeLioBox';
	div.className = 'SydeLioBox' + tindex;
	div.style.cssText = 'position:fixed;right:12px;bottom:12px;z-index:99999;width:200px;padding:8px;background:#fff;border:1px solid #999;cursor:pointer';
	div.innerHTML = '<b>Live chat</b><p>Questions? Chat with us.</p>';
	div.onclick = function () { SydeLio.Open(''); };
}
