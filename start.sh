#!/usr/bin/env bash
# Starts one program of bin/ under Mono: ./start.sh AppTerminator|PairingWizard|Manager [arguments]
# Lays out the data root ($ALLUSERSPROFILE\Application Data\DRAVONOR\PCAutoSave\ with Config, Table
# and Log) when it is missing, with the shipped settings, and puts the stand-ins of stubs/ on PATH.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
export MONO_IOMAP=all
# A program started by a backslash path gets its folder wrong under Mono; its assemblies are found here.
export MONO_PATH="$here/bin"
export ALLUSERSPROFILE="${ALLUSERSPROFILE:-$HOME/ProgramData}"
root="$ALLUSERSPROFILE/Application Data/DRAVONOR/PCAutoSave"
mkdir -p "$root/Config" "$root/Table" "$root/Log"
for file in "$here"/DRAVONORPCAutoSave/Config/*.config; do
    [ -e "$root/Config/$(basename "$file")" ] || cp "$file" "$root/Config/"
done
export PATH="$here/stubs:$PATH"
# Without a default browser in Mono's registry (or with one that is gone), the browser stand-in is
# registered as the http handler.
handler=/etc/mono/registry/ClassesRoot/http/shell/open/command
browser=$(sed -n 's/.*&quot;\(.*\)&quot;.*/\1/p' "$handler/values.xml" 2>/dev/null || true)
if [ ! -x "$browser" ] && mkdir -p "$handler" 2>/dev/null; then
    printf '<values>\n<value name=""\ntype="string">&quot;%s&quot; %%1</value>\n</values>\n' "$here/stubs/xdg-open" > "$handler/values.xml"
fi
program="$1"
shift
exec mono "$here/bin/$program.exe" "$@"
