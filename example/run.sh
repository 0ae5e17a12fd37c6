#!/usr/bin/env bash
# Starts the program as the host does: starts the SQL Server stand-in, builds the example, makes sure the host's
# database exists (schema mode), then runs the example with the given arguments, e.g.
#   bash example/run.sh job example - ADMIN Admin.2026 OptionExecVerificarLN 1
#   bash example/run.sh menu example ADMIN Admin.2026 -136592334
#   bash example/run.sh install example ADMIN
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
bash stubs/SqlServer/start.sh >/dev/null
dotnet build example/BlackListsNET.Example.csproj -nologo -v q >/dev/null
exe=example/bin/Debug/net48/BlackListsNET.Example.exe
mono "$exe" schema example >/dev/null
exec mono "$exe" "$@"
