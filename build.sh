#!/usr/bin/env bash
# Installs the Debian packages that are missing, builds the native stand-ins, the chart stand-in,
# the program and the tests, then runs the tests under mono and ends with "N passed, N failed".
set -eu
cd "$(dirname "$0")"
. stubs/setup.sh

ds10_packages
dotnet build tests/DS10.Tests -nologo -v q
out=tests/DS10.Tests/bin/Debug/net48
make -s -C stubs/native OUT="$PWD/$out"
gcc -shared -fPIC -o "$out/libmodemlines.so" stubs/recorder/modemlines.c -ldl

runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

ds10_display
ds10_printer

# The tests get a home of their own: the INI file, the tables, the registry and the data files of
# a run land there, as a new user's would.
export HOME=$(mktemp -d)
mkdir -p "$HOME/ixmetor/DS"
export MONO_IOMAP=all
set +e
(cd "$out" && LD_PRELOAD="$PWD/libmodemlines.so" mono "$runner" DS10.Tests.dll -noappdomain -parallel none -xml results.xml)
rc=$?
set -e
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors", "0"))))
PY
exit $rc
