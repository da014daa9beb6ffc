#!/usr/bin/env bash
# Starts the stand-in server and the device together: the device reaches the game's hosts through
# the server as its proxy, and trusts the certificate the server makes for the https host.
set -e
cd "$(dirname "$0")"
dotnet build stubs/Device/Device.csproj -v q -nologo -clp:NoSummary >&2
dotnet build stubs/Server/Server.csproj -v q -nologo -clp:NoSummary >&2
export DEVICE_DATA_DIR="${DEVICE_DATA_DIR:-$PWD/device-data}"
mkdir -p "$DEVICE_DATA_DIR"
cert="$DEVICE_DATA_DIR/server-cert.pem"
rm -f "$cert"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --port 8089 --cert "$cert" $SERVER_ARGS > "$DEVICE_DATA_DIR/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until grep -q "listening" "$DEVICE_DATA_DIR/server.log" 2>/dev/null; do kill -0 $server; sleep 0.2; done
http_proxy=http://127.0.0.1:8089 https_proxy=http://127.0.0.1:8089 SSL_CERT_FILE="$cert" \
    dotnet stubs/Device/bin/Debug/net10.0/Device.dll "$@"
