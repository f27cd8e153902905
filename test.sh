#!/usr/bin/env bash
# Builds the projects and runs the tests under Mono; ends with "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build stubs/e572las/e572las.csproj -c Release -nologo -v q
dotnet build tests/tests.csproj -c Release -nologo -v q
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
set +e
xvfb-run -a mono "$runner" tests/bin/Release/net48/tests.dll -noshadow -parallel none | tee tests/bin/xunit.log
status=${PIPESTATUS[0]}
set -e
total=$(grep -Eo 'Total: [0-9]+' tests/bin/xunit.log | awk '{s+=$2} END {print s+0}')
failed=$(grep -Eo 'Failed: [0-9]+' tests/bin/xunit.log | awk '{s+=$2} END {print s+0}')
skipped=$(grep -Eo 'Skipped: [0-9]+' tests/bin/xunit.log | awk '{s+=$2} END {print s+0}')
errors=$(grep -Eo 'Errors: [0-9]+' tests/bin/xunit.log | awk '{s+=$2} END {print s+0}')
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $status
