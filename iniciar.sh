#!/usr/bin/env bash
# Starts MariaDB, creates the sample databases once (database/schema.sql, stubs/WebService/central.sql,
# stubs/WebService/exemplo.sql), starts the web service stand-in on 127.0.0.1:5080 and then the host.
# Arguments go to the host (for example a page class to open alone).
set -e
cd "$(dirname "$0")"
service mariadb start >/dev/null 2>&1 || service mysql start >/dev/null 2>&1 || true
if ! mysql -uroot -e "USE imo_polo" 2>/dev/null; then
  mysql -uroot <<'SQL'
CREATE DATABASE imo_central CHARACTER SET utf8mb4;
CREATE DATABASE imo_polo CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'imocorretor'@'%' IDENTIFIED BY 'imocorretor';
CREATE USER IF NOT EXISTS 'imocorretor'@'localhost' IDENTIFIED BY 'imocorretor';
GRANT ALL ON `imo%`.* TO 'imocorretor'@'%';
GRANT ALL ON `imo%`.* TO 'imocorretor'@'localhost';
SQL
  mysql -uroot imo_polo < database/schema.sql
  mysql -uroot imo_central < stubs/WebService/central.sql
  mysql -uroot < stubs/WebService/exemplo.sql
fi
dotnet build stubs/Host >/dev/null
dotnet build stubs/WebService >/dev/null
dotnet run --no-build --project stubs/WebService -- --urls http://127.0.0.1:5080 >/tmp/imocorretor-webservice.log 2>&1 &
servico=$!
trap 'kill $servico 2>/dev/null' EXIT
until curl -s -o /dev/null http://127.0.0.1:5080/ws/00000000/json/; do sleep 0.5; done
dotnet run --no-build --project stubs/Host -- "$@"
