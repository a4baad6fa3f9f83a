// The client's information pages (customerdetails, customerinfo, customerinfo_oauth, sessioninfo):
// the program fills a page through _set_property(name, value); each field is shown as a row, by its name.
function _set_property(name, value) {
	var cell = document.getElementById(name);
	if (!cell) {
		var row = document.getElementById('fields').insertRow(-1);
		row.insertCell(-1).innerText = name;
		cell = row.insertCell(-1);
		cell.id = name;
	}
	if (/HTML$/.test(name)) cell.innerHTML = value; else cell.innerText = value;
}
