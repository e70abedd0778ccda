#!/usr/bin/env bash
# Starts the services (as test.sh does) and then the program; an argument names another system code (FSM).
source "$(dirname "$0")/services.sh"
services
cd "$ROOT/src/bin/Debug/net48"
mono MINONO.Shared.exe "$@"
