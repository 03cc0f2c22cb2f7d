#!/bin/bash
# Builds the library into example/bin and serves this site on http://127.0.0.1:8080/ with
# mono-fastcgi-server4 behind nginx-light, in the foreground until stopped (Ctrl+C).
set -e
cd "$(dirname "$0")"
dotnet build ../src -o bin
fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
echo "Serving http://127.0.0.1:8080/"
nginx -p "$PWD" -c nginx.conf -g 'daemon off;'
