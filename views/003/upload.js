// The image uploads of a settings page: a chosen file goes up at once through the control's
// UploadFile, and show is given its answer, the settings by name (the new image's one holds
// "uploading": the image is kept when the page is saved).
function WireUploads(show) {
	Array.prototype.forEach.call(document.querySelectorAll("input[type=file]"), function (file) {
		file.addEventListener("change", function () {
			if (!file.value) return;
			SydeLioAjax("*", "UploadFile", function (call) {
				file.value = "";
				if (call.Error) return alert(call.Error.message);
				show(call.ReturnValue);
			});
		});
	});
}
// The show of the settings pages (settings.js): the select of each setting that holds "uploading" shows the new image.
function ShowUploaded(param) {
	for (var name in param) {
		var select = document.getElementById(name);
		if (param[name] != "uploading" || !select) continue;
		if (!select.querySelector("option[value=uploading]")) select.add(new Option("the image just uploaded", "uploading"));
		select.value = "uploading";
	}
}
