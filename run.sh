#!/usr/bin/env bash
# Starts the stand-in service and the stand-in control center with the plugin loaded.
set -e
cd "$(dirname "$0")"
./setup.sh
dotnet build FenriRio.sln
url=http://localhost:8080/rest/
user=admin@tallanor.local
password=$(head -c 9 /dev/urandom | base64 | tr -d '/+')
mono stubs/TallanorService/bin/Debug/net48/TallanorService.exe "$url" "$user" "$password" &
service=$!
trap 'kill $service 2>/dev/null' EXIT
echo "Service address: $url"
echo "Master admin:    $user"
echo "Password:        $password"
cc="mono stubs/ControlCenter/bin/Debug/net48/ControlCenter.exe src/bin/Debug/net48/FenriRio.dll"
if [ -z "$DISPLAY" ]; then xvfb-run -a $cc; else $cc; fi
