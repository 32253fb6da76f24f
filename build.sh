#!/usr/bin/env bash
# PresTacho build/test/run.
#   ./build.sh         build the program
#   ./build.sh test    build the program and the tests, run the tests (xunit console under Mono)
#   ./build.sh run [--debug]   build and start the program (under xvfb-run when there is no DISPLAY) with the PC/SC stand-in
#                      holding its sample card (PRESTACHO_PCSC_READERS), after starting the
#                      DSRC server stand-in stubs/DsrcServer with its sample on ports $DSRC_PORTS (default "9300 9301 9302")
set -euo pipefail
cd "$(dirname "$0")"

XUNIT="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"

case "${1:-build}" in
	build)
		dotnet build PresTacho.csproj
		dotnet build stubs/DsrcServer/DsrcServer.csproj
		;;
	test)
		dotnet build PresTacho.Tests/PresTacho.Tests.csproj
		# the summary also as a plain "N passed, N failed" line
		mono "$XUNIT" PresTacho.Tests/bin/Debug/net48/PresTacho.Tests.dll -parallel none | awk '{ print } /Total: [0-9]+, Errors/ { gsub(/,/, ""); t = $3; e = $5; f = $7; s = $9 }
			END { if (t != "") print t - e - f - s " passed, " e + f " failed, " s " skipped" }'
		;;
	run)
		# no display: the whole run under Xvfb, so that a restarted program keeps its display
		if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a "$PWD/$(basename "$0")" "$@"; fi
		dotnet build PresTacho.csproj
		dotnet build stubs/DsrcServer/DsrcServer.csproj
		EXE=bin/Debug/net48/PresTacho.exe
		# the PC/SC stand-in's reader, holding the sample control card
		export PRESTACHO_PCSC_READERS="${PRESTACHO_PCSC_READERS:-Simulated Reader=$PWD/stubs/PCSC/sample/control-card.txt}"
		# the stand-in reads its console commands (README) from this terminal
		(cd stubs/DsrcServer && exec mono bin/Debug/net48/DsrcServer.exe sample/vehicles.txt sample/cameras.json sample/images ${DSRC_PORTS:-9300 9301 9302}) <&0 &
		trap 'kill $!' EXIT
		# the program keeps its locations file (Locations.json) in the current folder: run it from its own folder
		cd "$(dirname "$EXE")"; EXE=PresTacho.exe
		mono "$EXE" "${@:2}"
		# a language change restarts the program (Application.Restart, by its full path): serve it until it has closed too
		while pgrep -f "$PWD/$EXE" >/dev/null; do sleep 1; done
		;;
	*)
		echo "usage: $0 [build|test|run]" >&2
		exit 2
		;;
esac
