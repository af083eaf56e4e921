#!/usr/bin/env bash
# Installs what is missing, builds, starts MariaDB with the schema and the sample data, the FastCGI
# Mono server and nginx on 127.0.0.1, and prints the page's address. ./stop.sh stops what it started.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD RUN=$PWD/.run PORT=${PORT:-8080}

missing=$(for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
for p in stubs/*/*.csproj src/*/*.csproj; do dotnet build -nologo -v q "$p"; done

./stop.sh
mkdir -p "$RUN"
if ! mysqladmin ping --silent >/dev/null 2>&1; then
    service mariadb start
    cat /run/mysqld/mysqld.pid >> "$RUN/pids"
fi
mysql < db/schema.sql
mysql < db/sample.sql

fastcgi-mono-server4 /applications=/:"$ROOT/src/OdinWebCommon" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
echo $! >> "$RUN/pids"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/src/OdinWebCommon;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
echo $! >> "$RUN/pids"

URL="http://127.0.0.1:$PORT/LBS/NoticeDisplayM.aspx?UserId=DEMO01&GroupId=GRP1"
for i in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/CSS/Common.css" && break
    sleep 1
done
echo "The page of the sample user: $URL"
