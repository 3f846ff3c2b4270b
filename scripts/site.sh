#!/bin/bash
# Builds, installs the database, starts and stops the CMS module on http://127.0.0.1:8080
# (nginx -> fastcgi-mono-server4 -> src/), and runs the tests.
#   bash scripts/site.sh install   apt-get the host packages (Mono, fastcgi server, nginx, MariaDB)
#   bash scripts/site.sh start     build, reset the database from db/, start the site and leave it running
#   bash scripts/site.sh stop      stop the site
#   bash scripts/site.sh test      build, reset the database, start, run the tests, stop
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=/var/tmp/xfcms            # UserDataPath, mail pickup folder, logs, pid files (see src/Web.config)
PORT=8080
FCGI_PORT=9000

install() {
    local need=""
    for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server; do
        dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
    done
    if [ -n "$need" ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
    fi
}

build() {
    dotnet build "$ROOT/src/ExtModuleCMS.csproj" -nologo -v:q
}

database() {
    mariadb -e "select 1" >/dev/null 2>&1 || service mariadb start >/dev/null
    mariadb < "$ROOT/db/schema.sql"
    mariadb xfcms < "$ROOT/db/seed.sql"
}

start() {
    stop
    mkdir -p "$RUN/UserData/Upload" "$RUN/mail" "$RUN/logs"
    cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log $RUN/logs/nginx-access.log;
    client_max_body_size 20m;
    client_body_temp_path $RUN/nginx-body;
    fastcgi_temp_path $RUN/nginx-fastcgi;
    proxy_temp_path $RUN/nginx-proxy;
    uwsgi_temp_path $RUN/nginx-uwsgi;
    scgi_temp_path $RUN/nginx-scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/src;
        location /UserData/ { alias $RUN/UserData/; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
    # ImageUploadPage builds its path with backslashes: MONO_IOMAP maps them.
    MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$ROOT/src" \
        /socket=tcp:127.0.0.1:$FCGI_PORT /printlog=false \
        > "$RUN/logs/fastcgi.log" 2>&1 < /dev/null &
    echo $! > "$RUN/fastcgi.pid"
    nginx -c "$RUN/nginx.conf" -p "$RUN"
    for i in $(seq 1 120); do
        if curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/BRATALOR/SystemWebApp/AppSystem/StakePage.aspx" | grep -q 200; then
            echo "site: http://127.0.0.1:$PORT/BRATALOR/SystemWebApp/AppSystem/StakePage.aspx"
            return 0
        fi
        sleep 1
    done
    echo "the site did not start; see $RUN/logs" >&2
    return 1
}

stop() {
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop 2>/dev/null || true
    if [ -f "$RUN/fastcgi.pid" ]; then
        local pid
        pid=$(cat "$RUN/fastcgi.pid")
        kill -- -"$pid" 2>/dev/null || kill "$pid" 2>/dev/null || true
        for i in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
        kill -9 -- -"$pid" 2>/dev/null || true
        rm -f "$RUN/fastcgi.pid"
    fi
    rm -f "$RUN/nginx.pid"
}

tests() {
    dotnet build "$ROOT/tests/ExtModuleCMS.Tests.csproj" -nologo -v:q
    local runner
    runner=$(ls "$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"/xunit.runner.console/*/tools/net48/xunit.console.exe | tail -1)
    local rc=0
    mono "$runner" "$ROOT/tests/bin/ExtModuleCMS.Tests.dll" -parallel none -xml "$RUN/results.xml" || rc=$?
    local summary
    summary=$(grep -o '<assembly [^>]*>' "$RUN/results.xml" | head -1)
    echo "$(echo "$summary" | sed 's/.* passed="\([0-9]*\)".*/\1/') passed, $(echo "$summary" | sed 's/.* failed="\([0-9]*\)".*/\1/') failed"
    return $rc
}

case "${1:-}" in
    install) install ;;
    start) build; database; start ;;
    stop) stop ;;
    test) build; database; start; trap stop EXIT; tests ;;
    *) echo "usage: bash scripts/site.sh install|start|stop|test" >&2; exit 2 ;;
esac
