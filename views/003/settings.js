// The dashboard's settings pages: the inputs whose ids are the setting names are filled from the
// control's LoadConfig and sent to its SaveConfig; a checkbox stands for the page's on and off values.
function LoadSettings(fields, on, done) {
	SydeLioAjax("*", "LoadConfig", function (call) {
		if (call.Error) return alert(call.Error.message);
		fields.forEach(function (f) {
			var input = document.getElementById(f), value = call.ReturnValue[f];
			if (input.type == "checkbox") input.checked = value == on;
			else input.value = value != null ? value : input.tagName == "SELECT" ? input.options[0].value : "";
		});
		if (done) done();
	});
}
function SaveSettings(fields, on, off) {
	var param = {};
	fields.forEach(function (f) {
		var input = document.getElementById(f);
		param[f] = input.type == "checkbox" ? (input.checked ? on : off) : input.value;
	});
	SydeLioAjax("*", "SaveConfig", function (call) {
		if (call.Error) return alert(call.Error.message);
		alert(call.ReturnValue.Message);
		if (call.ReturnValue.Field) document.getElementById(call.ReturnValue.Field).focus();
	}, param);
}
