#!/usr/bin/env bash
# The start command: builds the app, starts the server stand-in on a free port, runs the device
# stand-in with the app (commands from standard input, a terminal or a pipe), and stops the
# server when the device ends. The app's files and the server's CDN folder live in .device/.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build App.slnx -nologo -v q -clp:ErrorsOnly >&2
state=$PWD/.device
mkdir -p "$state/home" "$state/files"
[ -f "$state/files/configuration.json" ] || cp 001_Android/Assets/configuration.json "$state/files/"
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" --files "$state/files" --cert "$state/ca.pem" > "$state/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until grep -qs "proxy on" "$state/server.log"; do sleep 0.2; done
HOME="$state/home" http_proxy="http://127.0.0.1:$port" https_proxy="http://127.0.0.1:$port" SSL_CERT_FILE="$state/ca.pem" \
	dotnet stubs/Device/bin/Debug/net10.0/Device.dll
