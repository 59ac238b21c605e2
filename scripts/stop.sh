#!/usr/bin/env bash
# Stops what scripts/start.sh and scripts/start-ldap-example.sh started, and only that: nginx
# through its pid file, every other process by the pid they wrote under .run/pids/ (with its
# children). Waits until they have ended, then kills those same pids that are still alive.
RUN=$(cd "$(dirname "$0")/.." && pwd)/.run
pids=
if [ -f "$RUN/nginx/nginx.pid" ]; then
  pid=$(cat "$RUN/nginx/nginx.pid")
  pids="$pid $(pgrep -P "$pid")"
  nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx/" -s stop 2>/dev/null
fi
for f in "$RUN"/pids/*; do
  [ -f "$f" ] || continue
  pid=$(cat "$f"); rm -f "$f"
  pids="$pids $pid $(pgrep -P "$pid")"
done
kill $pids 2>/dev/null
alive() { for pid in $pids; do kill -0 "$pid" 2>/dev/null && return 0; done; return 1; }
for i in $(seq 1 50); do alive || exit 0; sleep 0.2; done
kill -9 $pids 2>/dev/null
exit 0
