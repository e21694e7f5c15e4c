#!/usr/bin/env bash
# Builds SmartKey_UI (its build puts the stand-ins beside SmartKey_UI.exe: Converter/lilliput.exe and the
# native libraries) and starts it under Mono; under Xvfb where there is no display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build SmartKey_UI/SmartKey_UI.csproj -c Debug -nologo -v q
export MONO_IOMAP=all AppData="${AppData:-$HOME/.config}"
mkdir -p "$AppData"
run=(mono SmartKey_UI/bin/Debug/net48/SmartKey_UI.exe "$@")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
exec "${run[@]}"
