// Functions that the generated pages (and the dynamic image lists) call; the server part is Ajax.aspx.
// x: how many folders the page lies below the root (0 the home page, 1 a list page, 2 an article page).

function xkAjax(url, data, done) {
    var r = new XMLHttpRequest();
    r.open(data == null ? "GET" : "POST", url, true);
    r.onreadystatechange = function () {
        if (r.readyState == 4 && r.status == 200) done(r.responseText);
    };
    if (data != null) r.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    r.send(data);
}

// escape() writes %uXXXX, which the server decodes whatever its page encoding (GB2312).
function xkEscape(s) {
    return escape(s).replace(/\+/g, "%2B");
}

var loginBarForm = null;

// a: 0 show the bar as the session stands, 1 log in with the typed name and password, 2 log out.
function getLoginBar(a, x) {
    var bar = document.getElementById("loginBarContent"), root = "", data = null;
    for (var i = 0; i < x; i++) root += "../";
    if (loginBarForm == null) loginBarForm = bar.innerHTML;
    if (a == 1) data = "name=" + xkEscape(document.getElementById("loginBarName").value) + "&pass=" + xkEscape(document.getElementById("loginBarPass").value);
    xkAjax(root + "Ajax.aspx?action=" + ["bar", "login", "logout"][a] + "&x=" + x, data, function (text) {
        if (text.charAt(0) == "<") bar.innerHTML = text;
        else if (a == 2) bar.innerHTML = loginBarForm;
        else if (text != "") alert(text);
    });
}

// Article pages lie two folders below the root.
function getViewCount(id) {
    xkAjax("../../Ajax.aspx?action=view&id=" + id, null, function (text) {
        document.getElementById("getViewCount").innerHTML = text;
    });
}

function getCommentCount(id) {
    xkAjax("../../Ajax.aspx?action=comment&id=" + id, null, function (text) {
        document.getElementById("getCommentCount").innerHTML = text;
    });
}

// Shrinks the picture to fit w x h, keeping its proportions.
function check(img, w, h) {
    var iw = img.naturalWidth, ih = img.naturalHeight;
    if (iw > w || ih > h) {
        var r = Math.min(w / iw, h / ih);
        img.width = Math.round(iw * r);
        img.height = Math.round(ih * r);
    }
}
