// Client of SydeLioAjaxServiceHandler: <handler>.ashx?var=Name defines the global object Name with,
// per method, a synchronous Name(args...) that returns the value or throws {message}, and an
// asynchronous NameAsync(args..., callback) whose callback receives {ReturnValue, Error}.
// SydeLioAjax.Register sends this script with the pages too: their SydeLioAjax calls go through Call.
var SydeLioAjaxService = {
    Create: function (url, methods) {
        var service = {};
        methods.forEach(function (name) {
            service[name] = function () {
                var call = SydeLioAjaxService.Call(url, SydeLioAjaxService.Form(name, Array.prototype.slice.call(arguments)), null);
                if (call.Error) throw call.Error;
                return call.ReturnValue;
            };
            service[name + "Async"] = function () {
                var args = Array.prototype.slice.call(arguments);
                var callback = args.pop();
                SydeLioAjaxService.Call(url, SydeLioAjaxService.Form(name, args), callback);
            };
        });
        return service;
    },
    Form: function (method, args) {
        return "method=" + encodeURIComponent(method) + "&args=" + encodeURIComponent(JSON.stringify(args));
    },
    // Posts data (a form's text or FormData) to url; the reply {ReturnValue, Error} goes to the
    // callback, or without one the call waits and returns it.
    Call: function (url, data, callback) {
        var xhr = new XMLHttpRequest(), call;
        function done() {
            try { call = JSON.parse(xhr.responseText); }
            catch (x) { call = { ReturnValue: null, Error: { message: xhr.status + " " + xhr.statusText } }; }
            if (call.Error) {
                var message = call.Error.message;
                call.Error = { message: message, toString: function () { return message; } };
            }
            if (callback) callback(call);
        }
        xhr.open("POST", url, !!callback);
        if (typeof data == "string") xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        if (callback) xhr.onreadystatechange = function () { if (xhr.readyState == 4) done(); };
        xhr.send(data);
        if (!callback) done();
        return call;
    }
};
