#!/usr/bin/env bash
# Builds and starts the bus map site on http://127.0.0.1:8080/ with all it needs: PostgreSQL with
# db/BUS_demo.sql loaded afresh, the SQL Server stand-in (stubs/SqlServer), Mono's ASP.NET under
# fastcgi-mono-server4 and nginx. Ctrl-C stops them all. "./run.sh test" runs the tests against
# the started site instead, then stops it.
set -eu
cd "$(dirname "$0")"
export PATH="$PATH:$(echo /usr/lib/postgresql/*/bin)" PGHOST=127.0.0.1 PGPORT=5433 PGUSER=postgres PGDATABASE=bus_demo
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
rm -rf .run && mkdir .run
pgdata=$(mktemp -d) && chown "$(id -u postgres)" "$pgdata"
trap 'set +e; kill $(jobs -p) 2>/dev/null; nginx -p "$PWD/" -c nginx.conf -e .run/error.log -s stop 2>/dev/null; as_postgres pg_ctl -D "$pgdata" -m fast stop; rm -rf "$pgdata"' EXIT

dotnet build src/BusMapProject.csproj -nologo -v q
dotnet build stubs/SqlServer -nologo -v q -o .run/SqlServer
as_postgres initdb -A trust -U postgres -D "$pgdata" >/dev/null
as_postgres pg_ctl -D "$pgdata" -l "$pgdata/log" -w -o "-p $PGPORT -k $pgdata -c listen_addresses=127.0.0.1" start >/dev/null
createdb bus_demo && psql -q -v ON_ERROR_STOP=1 -f db/BUS_demo.sql

dotnet .run/SqlServer/SqlServer.dll 1433 "Host=$PGHOST;Port=$PGPORT;Username=$PGUSER;Database=$PGDATABASE" &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 >.run/fastcgi.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf -e .run/error.log
curl -sf --retry 60 --retry-connrefused --retry-delay 1 -o /dev/null http://127.0.0.1:8080/GUI/AdminPackage/Login.aspx
echo "The site is up: http://127.0.0.1:8080/GUI/PCWebPackage/DefaultU.aspx"
if [ "${1:-}" = test ]; then dotnet test tests; else wait; fi
