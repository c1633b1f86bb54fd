#!/usr/bin/env bash
# Builds and tests the library: starts the machine's PostgreSQL cluster if it is down, makes the
# role and database of the connection string FedexModel (tests/App.config) if they are missing,
# applies the schema, builds the spooler stand-in and runs the tests under Mono. Can be run again.
set -euo pipefail
cd "$(dirname "$0")"

if [ -z "$(pg_lsclusters -h)" ]; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -n 1)" main
fi
read -r version cluster port status rest <<< "$(pg_lsclusters -h | head -n 1)"
[ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start
as_postgres() { runuser -u postgres -- "$@" -p "$port"; }
as_postgres psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'fedex'" | grep -q 1 \
    || as_postgres psql -qc "CREATE ROLE fedex LOGIN PASSWORD 'fedex'"
as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'fedex'" | grep -q 1 \
    || as_postgres createdb -O fedex fedex
PGPASSWORD=fedex PGOPTIONS='--client-min-messages=warning' psql -h 127.0.0.1 -p "$port" -U fedex -d fedex -q -f src/Entities/Shipments.sql

gcc -shared -fPIC -o stubs/winspool/libwinspool.Drv.so stubs/winspool/winspool.c
export LD_LIBRARY_PATH="$PWD/stubs/winspool${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

log=$(mktemp)
set +e
dotnet test tests 2>&1 | tee "$log"
result=${PIPESTATUS[0]}
set -e
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' "$log"
rm -f "$log"
exit "$result"
