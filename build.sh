#!/usr/bin/env bash
# PresTacho build/test/run.
#   ./build.sh         build the program
#   ./build.sh test    build the program and the tests, run the tests (xunit console under Mono)
#   ./build.sh run     build and start the program (under xvfb-run when there is no DISPLAY), after starting the
#                      DSRC server stand-in stubs/DsrcServer with its sample on ports $DSRC_PORTS (default "9300 9301 9302")
# PARTS="001;002;003" ./build.sh ...   compiles other numbered parts than the project's default.
set -euo pipefail
cd "$(dirname "$0")"

PROPS=()
if [ -n "${PARTS:-}" ]; then PROPS+=("-p:Parts=\"$PARTS\""); fi
XUNIT="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"

case "${1:-build}" in
	build)
		dotnet build PresTacho.csproj "${PROPS[@]}"
		dotnet build stubs/DsrcServer/DsrcServer.csproj "${PROPS[@]}"
		;;
	test)
		dotnet build PresTacho.Tests/PresTacho.Tests.csproj "${PROPS[@]}"
		# the summary also as a plain "N passed, N failed" line
		mono "$XUNIT" PresTacho.Tests/bin/Debug/net48/PresTacho.Tests.dll | awk '{ print } /Total: [0-9]+, Errors/ { gsub(/,/, ""); t = $3; e = $5; f = $7; s = $9 }
			END { if (t != "") print t - e - f - s " passed, " e + f " failed, " s " skipped" }'
		;;
	run)
		dotnet build PresTacho.csproj "${PROPS[@]}"
		dotnet build stubs/DsrcServer/DsrcServer.csproj "${PROPS[@]}"
		EXE=bin/Debug/net48/PresTacho.exe
		if [ ! -f "$EXE" ]; then
			echo "$EXE not built yet: the project builds a library until 006 compiles" >&2
			exit 1
		fi
		(cd stubs/DsrcServer && exec mono bin/Debug/net48/DsrcServer.exe sample/vehicles.txt sample/cameras.json sample/images ${DSRC_PORTS:-9300 9301 9302}) &
		trap 'kill $!' EXIT
		if [ -n "${DISPLAY:-}" ]; then
			mono "$EXE"
		else
			xvfb-run -a mono "$EXE"
		fi
		;;
	*)
		echo "usage: $0 [build|test|run]" >&2
		exit 2
		;;
esac
