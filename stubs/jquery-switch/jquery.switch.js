// Stand-in for jQuery's switch plugin, for the notification page (/dashboard/notification.ascx), whose
// script calls $(".switch_options").switchButton({ valueModel: "on-off" }) after it has set each
// switch's hidden input (class switch_val) to "on" or "off". Written for this project from that call:
// each switch's ON and OFF labels become buttons that set its input; the one in force is shown bold.
window.$ = window.$ || function (selector) {
	return {
		switchButton: function () {
			document.querySelectorAll(selector).forEach(function (box) {
				var input = box.querySelector(".switch_val");
				var on = box.querySelector(".switch_enable"), off = box.querySelector(".switch_disable");
				function show() {
					on.style.fontWeight = input.value == "on" ? "bold" : "normal";
					off.style.fontWeight = input.value == "off" ? "bold" : "normal";
				}
				on.onclick = function () { input.value = "on"; show(); };
				off.onclick = function () { input.value = "off"; show(); };
				on.style.cursor = off.style.cursor = "pointer";
				show();
			});
		}
	};
};
