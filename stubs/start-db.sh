#!/bin/bash
# Stand-in for the SQL Server database the DAL was written for: installs Debian's PostgreSQL when
# it is missing, starts it, and makes a fresh database "studentinfo" (role and password the same)
# from RandomNamesDAL/StudentInfo.sql, as the "StudentInfo" connection string names it.
set -e
cd "$(dirname "$0")/.."
if ! command -v pg_lsclusters >/dev/null || [ -z "$(pg_lsclusters -h)" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
read version cluster rest <<< "$(pg_lsclusters -h | head -1)"
pg_ctlcluster "$version" "$cluster" status >/dev/null || pg_ctlcluster "$version" "$cluster" start
PGOPTIONS="-c client_min_messages=warning" runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 \
    -c "drop database if exists studentinfo with (force)" -c "drop role if exists studentinfo" \
    -c "create role studentinfo login password 'studentinfo'" -c "create database studentinfo owner studentinfo"
PGPASSWORD=studentinfo psql -q -v ON_ERROR_STOP=1 -h localhost -U studentinfo -d studentinfo -f RandomNamesDAL/StudentInfo.sql
