#!/usr/bin/env bash
# Starts the site on fresh databases, runs the tests against it, and stops what it started.
set -uo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
trap '"$ROOT/stop.sh"' EXIT
RESET_DB=1 "$ROOT/start.sh" || exit 1
dotnet test "$ROOT/tests" -nologo --logger "console;verbosity=normal"
