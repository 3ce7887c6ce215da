#!/usr/bin/env bash
# Installs what the build, the tests and the stand-in control center need, starts MariaDB and
# loads the control center's tables into database labtech.
set -e
cd "$(dirname "$0")"
missing=""
command -v mono >/dev/null || missing="$missing mono-complete"
command -v xvfb-run >/dev/null || missing="$missing xvfb xauth"
[ -x /usr/sbin/mariadbd ] || missing="$missing mariadb-server"
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (/usr/bin/mariadbd-safe >/dev/null 2>&1 &)
    for i in $(seq 1 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS labtech;
CREATE USER IF NOT EXISTS 'labtech'@'localhost' IDENTIFIED BY 'labtech';
GRANT ALL ON labtech.* TO 'labtech'@'localhost';"
mariadb labtech < stubs/ControlCenter/labtech.sql
