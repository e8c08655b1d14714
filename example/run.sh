#!/bin/bash
# Runs the example: bash example/run.sh CLASSNAME
# Installs Mono when it is missing and starts the stand-in database when it isn't up.
set -e
cd "$(dirname "$0")/.."
if ! dpkg -s mono-devel >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel
fi
PGPASSWORD=studentinfo psql -h localhost -U studentinfo -d studentinfo -c "" 2>/dev/null || bash stubs/start-db.sh
dotnet build -v q -nologo example/Example.csproj >&2
mono example/bin/Debug/net48/Example.exe "$@"
