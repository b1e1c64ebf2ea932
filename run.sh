#!/usr/bin/env bash
# ./run.sh test          installs what is missing, builds everything and runs the tests under Mono
# ./run.sh start [PORT]  installs, builds, lays out the example host site in .run/ and serves it on 127.0.0.1
# ./run.sh stop          stops the example site
set -euo pipefail
cd "$(dirname "$0")"
RUN="$PWD/.run"
SITE="$RUN/site"
PORT="${2:-8080}"
FASTCGI_PORT=$((PORT + 1000))

install() {
    local missing=()
    for package in mono-complete mono-fastcgi-server4 nginx sqlite3; do
        dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q --no-install-recommends "${missing[@]}"
    fi
}

build() {
    dotnet build tests -c Release -nologo -v q
}

run_tests() {
    local packages
    packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
    mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/Talbenor.WML.EditingExtender.Tests.dll
}

stop() {
    [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid"
}

start() {
    stop
    mkdir -p "$SITE/bin" "$SITE/App_Data" "$SITE/App_GlobalResources" "$RUN/tmp"
    cp example/Default.aspx example/web.config src/EditingComponentService.asmx "$SITE/"
    cp example/App_Data/maps.xml "$SITE/App_Data/"
    cp -r src/img "$SITE/"
    cp src/App_GlobalResources/*.resx "$SITE/App_GlobalResources/"
    cp src/bin/Release/net48/*.dll "$SITE/bin/"
    [ -f "$SITE/App_Data/editing.db" ] || sqlite3 "$SITE/App_Data/editing.db" < src/Configuration/DataAccess/EditingConfiguration.sql
    cat > "$RUN/nginx.conf" <<CONF
user root;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/tmp;
    fastcgi_temp_path $RUN/tmp;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index Default.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
    nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FASTCGI_PORT \
        /logfile="$RUN/fastcgi.log" >"$RUN/fastcgi.out" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -c "$RUN/nginx.conf" -p "$RUN"
    for _ in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/$FASTCGI_PORT) 2>/dev/null && break; sleep 1; done
    echo "Serving http://127.0.0.1:$PORT/Default.aspx (stop with ./run.sh stop)"
}

case "${1:-}" in
    test) install; build; run_tests ;;
    start) install; build; start ;;
    stop) stop ;;
    *) echo "usage: ./run.sh test | start [PORT] | stop" >&2; exit 2 ;;
esac
