#!/usr/bin/env bash
# Stops what start.sh started, by pid.
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
for name in nginx site webapis sqlserver; do
  if [ -f "$RUN/$name.pid" ]; then kill -- -"$(cat "$RUN/$name.pid")" 2>/dev/null; rm -f "$RUN/$name.pid"; fi
done
PGDATA=$(cat "$RUN/pgdata.path" 2>/dev/null)
[ -n "$PGDATA" ] && [ -f "$PGDATA/postmaster.pid" ] && su postgres -c "/usr/lib/postgresql/15/bin/pg_ctl -D '$PGDATA' -m fast stop" >/dev/null
exit 0
