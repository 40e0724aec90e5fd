#!/bin/bash
# Starts the site on http://127.0.0.1:$PORT; "./run.sh test" starts it on a fresh database and runs the tests.
set -e
cd "$(dirname "$0")"
export SITE_SRC=$PWD/src SITE_RUN=$PWD/run PORT=${PORT:-8080} BACKEND_PORT=${BACKEND_PORT:-9000}
export SITE_URL=http://127.0.0.1:$PORT MAILDIR=$SITE_RUN/mail
dotnet build src/Web.csproj -nologo -v q
if [ "$1" = test ]; then rm -rf src/App_Data/water.db "$SITE_RUN"; fi
mkdir -p "$SITE_RUN"
[ -f src/App_Data/water.db ] || sqlite3 src/App_Data/water.db < src/App_Data/water.sql
pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT
trap 'exit 130' INT TERM
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$MAILDIR" & pids+=($!)
mod-mono-server4 --address=127.0.0.1 --port=$BACKEND_PORT --applications=/:$SITE_SRC --nonstop >"$SITE_RUN/mono.log" 2>&1 & pids+=($!)
apache2 -X -f "$PWD/apache.conf" & pids+=($!)
for i in $(seq 120); do
    curl -sf -o /dev/null "$SITE_URL/City%20Employee/Home.aspx" && break
    sleep 1
done
echo "The site is at $SITE_URL/City%20Employee/Home.aspx"
if [ "$1" = test ]; then dotnet test tests; else wait; fi
