#!/usr/bin/env bash
# Installs the Debian packages that building, running and testing the project need.
set -e
export DEBIAN_FRONTEND=noninteractive
SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
$SUDO apt-get update
$SUDO apt-get install -y --no-install-recommends mono-complete mono-fastcgi-server4 nginx \
  slapd ldap-utils python3 python3-pyftpdlib ca-certificates curl gcc libc6-dev
