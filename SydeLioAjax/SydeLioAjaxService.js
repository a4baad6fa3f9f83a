// Client of SydeLioAjaxServiceHandler: <handler>.ashx?var=Name defines the global object Name with,
// per method, a synchronous Name(args...) that returns the value or throws {message}, and an
// asynchronous NameAsync(args..., callback) whose callback receives {ReturnValue, Error}.
var SydeLioAjaxService = {
    Create: function (url, methods) {
        var service = {};
        methods.forEach(function (name) {
            service[name] = function () {
                var call = SydeLioAjaxService.Call(url, name, Array.prototype.slice.call(arguments), null);
                if (call.Error) throw call.Error;
                return call.ReturnValue;
            };
            service[name + "Async"] = function () {
                var args = Array.prototype.slice.call(arguments);
                var callback = args.pop();
                SydeLioAjaxService.Call(url, name, args, callback);
            };
        });
        return service;
    },
    Call: function (url, method, args, callback) {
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
        xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        if (callback) xhr.onreadystatechange = function () { if (xhr.readyState == 4) done(); };
        xhr.send("method=" + encodeURIComponent(method) + "&args=" + encodeURIComponent(JSON.stringify(args)));
        if (!callback) done();
        return call;
    }
};
