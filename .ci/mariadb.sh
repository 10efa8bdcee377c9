#!/bin/bash
# Starts MariaDB (Debian's mariadb-server) when it is not answering, creates the database and
# user `pelvano` (password pelvano) when missing, and loads the schema and seed into `pelvano`
# when its tables are missing. Run as root; safe to run again.
set -e
BASEDATOS="$(cd "$(dirname "$0")/.." && pwd)/PELVANO/BaseDatos"

if ! mysqladmin ping --silent >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    if ! service mariadb start >/dev/null 2>&1; then
        setsid mysqld_safe >/dev/null 2>&1 < /dev/null &
    fi
    for i in $(seq 1 60); do
        mysqladmin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
    mysqladmin ping --silent >/dev/null 2>&1 || { echo "MariaDB did not start" >&2; exit 1; }
fi

mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS pelvano CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'pelvano'@'localhost' IDENTIFIED BY 'pelvano';
CREATE USER IF NOT EXISTS 'pelvano'@'127.0.0.1' IDENTIFIED BY 'pelvano';
GRANT ALL ON `pelvano%`.* TO 'pelvano'@'localhost';
GRANT ALL ON `pelvano%`.* TO 'pelvano'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL

TABLAS=$(mysql -uroot -N -e "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema='pelvano'")
if [ "$TABLAS" = "0" ]; then
    mysql -uroot pelvano < "$BASEDATOS/esquema.sql"
    mysql -uroot pelvano < "$BASEDATOS/datos.sql"
    echo "pelvano: esquema.sql and datos.sql loaded"
fi
