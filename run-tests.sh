#!/usr/bin/env bash
# Builds every part and the tests, then runs the xunit tests under Mono (and Xvfb where there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build SmartKey.slnx -c Debug -nologo -v q
out=tests/bin/Debug/net48
cp -r ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/. "$out"/
export MONO_IOMAP=all AppData="${AppData:-$HOME/.config}"
mkdir -p "$AppData"
run=(mono xunit.console.exe Tests.dll -xml results.xml)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
status=0
(cd "$out" && "${run[@]}") || status=$?
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $status
