#!/usr/bin/env bash
# PresTacho build/test/run.
#   ./build.sh         build the program
#   ./build.sh test    build the program and the tests, run the tests (xunit console under Mono)
#   ./build.sh run     build and start the program (under xvfb-run when there is no DISPLAY)
# PARTS="001;002;003" ./build.sh ...   compiles other numbered parts than the project's default.
set -euo pipefail
cd "$(dirname "$0")"

PROPS=()
if [ -n "${PARTS:-}" ]; then PROPS+=("-p:Parts=\"$PARTS\""); fi
XUNIT="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"

case "${1:-build}" in
	build)
		dotnet build PresTacho.csproj "${PROPS[@]}"
		;;
	test)
		dotnet build PresTacho.Tests/PresTacho.Tests.csproj "${PROPS[@]}"
		mono "$XUNIT" PresTacho.Tests/bin/Debug/net48/PresTacho.Tests.dll
		;;
	run)
		dotnet build PresTacho.csproj "${PROPS[@]}"
		EXE=bin/Debug/net48/PresTacho.exe
		if [ ! -f "$EXE" ]; then
			echo "$EXE not built yet: the project builds a library until 006 compiles" >&2
			exit 1
		fi
		if [ -n "${DISPLAY:-}" ]; then
			exec mono "$EXE"
		else
			exec xvfb-run -a mono "$EXE"
		fi
		;;
	*)
		echo "usage: $0 [build|test|run]" >&2
		exit 2
		;;
esac
