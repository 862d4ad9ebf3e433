#!/bin/bash
# Builds every part and runs all tests under Mono (under Xvfb when there is no display).
set -e
cd "$(dirname "$0")"
if [ -z "$DISPLAY" ]; then exec xvfb-run -a -s "-screen 0 1920x1080x24" bash "$0" "$@"; fi
dotnet build tests/Tests.csproj -c Release -nologo -v q
export MONO_IOMAP=all
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/bin/Release/net48/Tests.dll -parallel none "$@"
