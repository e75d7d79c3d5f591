#!/usr/bin/env bash
# Starts the program as its users run it: the recorder stand-in serving a recorded run (the file
# given, else stubs/recorder/run.txt) on /dev/ttyUSB0, the PDF printer, the modem-line library for
# the serial port, MONO_IOMAP for the backslash paths, the INI file's folder, and Xvfb when no
# display is set. Builds first when the program is not built yet.
set -eu
cd "$(dirname "$0")"
. stubs/setup.sh

out=src/bin/Debug/net48
if [ ! -f "$out/DS10.exe" ]; then
    ds10_packages
    dotnet build src -nologo -v q
fi
[ -f "$out/libmodemlines.so" ] || gcc -shared -fPIC -o "$out/libmodemlines.so" stubs/recorder/modemlines.c -ldl

ds10_display
ds10_printer
mkdir -p "$HOME/ixmetor/DS"

# The program searches the serial ports for the recorder, so it starts only once the stand-in
# serves on /dev/ttyUSB0: the search must not reach the machine's own lines.
log=$(mktemp)
python3 -u stubs/recorder/recorder.py "${1:-stubs/recorder/run.txt}" > "$log" 2>&1 &
recorder=$!
trap 'kill $recorder 2>/dev/null' EXIT
until grep -q "^serving" "$log"; do
    if ! kill -0 $recorder 2>/dev/null; then
        cat "$log" >&2
        echo "the recorder stand-in did not start (linking /dev/ttyUSB0 needs root)" >&2
        exit 1
    fi
    sleep 0.2
done
cat "$log"

export MONO_IOMAP=all
LD_PRELOAD="$PWD/$out/libmodemlines.so" mono "$out/DS10.exe"
