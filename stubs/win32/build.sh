#!/usr/bin/env bash
# Builds the Windows API stand-ins: every stubs/win32/<dll>.c becomes OUTDIR/lib<dll>.so, which Mono loads
# for DllImport("<dll>.dll") from beside the program. Usage: stubs/win32/build.sh OUTDIR
set -euo pipefail
out="${1:?usage: build.sh OUTDIR}"
mkdir -p "$out"
for src in "$(dirname "$0")"/*.c; do
  gcc -shared -fPIC -O2 -Wall -o "$out/lib$(basename "$src" .c).so" "$src"
done
