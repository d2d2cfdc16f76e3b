#!/usr/bin/env bash
# Installs what is missing, builds, and starts PostgreSQL, the stand-ins of stubs/ and the site on
# http://127.0.0.1:8080/. Run again to restart. RESET_DB=1 recreates the databases from db/.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
PGPORT=${PGPORT:-5544}
PGBIN=/usr/lib/postgresql/15/bin
mkdir -p "$RUN"

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || [ -x /usr/sbin/nginx ] || need+=(nginx-light)
[ -x $PGBIN/postgres ] || need+=(postgresql)
if [ ${#need[@]} -gt 0 ]; then
  echo "installing ${need[*]}"
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

"$ROOT/stop.sh" >/dev/null 2>&1 || true

echo "building"
dotnet build "$ROOT/src/Cosmetics.csproj" -nologo -v q
dotnet build "$ROOT/stubs/SqlServerStandIn" -nologo -v q -o "$ROOT/stubs/SqlServerStandIn/bin"
dotnet build "$ROOT/stubs/WebApis" -nologo -v q -o "$ROOT/stubs/WebApis/bin"
mkdir -p "$ROOT"/src/admin/photo/userpic "$ROOT"/src/admin/photo/SP/{Sppic,DL,Trade,Pan,Aadhar} "$ROOT"/src/LP/photos/voter

wait_port() { # port name
  for _ in $(seq 1 120); do (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.5; done
  echo "$2 did not start on port $1" >&2; exit 1
}
bg() { # name command...: runs in the background, pid in .run/name.pid, output in .run/name.log
  local name=$1; shift
  setsid "$@" >"$RUN/$name.log" 2>&1 < /dev/null &
  echo $! > "$RUN/$name.pid"
}

# PostgreSQL refuses to run as root: it runs as the postgres user, its data in a folder it can reach
PGDATA=$(cat "$RUN/pgdata.path" 2>/dev/null || true)
if [ -z "$PGDATA" ] || [ ! -f "$PGDATA/PG_VERSION" ]; then
  PGDATA=$(mktemp -d /var/tmp/cosmetics-pg.XXXXXX)
  chown postgres "$PGDATA"
  su postgres -c "$PGBIN/initdb -D '$PGDATA' -A trust -U postgres" >/dev/null
  echo "$PGDATA" > "$RUN/pgdata.path"
fi
su postgres -c "$PGBIN/pg_ctl -D '$PGDATA' -l '$PGDATA/log' -w -o \"-p $PGPORT -k '$PGDATA' -c listen_addresses=127.0.0.1\" start" >/dev/null
PSQL="psql -h 127.0.0.1 -p $PGPORT -U postgres -q -v ON_ERROR_STOP=1"
for db in cs inst; do
  if [ "${RESET_DB:-0}" = 1 ]; then $PSQL -d postgres -c "drop database if exists $db"; fi
  if [ -z "$($PSQL -d postgres -tAc "select 1 from pg_database where datname='$db'")" ]; then
    $PSQL -d postgres -c "create database $db"
    if [ $db = cs ]; then $PSQL -d cs -f "$ROOT/db/schema.sql" -f "$ROOT/db/procedures.sql" >/dev/null
    else $PSQL -d inst -f "$ROOT/db/inst.sql" >/dev/null; fi
  fi
done

export STANDIN_PG="Host=127.0.0.1;Port=$PGPORT;Username=postgres"
bg sqlserver dotnet "$ROOT/stubs/SqlServerStandIn/bin/SqlServerStandIn.dll"
bg webapis dotnet "$ROOT/stubs/WebApis/bin/WebApis.dll"
wait_port 1433 "SQL Server stand-in"
wait_port 8091 "web API stand-ins"

export MONO_IOMAP=all
bg site fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000
mkdir -p "$RUN/nginx"
cat > "$RUN/nginx/nginx.conf" <<CONF
daemon off;
user root;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 256; }
http {
  access_log $RUN/nginx/access.log;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
bg nginx /usr/sbin/nginx -c "$RUN/nginx/nginx.conf"
wait_port 9000 "fastcgi-mono-server4"
wait_port 8080 nginx
# the first request compiles the site
curl -s -o /dev/null --max-time 300 http://127.0.0.1:8080/admin/login.aspx || true
echo "site: http://127.0.0.1:8080/  (back office /admin/login.aspx, customers /app/startup.aspx, providers /SP/login.aspx)"
