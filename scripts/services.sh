# Sourced by test.sh and start.sh: installs what is needed, builds, loads db/ into a fresh PostgreSQL
# database and starts the SQL Server stand-in on 127.0.0.1:1433.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
# Mono keeps the event log (ErrorLog.WriteToLog) in files here.
export MONO_EVENTLOG_TYPE=local:${LOGS:-/tmp/minono-logs}/eventlog
# Mono's sans-serif is Liberation Sans, with the metrics of the fonts the forms were laid out with.
export FONTCONFIG_FILE=$ROOT/scripts/fonts.conf
PGUSER_APP=minono
PGPASS_APP=minono
PGDB_APP=minono
LOGS=${LOGS:-/tmp/minono-logs}
mkdir -p "$LOGS"

install_packages() {
    local need=()
    for p in mono-devel xvfb xauth fonts-dejavu-core fonts-liberation postgresql postgresql-contrib python3-aiosmtpd cups printer-driver-cups-pdf; do
        dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
    done
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >"$LOGS/apt.log" 2>&1
    fi
}

build() {
    dotnet build "$ROOT/src/MINONO.Shared.csproj" -c Debug -nologo -v q >"$LOGS/build.log" 2>&1 || { cat "$LOGS/build.log"; return 1; }
    dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -c Debug -nologo -v q >>"$LOGS/build.log" 2>&1 || { cat "$LOGS/build.log"; return 1; }
}

start_postgres() {
    local cluster
    cluster=$(pg_lsclusters -h | awk 'NR==1 {print $1" "$2}')
    pg_ctlcluster $cluster start 2>/dev/null || true
    until su postgres -c "pg_isready -q"; do sleep 1; done
    # SqlClient keeps a pool of at least 10 connections per connection string (user, database).
    if [ "$(su postgres -c "psql -tAc 'SHOW max_connections'")" -lt 1000 ]; then
        su postgres -c "psql -qc 'ALTER SYSTEM SET max_connections = 1000'"
        pg_ctlcluster $cluster restart
        until su postgres -c "pg_isready -q"; do sleep 1; done
    fi
}

load_db() {
    local sysmgr
    sysmgr=$(id -un | tr '[:lower:]' '[:upper:]')
    su postgres -c "psql -q -v ON_ERROR_STOP=1" <<SQL
DROP DATABASE IF EXISTS $PGDB_APP WITH (FORCE);
DO \$\$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$PGUSER_APP') THEN
        CREATE ROLE $PGUSER_APP LOGIN PASSWORD '$PGPASS_APP';
    END IF;
END \$\$;
CREATE DATABASE $PGDB_APP OWNER $PGUSER_APP;
SQL
    cat "$ROOT"/db/*.sql | PGPASSWORD=$PGPASS_APP psql -q -h 127.0.0.1 -U $PGUSER_APP -d $PGDB_APP -v ON_ERROR_STOP=1 -v sysmgr="$sysmgr" >"$LOGS/db.log" 2>&1 || { cat "$LOGS/db.log"; return 1; }
}

start_standin() {
    pkill -f SqlServerStandIn 2>/dev/null || true
    dotnet "$ROOT/stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll" --listen 127.0.0.1:1433 \
        --postgres "Host=127.0.0.1;Database=$PGDB_APP;Username=$PGUSER_APP;Password=$PGPASS_APP" \
        --case-source "$ROOT/db" >"$LOGS/standin.log" 2>&1 &
    for _ in $(seq 1 60); do
        grep -q "listening" "$LOGS/standin.log" 2>/dev/null && return 0
        sleep 0.5
    done
    cat "$LOGS/standin.log"
    return 1
}

# CUPS with two PDF printers (PDF the default, LABELS for labels), for the screens that list, pick
# and print to printers.
start_cups() {
    pgrep -x cupsd >/dev/null || cupsd
    for _ in $(seq 1 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
    for p in PDF LABELS; do
        lpstat -p $p >/dev/null 2>&1 || lpadmin -p $p -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
    done
    lpadmin -d PDF >/dev/null
    rm -f "$HOME/.cups/lpoptions"
}

# The SMTP servers of the sites: Debian's aiosmtpd on this machine, keeping each message in $LOGS/mail.
start_smtp() {
    pgrep -f "aiosmtpd -n -l 127.0.0.1:25" >/dev/null && return 0
    mkdir -p "$LOGS/mail"
    (cd "$LOGS/mail" && /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox "$LOGS/mail/box" >"$LOGS/smtp.log" 2>&1 &)
}

services() {
    install_packages
    build
    start_postgres
    load_db
    start_standin
    start_cups
    start_smtp
}
