// The chat window's link to the site: the chat protocol (ChatAjax.ashx, README "Chat protocol"),
// the wait handler and the page methods of ChatAjax2.aspx.

SydeLio.Post = function (url, form, done) {
	var xhr = new XMLHttpRequest();
	xhr.open('POST', url, true);
	xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
	xhr.onload = function () { done(xhr.status == 200 ? xhr.responseText : null); };
	xhr.onerror = function () { done(null); };
	xhr.send(form.join('&'));
};

// A connection to a chat place; onitem gets each item [name, type, arg...].
SydeLio.Chat = function (place, name, onitem) {
	this.place = place;
	this.cookie = { GuestName: name };
	this.onitem = onitem;
	this.commands = [];
};

// CONNECT, SYNCDATA (with the commands queued) or DISCONNECT; done gets the ReturnCode.
SydeLio.Chat.prototype.request = function (method, nvc, done) {
	var self = this, args = method == 'SYNCDATA' ? this.commands.splice(0) : [], e = encodeURIComponent;
	var form = ['METHOD=' + method, 'PLACE=' + e(this.place), 'ARGCOUNT=' + args.length, 'NVCCOUNT=' + (nvc ? 1 : 0)];
	for (var i = 0; i < args.length; i++) form.push('ARG' + i + '=' + e(JSON.stringify(args[i])));
	if (nvc) form.push('KEY0=' + e(nvc[0]), 'VAL0=' + e(nvc[1]));
	for (var k in this.cookie) if (this.cookie[k] != null) form.push('COOKIE_' + k + '=' + e(this.cookie[k]));
	SydeLio.Post(SydeLio.UrlBase + 'ChatAjax.ashx', form, function (text) {
		if (text == null) return done && done('ERROR');
		var res = JSON.parse(text);
		self.cookie = res.Cookie;
		for (var i = 0; i < res.Items.length; i++) self.onitem(res.Items[i]);
		if (done) done(res.ReturnCode);
	});
};

// Sends a command [type, target, option, arg...] with the next sync.
SydeLio.Chat.prototype.send = function (command) {
	this.commands.push(command);
};

// Asks the wait handler (VISIT, WAIT, ACCEPT, REJECT); done gets its text.
SydeLio.Wait = function (type, query, done) {
	var xhr = new XMLHttpRequest();
	xhr.open('GET', SydeLio.UrlBase + 'CrossDomainWaitHandler.ashx?Type=' + type + query + '&_=' + new Date().getTime(), true);
	xhr.onload = function () {
		var text = xhr.responseText, start = text.indexOf('(');
		done(JSON.parse(text.substring(start + 1, text.lastIndexOf(')'))));
	};
	xhr.send();
};

// Calls a page method of ChatAjax2.aspx; done gets its return value, or an object with Error.
SydeLio.Ajax2 = function (method, args, done) {
	var e = encodeURIComponent;
	SydeLio.Post(SydeLio.UrlBase + 'ChatAjax2.aspx', ['__SydeLioAjaxTarget=', '__SydeLioAjaxMethod=' + method, '__SydeLioAjaxArgs=' + e(JSON.stringify(args))],
		function (text) {
			var res = text ? JSON.parse(text) : { Error: { message: 'No answer' } };
			done(res.Error ? { Message: res.Error.message } : res.ReturnValue);
		});
};

// A text of the visitor's language (SupportLangItem), or the given default.
SydeLio.Text = function (name, text) {
	return (SydeLio.RawLangJson && SydeLio.RawLangJson[name]) || text;
};
