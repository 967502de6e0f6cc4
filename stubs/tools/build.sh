#!/bin/sh
# Installs the stand-ins for schtasks.exe, powercfg.exe and xdg-open (the browser opener)
# into the output directory $1 (default: ../bin beside this folder), which must be on PATH.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-"$here/../bin"}
mkdir -p "$out"
for tool in schtasks.exe powercfg.exe xdg-open; do
    cp "$here/$tool" "$out/$tool"
    chmod +x "$out/$tool"
done
