#!/usr/bin/env bash
# Installs the Debian packages that the build, the program and its tests use (what is missing only),
# starts MariaDB and loads the schema (db/ixnoria.sql: tables and the program's database user, no account).
set -e
cd "$(dirname "$0")/.."
pkgs="mono-complete xvfb xauth mariadb-server ffmpeg fonts-nanum python3-aiosmtpd chromium"
missing=""
for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
command -v dotnet >/dev/null || { echo "the .NET SDK (dotnet) is needed"; exit 1; }
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < db/ixnoria.sql
