#!/usr/bin/env bash
# Starts one program of bin/ under Mono: ./start.sh AppTerminator|PairingWizard|Manager [arguments]
# Lays out the data root ($ALLUSERSPROFILE\Application Data\DRAVONOR\PCAutoSave\ with Config, Table
# and Log) when it is missing, with the shipped settings, and puts the stand-ins of stubs/ on PATH.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
export MONO_IOMAP=all
export ALLUSERSPROFILE="${ALLUSERSPROFILE:-$HOME/ProgramData}"
root="$ALLUSERSPROFILE/Application Data/DRAVONOR/PCAutoSave"
mkdir -p "$root/Config" "$root/Table" "$root/Log"
for file in "$here"/005_DRAVONORPCAutoSave/Config/*.config; do
    [ -e "$root/Config/$(basename "$file")" ] || cp "$file" "$root/Config/"
done
export PATH="$here/stubs:$PATH"
program="$1"
shift
exec mono "$here/bin/$program.exe" "$@"
