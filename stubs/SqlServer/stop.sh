#!/usr/bin/env bash
# Stops the SQL Server stand-in started by start.sh.
pidfile=/tmp/sqlstandin.pid
if [ -f "$pidfile" ]; then
  kill "$(cat "$pidfile")" 2>/dev/null || true
  rm -f "$pidfile"
fi
exit 0
