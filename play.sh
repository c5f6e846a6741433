#!/usr/bin/env bash
# Starts the game: the web-service stand-in on 127.0.0.1 and the player, with http_proxy pointing at it.
# Usage: ./play.sh [SCENE] [FILE]   (commands from FILE, else from standard input)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${WEBSERVICE_PORT:-5080}
dotnet build -v q --nologo "$here/player/Player.csproj" >/dev/null
dotnet build -v q --nologo "$here/stubs/WebService/WebService.csproj" >/dev/null
dotnet "$here/stubs/WebService/bin/Debug/net10.0/WebService.dll" --urls "http://127.0.0.1:$port" >"${WEBSERVICE_LOG:-/tmp/webservice.log}" 2>&1 &
ws=$!
trap 'kill $ws 2>/dev/null' EXIT
for _ in $(seq 50); do (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
http_proxy="http://127.0.0.1:$port" dotnet "$here/player/bin/Debug/net10.0/player.dll" "$@"
