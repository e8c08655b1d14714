#!/bin/bash
# Starts the stand-in database, then builds the four parts and runs the tests under Mono,
# installing Mono first when it is missing.
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-devel >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel
fi
bash stubs/start-db.sh
dotnet test RandomNames.slnx
