// Stand-in for the JSML script library, written for this project: the two calls the dashboard pages
// make. A JSML document here is XHTML under its root element; parse_xmldoc renders it where the
// calling script stands and runs its scripts.
var jsml = {
	xmlhttp: function () {
		return new XMLHttpRequest();
	},
	parse_xmldoc: function (doc) {
		var at = document.currentScript, parent = at ? at.parentNode : document.body;
		Array.prototype.slice.call(doc.documentElement.childNodes).forEach(function (n) {
			var node = document.importNode(n, true);
			var scripts = node.nodeType != 1 ? [] : node.localName == "script" ? [node] : Array.prototype.slice.call(node.getElementsByTagName("script"));
			parent.insertBefore(node, at);
			scripts.forEach(function (s) {
				var run = document.createElement("script");
				run.text = s.textContent;
				s.parentNode.replaceChild(run, s);
			});
		});
	}
};
