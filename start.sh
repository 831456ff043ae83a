#!/bin/sh
# Starts the site: nginx on 127.0.0.1:PORT in front of fastcgi-mono-server4.
# Usage: ./start.sh [port] [web root]   (defaults: 8080, ./web)
set -e
PORT=${1:-8080}
WEB=$(cd "${2:-$(dirname "$0")/web}" && pwd)
RUN=$(mktemp -d /tmp/privetra.XXXXXX)
chmod 755 "$RUN"
[ -f "$WEB/App_Data/xk.db" ] || sqlite3 "$WEB/App_Data/xk.db" < "$WEB/App_Data/xk.sql"
# The header menu script is a stand-in.
NAV=$(cd "$(dirname "$0")" && pwd)/stubs/menu/Nav.js
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $WEB;
    index Default.aspx index.htm;
    location ~ /(App_Data|bin)/ { deny all; }
    # The header loads Js/Nav.js (stand-in) and Js/menu1.js (Reload writes js/); generated pages ask for Images/.
    location = /Js/Nav.js { alias $NAV; }
    location /Js/ { alias $WEB/js/; }
    location /Images/ { alias $WEB/images/; }
    location ~ \.(aspx|ascx|axd|ashx)\$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$RUN/fcgi.sock;
    }
  }
}
CONF
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$WEB" /socket=unix:"$RUN/fcgi.sock" /printlog=false &
MONO=$!
trap 'kill $MONO 2>/dev/null; rm -rf "$RUN"' EXIT INT TERM
while [ ! -S "$RUN/fcgi.sock" ]; do sleep 0.2; done
chmod 666 "$RUN/fcgi.sock"
echo "Privetra: http://127.0.0.1:$PORT/Default.aspx"
nginx -c "$RUN/nginx.conf"
