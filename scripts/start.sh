#!/usr/bin/env bash
# Builds and starts the site with every service it needs, all on 127.0.0.1: the SQL Server
# stand-in (stubs/SqlServer, with 002_EvroTra/database's schema and demo data), a mail server (port 25, each mail logged to .run/logs/smtp.log),
# an FTP server (port 21, user corp, uploads in .run/ftp), fastcgi-mono-server4 behind nginx
# (also serving the LDAP library's example under /ldap/).
# Prints the site's URL; scripts/stop.sh stops everything.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/.run
PORT=${SITE_PORT:-8080}
rm -rf "$RUN/fastcgi.sock" "$RUN/c:" "$RUN/ftp"
mkdir -p "$RUN/logs" "$RUN/pids" "$RUN/ftp" "$RUN/nginx" "$RUN/c:/XMLFiles/ApprovedFiles"
bash "$ROOT/scripts/stop.sh" >/dev/null 2>&1 || true
# The database starts anew from the demo data, and so do the certificates the site saved.
rm -f "$ROOT"/002_EvroTra/site/registerDC/DataFiles/*/*.cer
[ -n "$NO_BUILD" ] || dotnet build "$ROOT/EvroTra.sln" -nologo -v q

start() { # name, command...
  local name=$1; shift
  (cd "$RUN" && exec "$@" >"$RUN/logs/$name.log" 2>&1) &
  echo $! >"$RUN/pids/$name"
}
wait_port() { # port, name
  for i in $(seq 1 100); do
    (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
    sleep 0.2
  done
  echo "$2 did not start; see $RUN/logs/$2.log" >&2; cat "$RUN/logs/$2.log" >&2; return 1
}

start sqlserver dotnet "$ROOT/stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll" "$RUN/evrotra.db" \
  "$ROOT/002_EvroTra/database/schema.sql" "$ROOT/002_EvroTra/database/demo-data.sql"
start smtp /usr/bin/python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:25
start ftp /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -w -d "$RUN/ftp" -u corp -P '<ftp-password>'
# The code's c:\XMLFiles\... paths land in .run/c:/XMLFiles (stubs/WindowsPaths).
gcc -shared -fPIC -O2 -o "$RUN/winpaths.so" "$ROOT/stubs/WindowsPaths/winpaths.c" -ldl
start fastcgi env LD_PRELOAD="$RUN/winpaths.so" fastcgi-mono-server4 \
  "/applications=/:$ROOT/002_EvroTra/site/,/ldap:$ROOT/001_MINOTIAGaltaRaUtilitiesLDAP/example/" "/socket=unix:$RUN/fastcgi.sock"
sed -e "s#@RUN@#$RUN#g" -e "s#@PORT@#$PORT#g" -e "s#@SITE@#$ROOT/002_EvroTra/site#g" \
  "$ROOT/scripts/nginx.conf" >"$RUN/nginx/nginx.conf"
nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx/"
wait_port 1433 sqlserver; wait_port 25 smtp; wait_port 21 ftp; wait_port "$PORT" nginx
for i in $(seq 1 100); do [ -S "$RUN/fastcgi.sock" ] && break; sleep 0.2; done
# The first request compiles the site; make it here rather than in a user's browser.
curl -s -o /dev/null --max-time 120 "http://127.0.0.1:$PORT/index.aspx" || true
echo "Site: http://127.0.0.1:$PORT/index.aspx"
