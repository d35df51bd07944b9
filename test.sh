#!/usr/bin/env bash
# Installs what is missing, builds, starts what the tests need (start.sh), runs every test under Mono,
# stops what it started, and ends with the line "N passed, N failed".
set -u
ROOT="$(cd "$(dirname "$0")" && pwd)"
cd "$ROOT"
if ! bash start.sh; then
    bash start.sh stop
    echo "0 passed, 1 failed"
    exit 1
fi
trap 'bash "$ROOT/start.sh" stop >/dev/null 2>&1' EXIT

PACKAGES="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')"
RUNNER="$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
cd "$ROOT/tests/Jalmerel.Federation.Tests/bin/Debug/net48"
MONO_IOMAP=all mono "$RUNNER" Jalmerel.Federation.Tests.dll -parallel none -noshadow 2>&1 | tee "$ROOT/.run/tests.log"
rc=${PIPESTATUS[0]}

summary="$(grep -E 'Total: [0-9]+' "$ROOT/.run/tests.log" | tail -1)"
total="$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')"
failed="$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')"
errors="$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')"
skipped="$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')"
if [ -z "$summary" ]; then
    total=0; failed=1; errors=0; skipped=0; rc=1
fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
