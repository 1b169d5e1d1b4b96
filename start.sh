#!/usr/bin/env bash
# Serves src/ as the site root at http://127.0.0.1:$PORT/ (PORT defaults to 8080) until stopped:
# fastcgi-mono-server4 behind nginx, both on this machine only. Build first (see README.md).
set -e
src=$(cd "$(dirname "$0")/src" && pwd)
port=${PORT:-8080}
run=$(mktemp -d)

# The WBS database, made anew from its script.
rm -f "$src/App_Data/WBS.sdf"
sqlite3 "$src/App_Data/WBS.sdf" < "$src/App_Data/WBS.sql"

cat > "$run/nginx.conf" <<CONF
user $(id -un);
daemon off;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
	access_log off;
	client_body_temp_path $run/body;
	proxy_temp_path $run/proxy;
	fastcgi_temp_path $run/fastcgi;
	uwsgi_temp_path $run/uwsgi;
	scgi_temp_path $run/scgi;
	server {
		listen 127.0.0.1:$port;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME $src\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass unix:$run/fastcgi.sock;
		}
	}
}
CONF

fastcgi-mono-server4 /applications=/:"$src" /socket=unix:"$run/fastcgi.sock" &
# A background job ignores Ctrl+C, so the server is stopped when this script ends.
trap 'kill $!; rm -rf "$run"' EXIT
echo "Serving $src at http://127.0.0.1:$port/Default.aspx"
nginx -e stderr -p "$run" -c "$run/nginx.conf"
