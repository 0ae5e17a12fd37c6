#!/usr/bin/env bash
# Starts the SQL Server stand-in (TDS on 127.0.0.1, port from settings.json) in the background; builds it first.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
build=/tmp/sqlstandin-build
pidfile=/tmp/sqlstandin.pid
log=/tmp/sqlstandin.log
port=$(python3 -c "import json,sys; print(json.load(open(sys.argv[1]))['port'])" "$here/settings.json")
if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
  echo "SQL Server stand-in already listening on 127.0.0.1:$port"; exit 0
fi
dotnet build "$here/SqlServer.csproj" -p:BuildRoot="$build" -nologo -v q >"$build.log" 2>&1 || { cat "$build.log"; exit 1; }
nohup dotnet "$build/bin/SqlServer/Debug/net10.0/SqlServerStandIn.dll" "$here/settings.json" >"$log" 2>&1 &
echo $! >"$pidfile"
for _ in $(seq 1 100); do
  if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then echo "SQL Server stand-in listening on 127.0.0.1:$port (pid $(cat "$pidfile"), log $log)"; exit 0; fi
  if ! kill -0 "$(cat "$pidfile")" 2>/dev/null; then cat "$log"; echo "SQL Server stand-in failed to start"; exit 1; fi
  sleep 0.2
done
echo "SQL Server stand-in did not open port $port"; cat "$log"; exit 1
