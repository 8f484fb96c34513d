// Edit pages: the record's rowset XML sits in the textarea "xmldata"; mmload fills it from an
// *Item page (marking the master row with the edit mode), mmsave posts it back, and the form's
// inputs write their values into the master row through headchange.
function mmload(url, editmode) {
  var x = new XMLHttpRequest(); x.open("GET", url, false); x.send();
  var d = new DOMParser().parseFromString(x.responseText, "text/xml");
  var data = d.getElementsByTagName("rs:data")[0], row = data.getElementsByTagName("z:row")[0];
  if (!row) { row = d.createElementNS("#RowsetSchema", "z:row"); data.appendChild(row); }
  if (editmode) row.setAttribute("editmode", editmode);
  document.getElementById("xmldata").value = new XMLSerializer().serializeToString(d);
}
function mmsave(url) {
  var x = new XMLHttpRequest(); x.open("POST", url, false);
  x.setRequestHeader("Content-Type", "text/xml"); x.send(document.getElementById("xmldata").value);
  document.getElementById("result").innerHTML = x.responseText.replace(/</g, "&lt;");
}
function headchange(el, col) {
  var t = document.getElementById("xmldata"), d = new DOMParser().parseFromString(t.value, "text/xml");
  d.getElementsByTagName("z:row")[0].setAttribute(col, el.value);
  t.value = new XMLSerializer().serializeToString(d);
}
function toFloat(v) { return parseFloat(v) || 0; }
function checkchang(el, id) {}
function dosetfocus(el, name) {}
function checkd(el) {}
