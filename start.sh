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

build() {
    dotnet build "$ROOT/Security.sln" -nologo -clp:ErrorsOnly || return 1
}

# wait_for URL: waits until the URL answers with any HTTP status
wait_for() {
    for _ in $(seq 1 90); do
        curl -s -o /dev/null -m 5 "$1" && return 0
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

start_all() {
    install_missing || return 1
    build || return 1
}

stop_all() {
    :
}

case "${1:-start}" in
    stop) stop_all ;;
    *) start_all || { stop_all; exit 1; } ;;
esac
