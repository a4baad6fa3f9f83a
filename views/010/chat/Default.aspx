<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>Live chat</title>
</head>
<body>
	<div id="SydeLioDialog"></div>
	<!-- The chat window: the site's settings (livechat2.aspx), its texts and script (resources2.aspx), this chat's settings (frame2.aspx, dialog2.aspx, which starts it). -->
	<script>
		var SydeLioQuery = location.search.replace(/^\?/, '');
		document.write('<script src="../livechat2/livechat2.aspx?apimode=chatdialog&' + SydeLioQuery + '"><\/script>');
	</script>
	<script>
		document.write('<script src="' + SydeLio.UrlBase + 'resources2.aspx?HCCID=' + encodeURIComponent(SydeLio.RawQuery.hccid || '') + SydeLio.ResourcesVary + '"><\/script>'
			+ '<script src="' + SydeLio.UrlBase + 'frame2.aspx?ChatType=window&' + SydeLioQuery + '"><\/script>'
			+ '<script src="' + SydeLio.UrlBase + 'dialog2.aspx?' + SydeLioQuery + '"><\/script>');
	</script>
</body>
</html>
