#!/usr/bin/env bash
# Builds everything and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build VpnShield.slnx
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out="$(mktemp)"
status=0
xvfb-run -a mono "$RUNNER" tests/VpnShield.Tests/bin/Debug/VpnShield.Tests.dll -noshadow "$@" 2>&1 | tee "$out" || status=$?
# The runner's summary as the plain closing line: "tests: N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
  awk '{ printf "tests: %d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
rm -f "$out"
exit $status
