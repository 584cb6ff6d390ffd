#!/usr/bin/env bash
# Builds every part, then runs all tests with what they need on 127.0.0.1: MariaDB with the
# Relations schema, the three stand-ins (stubs/) and Debian's aiosmtpd writing to a new Maildir.
# The stand-ins and the SMTP server are stopped when the tests end.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build Backend.slnx

service mariadb start
mariadb < RelationsScheduler/src/schema.sql

export CLICKATELL_API_URL=http://127.0.0.1:8701/
export SMSPORTAL_API_URL=http://127.0.0.1:8702/
export UMBRELLA_URL=http://127.0.0.1:8703
export SMTP_PORT=8725
export SMTP_MAILDIR=$(mktemp -d)
mkdir -p "$SMTP_MAILDIR"/tmp "$SMTP_MAILDIR"/new "$SMTP_MAILDIR"/cur

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
stubs=stubs/bin/Debug/net48/Stubs.exe
mono $stubs clickatell 8701 calvoria-token=1000 & pids+=($!)
mono $stubs smsportal 8702 obtera:secret=1000 & pids+=($!)
mono $stubs umbrella 8703 & pids+=($!)
aiosmtpd -n -l 127.0.0.1:$SMTP_PORT -c aiosmtpd.handlers.Mailbox "$SMTP_MAILDIR" & pids+=($!)

for port in 8701 8702 8703 $SMTP_PORT; do
    for try in $(seq 50); do
        (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break
        sleep 0.2
    done
done

dotnet test Backend.slnx --no-build
