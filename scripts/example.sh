#!/usr/bin/env bash
# Starts the services (as test.sh does) and the example that opens the dialogs and calls the helper classes.
source "$(dirname "$0")/services.sh"
services
dotnet build "$ROOT/examples/Dialogs/Dialogs.csproj" -nologo -v q >"$LOGS/example-build.log" 2>&1 || { cat "$LOGS/example-build.log"; exit 1; }
cd "$ROOT/examples/Dialogs/bin/Debug/net48"
mono Dialogs.exe
