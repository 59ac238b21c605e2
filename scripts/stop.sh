#!/usr/bin/env bash
# Stops what scripts/start.sh started.
RUN=$(cd "$(dirname "$0")/.." && pwd)/.run
[ -f "$RUN/nginx/nginx.pid" ] && nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx/" -s stop 2>/dev/null
for f in "$RUN"/pids/*; do
  [ -f "$f" ] || continue
  pkill -P "$(cat "$f")" 2>/dev/null; kill "$(cat "$f")" 2>/dev/null; rm -f "$f"
done
pkill -f 'fastcgi-mono-server4.exe|SqlServerStandIn' 2>/dev/null
exit 0
