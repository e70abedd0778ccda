#!/usr/bin/env bash
# Installs what is needed, builds, loads db/, starts the SQL Server stand-in and runs the tests.
source "$(dirname "$0")/services.sh"
services
dotnet build "$ROOT/tests/Tests.csproj" -nologo -v q >"$LOGS/tests-build.log" 2>&1 || { cat "$LOGS/tests-build.log"; exit 1; }
RUNNER=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472)/xunit.console.exe
set +e
timeout 2400 xvfb-run -a mono "$RUNNER" "$ROOT/tests/bin/Debug/net48/Tests.dll" -noshadow -xml "$LOGS/tests.xml" 2>&1 | tee "$LOGS/tests.out"
rc=${PIPESTATUS[0]}
python3 - "$LOGS/tests.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find('assembly')
    print("Tests: %s passed, %s failed" % (a.get('passed'), int(a.get('failed')) + int(a.get('errors', 0))))
except Exception as e:
    print("Tests: 0 passed, 1 failed")
PY
exit $rc
