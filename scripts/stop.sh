#!/usr/bin/env bash
# Stops what scripts/start.sh started, and waits until it has ended.
RUN=$(cd "$(dirname "$0")/.." && pwd)/.run
[ -f "$RUN/nginx/nginx.pid" ] && nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx/" -s stop 2>/dev/null
for f in "$RUN"/pids/*; do
  [ -f "$f" ] || continue
  pkill -P "$(cat "$f")" 2>/dev/null; kill "$(cat "$f")" 2>/dev/null; rm -f "$f"
done
PATTERN='fastcgi-mono-server4.exe|SqlServerStandIn|smtpd -n -c DebuggingServer|pyftpdlib|slapd-(primary|secondary)/slapd.conf'
pkill -f "$PATTERN" 2>/dev/null
for i in $(seq 1 50); do pgrep -f "$PATTERN" >/dev/null || exit 0; sleep 0.2; done
pkill -9 -f "$PATTERN" 2>/dev/null
exit 0
