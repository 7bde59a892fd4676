#!/usr/bin/env bash
# Installs what is missing (Debian packages), restores, builds and runs all tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
ls /usr/lib/libgdiplus.so* >/dev/null 2>&1 || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends "${need[@]}"
fi
dotnet build tests/IPropertyGrid.Tests/IPropertyGrid.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# Settings, the configuration file and the log go to a fresh folder, so a run starts like a first start.
export XDG_DATA_HOME=$(mktemp -d) XDG_CONFIG_HOME=$(mktemp -d) MONO_IOMAP=all XMODIFIERS=@im=none
log=$(mktemp)
rc=0
timeout 1800 xvfb-run -a mono "$runner" tests/IPropertyGrid.Tests/bin/Debug/net48/IPropertyGrid.Tests.dll -parallel none -noshadow | tee "$log" || rc=$?
# The runner's summary as the plain closing line "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" | tail -1 |
  { read -r t e f s && echo "$((t - e - f - s)) passed, $((e + f)) failed, $s skipped"; }
exit $rc
