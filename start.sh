#!/bin/bash
# Serves a site folder with fastcgi-mono-server4 behind nginx on 127.0.0.1 until Ctrl-C: ./start.sh [site] [port]
site=$(realpath "${1:-src}")
port=${2:-8080}
run=$(mktemp -d)
[ -f "$site/App_Data/school.db" ] || sqlite3 "$site/App_Data/school.db" < "$site/App_Data/schema.sql" || exit 1
cat > "$run/nginx.conf" <<CONF
user root;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_max_body_size 6m;
    client_body_temp_path $run;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            include /etc/nginx/fastcgi.conf;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$run/fastcgi.socket;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/fastcgi.socket" &
nginx -c "$run/nginx.conf" -g 'daemon off;' &
echo "Serving $site at http://127.0.0.1:$port/login.aspx (Ctrl-C stops it)"
wait
