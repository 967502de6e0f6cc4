#!/bin/sh
# Builds the stand-ins for user32.dll and kernel32.dll (libuser32.so, libkernel32.so)
# into the output directory $1 (default: ../bin beside this folder).
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-"$here/../bin"}
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -o "$out/libuser32.so" "$here/user32.c"
gcc -shared -fPIC -O2 -Wall -o "$out/libkernel32.so" "$here/kernel32.c"
