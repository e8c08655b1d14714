#!/bin/bash
# Builds the four parts and runs the tests under Mono, installing Mono first when it is missing.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel
fi
dotnet test RandomNames.slnx
