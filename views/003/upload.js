// The image uploads of a settings page: a chosen file goes up at once through the control's
// UploadFile, whose answer names the setting that now holds "uploading" (the new image, kept when the
// page is saved); that setting's select shows it.
function WireUploads() {
	Array.prototype.forEach.call(document.querySelectorAll("input[type=file]"), function (file) {
		file.addEventListener("change", function () {
			if (!file.value) return;
			SydeLioAjax("*", "UploadFile", function (call) {
				file.value = "";
				if (call.Error) return alert(call.Error.message);
				for (var name in call.ReturnValue) {
					var select = document.getElementById(name);
					if (call.ReturnValue[name] != "uploading" || !select) continue;
					if (!select.querySelector("option[value=uploading]")) select.add(new Option("the image just uploaded", "uploading"));
					select.value = "uploading";
				}
			});
		});
	});
}
