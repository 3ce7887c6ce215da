#!/usr/bin/env bash
# Installs and starts what is needed, then builds and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")"
./setup.sh
xvfb-run -a dotnet test FenriRio.sln
