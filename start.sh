#!/usr/bin/env bash
# Starts IWOW Utilities under Mono beside the SQL Server stand-in, in the working folder run/ (not tracked),
# building first when the program or the stand-in is missing or older than its sources.
set -e
root=$(cd "$(dirname "$0")" && pwd)
exe="$root/src/bin/Debug/net48/IWOWUtilities.exe"
server="$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"
if [ ! -f "$exe" ] || [ ! -f "$server" ] || [ -n "$(find "$root/src" "$root/stubs" -name '*.cs' -newer "$exe")" ]; then
  dotnet build "$root/IWOWUtilities.slnx"
fi
mkdir -p "$root/run"
cd "$root/run"
export PATH="$root/stubs/bin:$PATH" NTLM_USER_FILE="$root/stubs/ntlm_users"
dotnet "$server" SQLEXPRESS state >> sqlserver.log 2>&1 &
pid=$!
trap 'kill $pid 2>/dev/null' EXIT
sleep 1
mono "$exe"
