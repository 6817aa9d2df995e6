#!/usr/bin/env bash
# Builds the tool, its stand-ins and the tests, then runs the tests under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests -c Release -nologo -v quiet
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe)
results=$(mktemp)
status=0
MONO_IOMAP=all PATH="$PWD/stubs/bin:$PATH" xvfb-run -a mono "$runner" tests/bin/Release/net48/AdministrationTool.Tests.dll -parallel none -noshadow -xml "$results" || status=$?
sed -n 's/.*<assembly .* passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' "$results"
rm -f "$results"
exit $status
