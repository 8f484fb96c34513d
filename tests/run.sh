#!/usr/bin/env bash
# The one test command: builds everything, starts the stand-ins (SQL Server on 14330 with the module's
# databases, the vendor service on 8070, the xsp4 host on 8089), runs all tests under Mono and Xvfb,
# and stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Solution.slnx -nologo -v q
data=$(mktemp -d)
pids=()
trap 'kill "${pids[@]}" 2>/dev/null; rm -rf "$data"' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll 14330 "$data" \
  erp src/renrato/App_Data/schema.sql erpcopy src/renrato/App_Data/schema.sql & pids+=($!)
dotnet stubs/VendorService/bin/Debug/net10.0/VendorService.dll 8070 & pids+=($!)
mono stubs/Xsp4/bin/xsp4.exe --root src/renrato --port 8089 --address 127.0.0.1 --nonstop & pids+=($!)
for port in 14330 8070 8089; do
  for i in $(seq 60); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 1; done
done
export MONO_IOMAP=all
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/bin/Debug/net48/Tests.dll -parallel none -noshadow
