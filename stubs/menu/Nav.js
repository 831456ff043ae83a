/* Stand-in for the outside menu script that the page header loads as Js/Nav.js; it is not the
   original script. It defines what the menu files written by manager/Reload.aspx (js/menu1.js,
   js/menu.js) call: mMenu, mMenuItem, addItem, addsubItem and mwritetodocument, and draws the
   menu as a bar of top items, each with a drop-down list and, for items that have them, a
   side list of sub-items. Colours and sizes come from the settings the menu file sets
   (mmenucolor, mmenuitemwidth, mmenuheight, ...), with defaults when they are missing. */
var mMenuList = [];

function mMenu(text, url, target) {
    this.text = text;
    this.url = url;
    this.target = target;
    this.items = [];
    mMenuList.push(this);
}
mMenu.prototype.addItem = function (item) { this.items.push(item); };

function mMenuItem(text, url, target, isLine, title) {
    this.text = text;
    this.url = url;
    this.target = target;
    this.title = title || "";
    this.subs = [];
}
mMenuItem.prototype.addsubItem = function (item) { this.subs.push(item); };

function mMenuSetting(name, value) {
    return typeof window[name] === "undefined" || window[name] === "" ? value : window[name];
}

function mMenuLink(entry, cls) {
    var target = !entry.target || entry.target === "self" ? "_self" : (entry.target === "blank" ? "_blank" : entry.target);
    var href = String(entry.url || "#").replace(/"/g, "&quot;");
    var title = entry.title ? ' title="' + String(entry.title).replace(/"/g, "&quot;") + '"' : "";
    return '<a class="' + cls + '" href="' + href + '" target="' + target + '"' + title + '>' + entry.text + '</a>';
}

function mMenuList_(items, cls) {
    var s = '<ul class="' + cls + '">';
    for (var i = 0; i < items.length; i++) {
        var it = items[i];
        s += '<li class="mMenuItem">' + mMenuLink(it, "mMenuItemLink");
        if (it.subs.length > 0) s += mMenuList_(it.subs, "mMenuSub");
        s += '</li>';
    }
    return s + '</ul>';
}

function mwritetodocument() {
    var height = parseInt(mMenuSetting("mmenuheight", 20), 10);
    var unit = parseInt(mMenuSetting("mmenuunitwidth", 66), 10);
    var itemWidth = parseInt(mMenuSetting("mmenuitemwidth", 120), 10);
    var bar = mMenuSetting("mmenucolor", "#eeeeee");
    var over = mMenuSetting("mmenuovercolor", "#ffffff");
    var mid = mMenuSetting("mmidoutcolor", "#ccccfe");
    var border = mMenuSetting("mmenuinbordercolor", "#444444");
    var font = mMenuSetting("mfonts", "font-size:9pt;");
    var css = '<style type="text/css">'
        + '.mMenuBar{margin:0;padding:0;list-style:none;width:' + mMenuSetting("mmenuwidth", "100%") + ';background:' + bar + ';height:' + height + 'px;' + font + '}'
        + '.mMenuTop{float:left;position:relative;min-width:' + unit + 'px;height:' + height + 'px;line-height:' + height + 'px;text-align:center}'
        + '.mMenuTop:hover{background:' + mid + '}'
        + '.mMenuTopLink{display:block;padding:0 6px;color:' + mMenuSetting("mfontcolor", "#000000") + ';text-decoration:none;white-space:nowrap}'
        + '.mMenuDrop,.mMenuSub{display:none;position:absolute;z-index:100;margin:0;padding:0;list-style:none;width:' + itemWidth + 'px;background:' + over + ';border:1px solid ' + border + ';text-align:left}'
        + '.mMenuDrop{left:0;top:' + height + 'px}.mMenuSub{left:' + (itemWidth - 2) + 'px;top:-1px}'
        + '.mMenuItem{position:relative;line-height:' + height + 'px}.mMenuItem:hover{background:' + mid + '}'
        + '.mMenuItemLink{display:block;padding:0 4px;color:#000000;text-decoration:none;white-space:nowrap}.mMenuItemLink img{border:0;vertical-align:middle}'
        + '.mMenuTop:hover>.mMenuDrop,.mMenuItem:hover>.mMenuSub{display:block}'
        + '</style>';
    var s = css + '<ul class="mMenuBar">';
    for (var i = 0; i < mMenuList.length; i++) {
        var m = mMenuList[i];
        s += '<li class="mMenuTop">' + mMenuLink(m, "mMenuTopLink");
        if (m.items.length > 0) s += mMenuList_(m.items, "mMenuDrop");
        s += '</li>';
    }
    s += '</ul><div style="clear:both"></div>';
    document.write(s);
}
