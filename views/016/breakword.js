// Long words (a file name, a link) break inside .break-word blocks instead of widening the dialog.
var SydeLio_BreakWord = document.querySelectorAll('.break-word');
for (var i = 0; i < SydeLio_BreakWord.length; i++) SydeLio_BreakWord[i].style.wordBreak = 'break-all';
