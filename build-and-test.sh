#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono and Xvfb; ends with "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ZALBEZO.slnx -nologo -v quiet
export MONO_IOMAP=all
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
out=tests/ZALBEZO.Tests/bin/Debug/net48
rm -f "$out/results.xml"
# The license stand-in keeps its code under the application data folder: a folder of the run's own.
export XDG_CONFIG_HOME="$PWD/$out/appdata"
status=0
xvfb-run -a mono "$runner" "$out/ZALBEZO.Tests.dll" -noshadow -xml "$out/results.xml" "$@" || status=$?
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
    print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
except Exception as e:
    print("0 passed, 1 failed (no test results: %s)" % e)
    sys.exit(1)
PY
exit $status
