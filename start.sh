#!/usr/bin/env bash
# Starts the program under Mono on the Inventor stand-in with the given documents (default: the samples).
# Usage: bash start.sh [file.iam|file.ipt|file.idw ...]   (the last one is active)
set -euo pipefail
files=()
for f in "$@"; do files+=("$(realpath "$f")"); done
cd "$(dirname "$0")"
dotnet build src/IPropertyGrid.csproj -nologo -v q >/dev/null
out=src/bin/Debug/net48
[ ${#files[@]} -gt 0 ] || files=("$out/Samples/Zeichnung.idw" "$out/Samples/Baugruppe.iam")
# Without an input method, Mono's X11 keyboard crashes on non-ASCII keys (ä, ö, ü, ß).
export MONO_IOMAP=all XMODIFIERS=@im=none
if [ -n "${DISPLAY:-}" ]; then mono "$out/IPropertyGrid.exe" "${files[@]}"
else xvfb-run -a mono "$out/IPropertyGrid.exe" "${files[@]}"; fi
