// The chat window: the pre-chat form, the queue, the chat, the survey after it, and the offline
// message when no agent is online. dialog2.aspx starts it (SydeLio_Dialog_Start).

SydeLio.$ = function (id) {
	return document.getElementById(id);
};

SydeLio.Html = function (text) {
	var div = document.createElement('div');
	div.appendChild(document.createTextNode(text || ''));
	return div.innerHTML.replace(/"/g, '&quot;');
};

SydeLio.Field = function (id, label, value) {
	return '<label>' + label + '<br/><input id="' + id + '" size="40" value="' + SydeLio.Html(value) + '"/></label>';
};

SydeLio.Value = function (id) {
	var field = SydeLio.$(id);
	return field ? field.value.trim() : '';
};

SydeLio.Show = function (html) {
	SydeLio.Panel.innerHTML = html;
	SydeLio.Status('');
};

SydeLio.Status = function (text, error) {
	var p = SydeLio.$('SydeLioStatus');
	p.className = error ? 'SydeLioError' : '';
	p.textContent = text || '';
};

function SydeLio_Dialog_Start() {
	SydeLio.AddCss(LiveChatDialogCss);
	SydeLio.Panel = SydeLio.Template(SydeLio.$('SydeLioDialog') || document.body);
	if (action_mode == 'Invite') SydeLio.Wait('ACCEPT', '', SydeLio.Waited);
	else if (!promptwait) SydeLio.StartChat(placename);
	else if (!SydeLio.HasReadyAgents) SydeLio.ShowOffline();
	else SydeLio.ShowPreChat();
}

SydeLio.ShowPreChat = function () {
	var departments = '';
	for (var i = 0; i < SydeLio.Departments.length; i++) departments += '<option>' + SydeLio.Html(SydeLio.Departments[i].Name) + '</option>';
	SydeLio.Show(SydeLio.Field('SydeLioName', SydeLio.Text('UI_NAME', 'Your name'), SydeLio.SourceName)
		+ SydeLio.Field('SydeLioEmail', SydeLio.Text('UI_EMAIL', 'E-mail'), SydeLio.SourceEmail)
		+ (departments ? '<label>' + SydeLio.Text('UI_DEPARTMENT', 'Department') + '<br/><select id="SydeLioDepartment"><option value=""></option>' + departments + '</select></label>' : '')
		+ '<label>' + SydeLio.Text('UI_QUESTION', 'Question') + '<br/><textarea id="SydeLioQuestion" rows="4" cols="40"></textarea></label>'
		+ '<p><button type="button" id="SydeLioStart">' + SydeLio.Text('UI_STARTCHAT', 'Start chat') + '</button></p>');
	SydeLio.$('SydeLioQuestion').value = SydeLio.SourceQuestion || '';
	SydeLio.$('SydeLioStart').onclick = function () {
		var e = encodeURIComponent, name = SydeLio.Value('SydeLioName');
		if (!name) return SydeLio.Status(SydeLio.Text('SS_MESSAGE_PLEASETYPENAME', 'Please type your name.'), true);
		SydeLio.VisitorName = name;
		SydeLio.Query = '&Name=' + e(name) + '&Email=' + e(SydeLio.Value('SydeLioEmail')) + '&Question=' + e(SydeLio.Value('SydeLioQuestion'))
			+ '&Department=' + e(SydeLio.Value('SydeLioDepartment')) + '&Url=' + e(SydeLio.SourceUrl || '');
		SydeLio.Show('<p>' + SydeLio.Text('UI_WAITING', 'Please wait for an agent.') + '</p>');
		SydeLio.Wait('WAIT', SydeLio.Query, SydeLio.Waited);
	};
};

// The wait handler's answer: WAITING:<place>:<id>, READY:<chat's place>, OFFLINE:, ERROR:<why>, EXPIRED.
SydeLio.Waited = function (text) {
	var parts = text.split(':');
	if (parts[0] == 'WAITING') {
		SydeLio.Status(SydeLio.Text('UI_QUEUEPLACE', 'Your place in the queue:') + ' ' + parts[1]);
		setTimeout(function () { SydeLio.Wait('WAIT', SydeLio.Query, SydeLio.Waited); }, 2000);
	}
	else if (parts[0] == 'READY') SydeLio.StartChat(text.substring(6));
	else if (parts[0] == 'OFFLINE') SydeLio.ShowOffline();
	else SydeLio.Status(text, true);
};

// A visitor who typed no name chats under the one the wait handler gave her (its cookie CCLSGN).
SydeLio.StartChat = function (place) {
	var given = (document.cookie.match(/(?:^|; )CCLSGN=([^;]*)/) || [])[1];
	var chat = SydeLio.Current = new SydeLio.Chat(place, SydeLio.VisitorName || SydeLio.SourceName || given, SydeLio.OnItem);
	SydeLio.Show('<div id="SydeLioMessages"></div><textarea id="SydeLioInput" rows="3" cols="40"></textarea>'
		+ '<p><button type="button" id="SydeLioSend">' + SydeLio.Text('UI_SEND', 'Send') + '</button> '
		+ '<button type="button" id="SydeLioSendFile">' + SydeLio.Text('UI_SENDFILE', 'Send a file') + '</button> '
		+ '<button type="button" id="SydeLioSave">' + SydeLio.Text('UI_SAVE', 'Save transcript') + '</button> '
		+ '<button type="button" id="SydeLioEnd">' + SydeLio.Text('UI_ENDCHAT', 'End chat') + '</button></p><div id="SydeLioUploader"></div>');
	SydeLio.$('SydeLioSend').onclick = function () {
		var text = SydeLio.Value('SydeLioInput');
		if (text) chat.send(['MESSAGE', null, null, text, null]);
		SydeLio.$('SydeLioInput').value = '';
	};
	SydeLio.$('SydeLioSendFile').onclick = function () {
		SydeLio.$('SydeLioUploader').innerHTML = '<input type="file" id="SydeLioFile"/>';
		SydeLio.$('SydeLioFile').onchange = function () { SydeLio.SendFile(chat, this.files[0]); };
	};
	SydeLio.$('SydeLioEnd').onclick = SydeLio.ShowSurvey;
	SydeLio.$('SydeLioSave').onclick = SydeLio.SaveTranscript;
	chat.request('CONNECT', null, function (code) {
		if (code == 'READY') SydeLio.Poll();
		else SydeLio.Status(code, true);
	});
};

// A file for the chat (xhrupload.ashx): the other side gets it as a FILE message.
SydeLio.SendFile = function (chat, file) {
	var data = new FormData(), xhr = new XMLHttpRequest();
	data.append('place', chat.place);
	data.append('myguid', SydeLio.MyGuid);
	data.append('userid', SydeLio.MyId.substring(6));
	data.append('name', file.name);
	data.append('file', file);
	xhr.open('POST', SydeLio.UrlBase + 'xhrupload.ashx', true);
	xhr.onload = function () {
		SydeLio.$('SydeLioUploader').innerHTML = '';
		if (xhr.responseText != 'DONE') SydeLio.Status(SydeLio.Text('UI_SENDFILEFAILED', 'The file was not sent.'), true);
	};
	xhr.send(data);
};

// The transcript as a file: SaveTemplate.aspx (in a new window) shows the messages posted to it, then posts them back to be saved.
SydeLio.SaveTranscript = function () {
	var form = document.createElement('form');
	form.method = 'post';
	form.action = SydeLio.UrlBase + 'SaveTemplate.aspx';
	form.target = '_blank';
	form.innerHTML = '<input type="hidden" name="input1"/>';
	form.input1.value = SydeLio.$('SydeLioMessages').innerHTML;
	document.body.appendChild(form);
	form.submit();
	document.body.removeChild(form);
};

// Syncs the chat each second while it lasts.
SydeLio.Poll = function () {
	var chat = SydeLio.Current;
	if (chat) chat.request('SYNCDATA', null, function (code) {
		if (chat != SydeLio.Current) return;
		if (code == 'NOPLACE' || code == 'DISCONNECT') return SydeLio.Leave('');
		setTimeout(SydeLio.Poll, 1000);
	});
};

SydeLio.OnItem = function (item) {
	if (item[0] == 'MYINFO') {
		SydeLio.MyId = item[2];
		SydeLio.MyGuid = item[5];
	}
	if (item[0] == 'RAWSTCMSG' && item[1] == 'USER_BROADCAST' && item[2] == 'AGENTCLOSECHAT') SydeLio.ShowSurvey();
	var box = SydeLio.$('SydeLioMessages');
	if (item[0] != 'MESSAGE' || item[1] != 'NEW' || !box) return;
	var div = document.createElement('div'), mine = item[3] == SydeLio.MyId;
	div.className = item[2] == 'SYSTEM' ? 'SystemMessage' : mine ? 'CustomerMessage' : 'OperatorMessage';
	div.innerHTML = '<span class="' + (mine ? 'CustomerName' : 'OperatorName') + '">' + SydeLio.Html(item[4]) + '</span>: <span class="MessageText">'
		+ (item[2] == 'FILE' ? item[8] : SydeLio.Html(item[7])) + '</span> <span class="Timestamp">' + item[9].substring(11) + '</span>';
	box.appendChild(div);
	box.scrollTop = box.scrollHeight;
};

// After the chat: the rating, a comment, the transcript by mail (ChatAjax2.aspx SaveSurvey); then the window leaves the chat.
SydeLio.ShowSurvey = function () {
	var options = '<option value=""></option>';
	for (var i = 5; i >= 1; i--) options += '<option>' + i + '</option>';
	SydeLio.Show('<p>' + SydeLio.Text('UI_SURVEY', 'Please rate this chat.') + '</p>'
		+ '<label>' + SydeLio.Text('UI_RATING', 'Rating') + '<br/><select id="SydeLioRating">' + options + '</select></label>'
		+ '<label>' + SydeLio.Text('UI_COMMENT', 'Comment') + '<br/><textarea id="SydeLioComment" rows="3" cols="40"></textarea></label>'
		+ SydeLio.Field('SydeLioEmail', SydeLio.Text('UI_SENDTRANSCRIPT', 'Mail the transcript to'), '')
		+ '<p><button type="button" id="SydeLioSubmit">' + SydeLio.Text('UI_SUBMIT', 'Submit') + '</button> '
		+ '<button type="button" id="SydeLioClose">' + SydeLio.Text('UI_CLOSE', 'Close') + '</button></p>');
	SydeLio.$('SydeLioClose').onclick = function () { SydeLio.Leave(''); };
	SydeLio.$('SydeLioSubmit').onclick = function () {
		var email = SydeLio.Value('SydeLioEmail');
		SydeLio.Ajax2('SaveSurvey', [{ Email: email, SendLog: !!email, Rating: SydeLio.Value('SydeLioRating'), Comment: SydeLio.Value('SydeLioComment') }], function (res) {
			if (res.Ready) SydeLio.Leave(res.Message);
			else SydeLio.Status(res.Message, true);
		});
	};
};

SydeLio.Leave = function (text) {
	var chat = SydeLio.Current;
	SydeLio.Current = null;
	if (chat) chat.request('DISCONNECT');
	SydeLio.Show('');
	SydeLio.Status(text || SydeLio.Text('UI_CHATENDED', 'The chat has ended.'));
};

// No agent online: an offline message (ChatAjax2.aspx SendFeedback).
SydeLio.ShowOffline = function () {
	SydeLio.Show('<p>' + SydeLio.Text('UI_OFFLINE', 'No agent is online. Please leave a message.') + '</p>'
		+ SydeLio.Field('SydeLioName', SydeLio.Text('UI_NAME', 'Your name'), SydeLio.SourceName)
		+ SydeLio.Field('SydeLioEmail', SydeLio.Text('UI_EMAIL', 'E-mail'), SydeLio.SourceEmail)
		+ SydeLio.Field('SydeLioSubject', SydeLio.Text('UI_SUBJECT', 'Subject'), SydeLio.SourceSubject)
		+ '<label>' + SydeLio.Text('UI_MESSAGE', 'Message') + '<br/><textarea id="SydeLioMessage" rows="5" cols="40"></textarea></label>'
		+ '<p><button type="button" id="SydeLioSubmit">' + SydeLio.Text('UI_SEND', 'Send') + '</button></p>');
	SydeLio.$('SydeLioSubmit').onclick = function () {
		SydeLio.Ajax2('SendFeedback', [{ Name: SydeLio.Value('SydeLioName'), Email: SydeLio.Value('SydeLioEmail'), Subject: SydeLio.Value('SydeLioSubject'),
			Message: SydeLio.Value('SydeLioMessage'), CustomData: SydeLio.SourceCustomData, PageUrl: SydeLio.SourceUrl, PageTitle: '' }], function (res) {
			if (!res.Ready) return SydeLio.Status(res.Message, true);
			SydeLio.Show('');
			SydeLio.Status(SydeLio.Text('UI_FEEDBACKSENT', 'Thank you. Your message is sent.'));
		});
	};
};
