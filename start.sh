#!/usr/bin/env bash
# Installs what is missing, builds, and starts what the project runs here:
#   bash start.sh        start, wait until everything answers, print the addresses
#   bash start.sh stop   stop what this script started
set -u
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/.run"
mkdir -p "$RUN"
export MONO_IOMAP=all

install_missing() {
    local need=()
    command -v mono >/dev/null || need+=(mono-complete)
    command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
    command -v nginx >/dev/null || need+=(nginx)
    command -v curl >/dev/null || need+=(curl)
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}" || return 1
    fi
}

IDP_WEB="$ROOT/Jalmerel.Federation.IdentityProvider/web"
SP_WEB="$ROOT/Jalmerel.Federation.ServiceProvider/example"

build() {
    dotnet build "$ROOT/Security.sln" -nologo -clp:ErrorsOnly || return 1
    mkdir -p "$IDP_WEB/bin"
    cp "$ROOT"/Jalmerel.Federation.IdentityProvider/bin/Debug/net48/*.dll "$IDP_WEB/bin/"
    mkdir -p "$SP_WEB/bin"
    cp "$ROOT"/Jalmerel.Federation.ServiceProvider/bin/Debug/net48/*.dll "$SP_WEB/bin/"
}

# wait_for URL: waits until the URL answers with a status below 500
wait_for() {
    for _ in $(seq 1 90); do
        [ "$(curl -s -o /dev/null -m 10 -w '%{http_code}' "$1")" -lt 500 ] 2>/dev/null && return 0
        sleep 1
    done
    echo "no answer from $1" >&2
    return 1
}

# stop_pid NAME: stops the process whose pid start.sh kept under NAME
stop_pid() {
    if [ -f "$RUN/$1.pid" ]; then
        kill "$(cat "$RUN/$1.pid")" 2>/dev/null
        rm -f "$RUN/$1.pid"
    fi
}

# start_site NAME PORT FOLDER: a Mono FastCGI server for the ASP.NET site in FOLDER, behind nginx on PORT;
# FOLDER is its working directory, which relative file paths in the site's settings start from
start_site() {
    (cd "$3" && exec nohup fastcgi-mono-server4 /applications=/:"$3" /socket=tcp:127.0.0.1:$(($2 + 1000))) \
        >"$RUN/$1.log" 2>&1 &
    echo $! >"$RUN/$1.pid"
    cat >"$RUN/nginx-$1.conf" <<CONF
server {
    listen 127.0.0.1:$2;
    root $3;
    location / {
        fastcgi_pass 127.0.0.1:$(($2 + 1000));
        include /etc/nginx/fastcgi_params;
        fastcgi_param PATH_INFO "";
        fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
}
CONF
}

start_nginx() {
    mkdir -p "$RUN/nginx"
    cat >"$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    proxy_temp_path $RUN/nginx/proxy;
    uwsgi_temp_path $RUN/nginx/uwsgi;
    scgi_temp_path $RUN/nginx/scgi;
    include $RUN/nginx-*.conf;
}
CONF
    nginx -c "$RUN/nginx.conf" -p "$RUN" || return 1
}

stop_nginx() {
    if [ -f "$RUN/nginx.pid" ]; then
        nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop 2>/dev/null
        rm -f "$RUN/nginx.pid"
    fi
}

# PostgreSQL for the Sql profile provider: its database, user and password (the connection strings in
# example/App.config and tests/Jalmerel.Federation.Tests/App.config name the same)
PG_DB=federation
PG_USER=federation
PG_PASSWORD=federation

# start_postgres: starts PostgreSQL 15 on 127.0.0.1:5432 and creates the role, database and table when missing
start_postgres() {
    command -v pg_ctlcluster >/dev/null || { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql-15; } || return 1
    pg_lsclusters -h | grep -q '^15 *main ' || pg_createcluster 15 main || return 1
    if ! pg_ctlcluster 15 main status >/dev/null 2>&1; then
        pg_ctlcluster 15 main start || return 1
        touch "$RUN/postgres.started"
    fi
    local admin=(runuser -u postgres -- psql -q -tA -v ON_ERROR_STOP=1)
    [ "$("${admin[@]}" -c "SELECT 1 FROM pg_roles WHERE rolname = '$PG_USER'")" = 1 ] ||
        "${admin[@]}" -c "CREATE ROLE $PG_USER LOGIN PASSWORD '$PG_PASSWORD'" || return 1
    [ "$("${admin[@]}" -c "SELECT 1 FROM pg_database WHERE datname = '$PG_DB'")" = 1 ] ||
        "${admin[@]}" -c "CREATE DATABASE $PG_DB OWNER $PG_USER" || return 1
    PGPASSWORD="$PG_PASSWORD" PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1 \
        -h 127.0.0.1 -U "$PG_USER" -d "$PG_DB" -f "$ROOT/Jalmerel.Federation.Data.UserProfile/Model/FederationUserProfileData.sql" || return 1
    echo "PostgreSQL: 127.0.0.1:5432, database $PG_DB"
}

# stop_postgres: stops PostgreSQL only if start_postgres started it
stop_postgres() {
    if [ -f "$RUN/postgres.started" ]; then
        pg_ctlcluster 15 main stop
        rm -f "$RUN/postgres.started"
    fi
}

# start_taxservice: the tax service stand-in (stubs/TaxService) on 127.0.0.1:8083, its config in its .exe.config
start_taxservice() {
    nohup mono "$ROOT/stubs/TaxService/bin/Debug/net48/Jalmerel.Federation.Stubs.TaxService.exe" \
        >"$RUN/taxservice.log" 2>&1 &
    echo $! >"$RUN/taxservice.pid"
    wait_for "http://127.0.0.1:8083/CPR.asmx?wsdl" || return 1
    echo "Tax service stand-in: http://127.0.0.1:8083/CPR.asmx"
}

stop_taxservice() {
    stop_pid taxservice
}

start_all() {
    install_missing || return 1
    build || return 1
    start_postgres || return 1
    start_taxservice || return 1
    start_site idp 8081 "$IDP_WEB"
    start_site sp 8082 "$SP_WEB"
    start_nginx || return 1
    wait_for http://127.0.0.1:8081/Default.aspx || return 1
    echo "IdP site: http://127.0.0.1:8081/Default.aspx"
    wait_for http://127.0.0.1:8082/Default.aspx || return 1
    echo "SP example site: http://127.0.0.1:8082/Default.aspx"
}

stop_all() {
    stop_postgres
    stop_taxservice
    stop_nginx
    stop_pid idp
    stop_pid sp
}

case "${1:-start}" in
    stop) stop_all ;;
    *) start_all || { stop_all; exit 1; } ;;
esac
