#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono, starting Xvfb when no DISPLAY is set.
set -e
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
dotnet build IWOWUtilities.slnx
if [ -z "$DISPLAY" ]; then
  Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb 2>/dev/null' EXIT
  export DISPLAY=:97
  sleep 1
fi
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
export PATH="$root/stubs/bin:$PATH" NTLM_USER_FILE="$root/stubs/ntlm_users"
export XDG_DATA_HOME=$(mktemp -d) XDG_CONFIG_HOME=$(mktemp -d)
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Debug/net48/IWOWUtilities.Tests.dll -parallel none -noshadow
