#!/usr/bin/env bash
# Builds and starts the program under Xvfb, with the account API stand-in on 127.0.0.1:18787 (the address in
# 003_PrileRex/app.config) and the stand-in commands of stubs/bin on the PATH. The Windows stand-ins keep their state
# in VPNSHIELD_WIN32_HOME (default: <temp>/vpnshield-win32). Extra arguments go to xvfb-run's server (e.g. a display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build VpnShield.slnx
export VPNSHIELD_WIN32_HOME="${VPNSHIELD_WIN32_HOME:-${TMPDIR:-/tmp}/vpnshield-win32}"
export PATH="$PWD/stubs/bin:$PATH"
mkdir -p "$VPNSHIELD_WIN32_HOME"
mono stubs/api-server/bin/Debug/VpnShieldApiStandIn.exe 18787 &
api=$!
trap 'kill $api' EXIT
# A system tray host shows the tray icon under Xvfb when one is installed (e.g. tint2). A tray icon shown before the
# tray is ready never appears in it, so the program starts once tint2 prints "systray started" (at most 45 s later).
xvfb-run -a ${XVFB_ARGS:+-s "$XVFB_ARGS"} bash -c \
  'if command -v tint2 >/dev/null; then
     log="$VPNSHIELD_WIN32_HOME/tint2.log"; tint2 >"$log" 2>&1 &
     for i in $(seq 45); do grep -q "systray started" "$log" && break; sleep 1; done
   fi
   exec mono 003_PrileRex/bin/Debug/VpnShield.exe'
