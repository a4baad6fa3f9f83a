// The chat window's look: a style sheet added to the page.

SydeLio.AddCss = function (css) {
	var style = document.createElement('style');
	style.appendChild(document.createTextNode(css));
	document.getElementsByTagName('head')[0].appendChild(style);
};

SydeLio.AddCss('body { font-family: sans-serif; font-size: 10pt; margin: 8px; }'
	+ ' #SydeLioMessages { height: 300px; overflow: auto; border: 1px solid #ccc; padding: 4px; margin-bottom: 6px; }'
	+ ' .SydeLioError { color: #c00; }'
	+ ' label { display: block; margin-top: 6px; }');
