#!/bin/bash
# Starts Debian's MariaDB if it is not running, creates the cds database from schema.sql
# (rows already there stay) and lets root log in with the password of the code's connection string.
# Run as root.
set -e
cd "$(dirname "$0")"
mariadb-admin ping >/dev/null 2>&1 || service mariadb start >/dev/null
mariadb < schema.sql
mariadb -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('YOUR_PASSWORD')"
