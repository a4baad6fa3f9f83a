// Script of the embed-code pages: the settings form (an input or select for each field of the
// control's ConfigParam, loaded and saved by its LoadConfig and SaveConfig; a chosen image goes up
// with UploadFile, upload.js), and the code built from the site's template where the page gets no code.
function ConfigForm(fields) {
	function Show(param) {
		fields.forEach(function (name) {
			var input = document.getElementById(name), value = param[name];
			if (value == null) return;
			if (input.tagName == "SELECT" && !input.querySelector("option[value='" + value + "']"))
				input.add(new Option(value == "uploading" ? "the uploaded image" : value, value));
			input.value = value;
		});
	}
	window.SaveConfig = function () {
		var param = {};
		fields.forEach(function (name) { param[name] = document.getElementById(name).value; });
		SydeLioAjax("*", "SaveConfig", function (call) {
			alert(call.Error ? call.Error.message : call.ReturnValue.Message);
		}, param);
	};
	WireUploads(Show);
	SydeLioAjax("*", "LoadConfig", function (call) {
		if (call.Error) return alert(call.Error.message);
		Show(call.ReturnValue);
	});
}
// The template (template_script1.txt) pointed at a visitor page, as the server fills it, into #code.
function ShowCode(page, urlbase, siteid) {
	var xhr = new XMLHttpRequest();
	xhr.open("GET", "template_script1.txt", true);
	xhr.onload = function () {
		document.getElementById("code").value = xhr.responseText.split("chatbutton.aspx").join(page)
			.split("#URLBASE#").join(urlbase).split("#HCCID#").join(siteid.toUpperCase());
	};
	xhr.send();
}
