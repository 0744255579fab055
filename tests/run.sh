#!/bin/bash
# Builds the whole solution and runs every test under Mono and Xvfb.
set -e
cd "$(dirname "$0")/.."
dotnet build SelvinixSystems.slnx -nologo -v q
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -noshadow
