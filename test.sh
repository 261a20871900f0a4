#!/usr/bin/env bash
# Builds everything and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build VpnShield.slnx
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$RUNNER" tests/VpnShield.Tests/bin/Debug/VpnShield.Tests.dll -noshadow "$@"
