// The web console (/webconsole/default.aspx): the signed-in agent in the place SupportAgent over
// ChatAjax.ashx (README "Chat protocol"), one connection per chat (SupportSession:<customerId>),
// and the page's ConsoleService.

// A connection to a place: one request at a time; commands wait for the next request.
function Place(name, onitem, onreturn) {
	this.name = name; this.cookie = {}; this.queue = []; this.busy = false; this.closed = false;
	this.onitem = onitem; this.onreturn = onreturn;
}
Place.prototype.request = function (method, nvc) {
	var place = this, args = method == "SYNCDATA" ? this.queue.splice(0) : [], form = new URLSearchParams();
	form.append("METHOD", method);
	form.append("PLACE", this.name);
	form.append("ARGCOUNT", args.length);
	args.forEach(function (a, i) { form.append("ARG" + i, JSON.stringify(a)); });
	var keys = Object.keys(nvc || {});
	form.append("NVCCOUNT", keys.length);
	keys.forEach(function (k, i) { form.append("KEY" + i, k); form.append("VAL" + i, nvc[k]); });
	for (var k in this.cookie) if (this.cookie[k] != null) form.append("COOKIE_" + k, this.cookie[k]);
	this.busy = true;
	var xhr = new XMLHttpRequest();
	xhr.open("POST", "../livechat2/ChatAjax.ashx");
	xhr.onloadend = function () {
		place.busy = false;
		if (xhr.status != 200) return Info("Error " + xhr.status);
		var res = JSON.parse(xhr.responseText);
		place.cookie = res.Cookie;
		res.Items.forEach(place.onitem);
		if (res.ReturnCode != "READY") place.onreturn(res.ReturnCode);
		else if (place.queue.length) place.request("SYNCDATA");
		else if (place.closed) place.request("DISCONNECT");
	};
	xhr.send(form);
};
Place.prototype.send = function (command) {
	this.queue.push(command);
	if (!this.busy) this.request("SYNCDATA");
};
// No more requests after the commands that wait, then DISCONNECT.
Place.prototype.close = function () {
	this.closed = true;
	if (!this.busy) this.request(this.queue.length ? "SYNCDATA" : "DISCONNECT");
};

var me = null, agents = {}, customers = {}, chats = {}, chatcount = 0, canned = [];

function $(id) { return document.getElementById(id); }
function Info(text) { $("info").textContent = text; }
function Button(parent, text, onclick) {
	var b = document.createElement("button");
	b.textContent = text;
	b.onclick = onclick;
	parent.appendChild(b);
	return b;
}

var agent = new Place("SupportAgent", AgentItem, function (code) {
	if (code == "NOTLOGIN") location.href = "../Login.aspx";
	else agent.request("CONNECT", { ONLINESTATUS: $("status").value });
});

function SetStatus(status) {
	document.cookie = "onlinestatus=" + status + "; path=/webconsole";
	agent.send(["SETSTATUS", null, null, status]);
}

function AgentItem(item) {
	var c;
	switch (item[0] + " " + item[1]) {
		case "MYINFO ":
			me = item[2];
			$("me").textContent = item[3];
			$("status").value = item[4];
			break;
		case "USER ADDED": case "USER UPDATED":
			agents[item[2]] = item;
			ListAgents();
			break;
		case "USER REMOVED":
			delete agents[item[2]];
			ListAgents();
			break;
		case "CUSTOMER ADDED": case "CUSTOMER UPDATED":
			// A chat opens when the visitor becomes this agent's (accepted, invitation taken, transferred).
			var was = customers[item[5]], chat = chats[item[5]];
			c = customers[item[5]] = item;
			if (c[11] == "SERVICE" && c[9] == me && !chat && !(was && was[11] == "SERVICE" && was[9] == me)) OpenChat(c[5], c[8]);
			else if (chat && (c[11] != "SERVICE" || c[9] != me)) chat.Leave();
			ListVisitors();
			break;
		case "CUSTOMER REMOVED":
			delete customers[item[5]];
			ListVisitors();
			break;
		case "ITEM ADDED":
			if (item[2] == "GOSESSION" && item[7] == me) GoSessionRequest(item);
			break;
		case "ITEM REMOVED":
			var request = $("request_" + item[4]);
			if (request) request.remove();
			break;
		case "SYSMSG INFO": case "SYSMSG ERROR": case "SYSMSG ANNOUNCEMENT":
			Info(item[2]);
			break;
		case "RAWSTCMSG LSAGENT_COMMAND":
			if (item[2] == "INVITECUSTOMER") Info("Invitation: " + item[4]);
			break;
	}
}

// The waiting visitors (Accept) and the others on the site (Invite, or who chats with them).
function ListVisitors() {
	$("waiting").innerHTML = $("visitors").innerHTML = "";
	for (var id in customers) {
		var c = customers[id], row = $(c[11] == "WAIT" ? "waiting" : "visitors").insertRow(-1);
		row.id = "visitor_" + id;
		row.insertCell(-1).textContent = c[8];
		row.insertCell(-1).textContent = c[11] == "SERVICE" ? "chatting with " + c[10] : c[11];
		row.insertCell(-1).textContent = c[11] == "WAIT" ? c[15] : c[3];
		var cell = row.insertCell(-1);
		if (c[11] == "WAIT") Button(cell, "Accept", agent.send.bind(agent, ["ACCEPTCUSTOMER", null, null, id]));
		if (c[11] == "VISIT") Button(cell, "Invite", agent.send.bind(agent, ["INVITECUSTOMER", null, null, id, Settings.InviteMessage || ""]));
	}
}

// Each chat's list of the other online agents, to transfer the chat to.
function ListAgents() {
	for (var id in chats) {
		var select = chats[id].agents;
		select.innerHTML = "";
		for (var a in agents) {
			if (a != me && agents[a][7] == "1" && agents[a][4] == "ONLINE") select.add(new Option(agents[a][3], a));
		}
	}
}

// Another agent asks this one to take over (or join) a chat.
function GoSessionRequest(item) {
	var div = document.createElement("div");
	div.id = "request_" + item[4];
	div.textContent = item[10] + (item[9] == "1" ? " transfers the chat with " : " invites you to the chat with ") + item[6] + " ";
	Button(div, "Accept", function () { agent.send(["ANSWERGOSESSION", null, null, item[4], "1"]); });
	Button(div, "Refuse", function () { agent.send(["ANSWERGOSESSION", null, null, item[4], "0"]); });
	$("requests").appendChild(div);
}

// A chat with a visitor: its messages, the reply box, canned messages, tags, transfer, file,
// transcript and end.
function OpenChat(customerId, name) {
	var n = ++chatcount, chat = new Place("SupportSession:" + customerId, ChatItem, function () { chat.Leave(); });
	chats[customerId] = chat;
	var div = chat.div = document.createElement("div");
	div.className = "chat";
	div.id = "chat_" + n;
	div.innerHTML = "<h3></h3><div class='messages' id='messages_" + n + "'></div><div id='typing_" + n + "'></div>"
		+ "<p><input id='text_" + n + "' size='60'> <select id='canned_" + n + "'><option value=''>Canned message</option></select></p>"
		+ "<p>Tags <input id='tags_" + n + "'> Transfer to <select id='agents_" + n + "'></select> "
		+ "E-mail transcript to <input id='email_" + n + "'></p><iframe id='upload_" + n + "' hidden></iframe>";
	div.firstChild.textContent = "Chat with " + name;
	$("chats").appendChild(div);
	var text = $("text_" + n), messages = $("messages_" + n), typing = $("typing_" + n), lasttyping = 0, typingtimer;
	chat.agents = $("agents_" + n);
	canned.forEach(function (c) { $("canned_" + n).add(new Option(c[0], c[1])); });
	$("canned_" + n).onchange = function () {
		text.value = this.value.replace(/%%USER%%/g, name).replace(/%%OPERATOR%%/g, $("me").textContent);
		this.selectedIndex = 0;
	};
	var p = text.parentNode;
	Button(p, "Send", function () {
		if (text.value) chat.send(["MESSAGE", null, null, text.value, null]);
		text.value = "";
	}).id = "send_" + n;
	text.onkeydown = function (e) {
		if (e.keyCode == 13) return $("send_" + n).click();
		if (new Date() - lasttyping > 2000) chat.send(["TYPING", null, null]);
		lasttyping = new Date();
	};
	p = $("tags_" + n).parentNode;
	Button(p, "Transfer", function () {
		if (chat.agents.value) agent.send(["GOSESSION", null, null, customerId, chat.agents.value, "TRANSFER"]);
	}).id = "transfer_" + n;
	Button(p, "Send transcript", function () {
		ConsoleService.SendMailAsync(chat.name, $("email_" + n).value, function (call) {
			Info(call.Error ? call.Error.message : call.ReturnValue == "OK" ? "The transcript is sent." : call.ReturnValue);
		});
	}).id = "mail_" + n;
	Button(p, "Send file", function () {
		$("upload_" + n).src = "uploader.aspx?PlaceName=" + encodeURIComponent(chat.name) + "&MyGuid=" + chat.guid;
		$("upload_" + n).hidden = false;
	}).id = "file_" + n;
	Button(p, "End chat", function () {
		chat.send(["USER_BROADCAST", null, null, "AGENTCLOSECHAT"]);
		chat.Leave();
	}).id = "end_" + n;
	ConsoleService.LoadSessionInfoAsync(customerId, function (call) {
		if (call.Error) return;
		chat.info = call.ReturnValue;
		$("tags_" + n).value = chat.info.Tags || "";
		$("tags_" + n).onchange = function () {
			chat.info.Tags = this.value;
			ConsoleService.SaveSessionInfoAsync(chat.info, function () { });
		};
	});
	ListAgents();

	function ChatItem(item) {
		switch (item[0] + " " + item[1]) {
			case "MYINFO ":
				chat.guid = item[5];
				break;
			case "USER REMOVED":
				if (item[2] == customerId) Line("", name + " has left.");
				break;
			case "USER TYPING":
				typing.textContent = name + " is typing...";
				clearTimeout(typingtimer);
				typingtimer = setTimeout(function () { typing.textContent = ""; }, 3000);
				break;
			case "MESSAGE NEW":
				if (item[3] == customerId) typing.textContent = "";
				Line(item[4] + ": ", item[7], item[2] == "FILE" ? item[8] : null);
				break;
		}
	}
	function Line(who, text, html) {
		var line = document.createElement("div");
		line.textContent = who;
		var span = document.createElement("span");
		if (html) span.innerHTML = html;
		else span.textContent = text;
		line.appendChild(span);
		messages.appendChild(line);
		messages.scrollTop = messages.scrollHeight;
	}
	// The agent leaves the chat (ended, or taken over by another agent): its messages stay on the page.
	chat.Leave = function () {
		if (chat.closed) return;
		chat.closed = true;
		delete chats[customerId];
		Array.prototype.forEach.call(div.querySelectorAll("button,input,select"), function (e) { e.disabled = true; });
		Line("", "The chat has ended.");
		chat.close();
	};
	chat.request("CONNECT");
}

// Each second every connection asks for what happened.
setInterval(function () {
	[agent].concat(Object.keys(chats).map(function (id) { return chats[id]; })).forEach(function (place) {
		if (!place.busy && !place.closed) place.request("SYNCDATA");
	});
}, 1000);

ConsoleService.InitTimeZoneAsync(String(new Date().getTimezoneOffset()), function (call) {
	if (call.ReturnValue == "Session Expired") location.href = "../Login.aspx";
});
ConsoleService.LoadTemplatesAsync(function (call) {
	function Add(list, prefix) {
		(list || []).forEach(function (m) { canned.push([prefix + m.name, m["@"]]); });
	}
	function Folder(folder, prefix) {
		Add(folder.msgs, prefix);
		Add(folder.snippets, prefix);
		(folder.folders || []).forEach(function (f) { Folder(f, prefix + f.name + " / "); });
	}
	if (call.ReturnValue) {
		Folder(call.ReturnValue.cannedmsg || {}, "");
		Folder(call.ReturnValue.snippets || {}, "");
	}
});
ConsoleService.GetLicenseInfoAsync(function (call) {
	$("license").textContent = call.Error ? "Licence: " + call.Error.message : "Licence: " + call.ReturnValue.LicenseType;
});
$("status").value = initialonlinestatus || "ONLINE";
agent.request("CONNECT", { ONLINESTATUS: $("status").value });
