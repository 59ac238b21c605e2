#!/usr/bin/env bash
# Starts the LDAP example: the site host (scripts/start.sh), which also serves the example page,
# and two slapd servers on 127.0.0.1 (primary 3891, secondary 3892), each with its own small
# directory. Prints the example's URL; scripts/stop.sh stops everything.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
HERE=$ROOT/001_MINOTIAGaltaRaUtilitiesLDAP/example/slapd
RUN=$ROOT/.run
bash "$ROOT/scripts/start.sh"
for name in primary secondary; do
  dir=$RUN/slapd-$name
  port=$([ $name = primary ] && echo 3891 || echo 3892)
  rm -rf "$dir"; mkdir -p "$dir/db"
  # eDirectory names the mail attribute eMailAddress; slapd returns an attribute by its first name.
  sed "s/NAME ( 'email' 'emailAddress' 'pkcs9email' )/NAME ( 'eMailAddress' 'email' 'pkcs9email' )/" \
    /etc/ldap/schema/core.schema >"$dir/core.schema"
  sed -e "s#@HERE@#$HERE#g" -e "s#@DIR@#$dir#g" -e "s#@SUFFIX@#dc=$name,dc=example#" "$HERE/slapd.conf" >"$dir/slapd.conf"
  sed -e "s#@PAST@#$(date -d '-10 days' '+%Y-%m-%d %H:%M:%S')#" -e "s#@SOON@#$(date -d '+3 days' '+%Y-%m-%d %H:%M:%S')#" \
    "$HERE/$name.ldif" | slapadd -q -f "$dir/slapd.conf"
  slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/" -d 0 >"$RUN/logs/slapd-$name.log" 2>&1 &
  echo $! >"$RUN/pids/slapd-$name"
done
for port in 3891 3892; do
  for i in $(seq 1 100); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
done
echo "LDAP example: http://127.0.0.1:${SITE_PORT:-8080}/ldap/Default.aspx"
