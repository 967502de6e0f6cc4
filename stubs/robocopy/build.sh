#!/bin/sh
# Stand-in for Windows' robocopy.exe, for running BackupRobo on Linux: build script.
# Usage: build.sh [OUTDIR]   (default: stubs/bin of this repository)
# Builds OUTDIR/robocopy.exe and the entry OUTDIR/\robocopy.exe (symlink to it; a copy only
# if the file system has no symlinks). Put OUTDIR first in PATH when running BackupRobo.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
OUT=${1:-"$HERE/../bin"}
mkdir -p "$OUT"
cd "$HERE"
gcc -O2 -Wall -o "$OUT/robocopy.exe" robocopy.c
rm -f "$OUT/\\robocopy.exe"
ln -s robocopy.exe "$OUT/\\robocopy.exe" 2>/dev/null || cp "$OUT/robocopy.exe" "$OUT/\\robocopy.exe"
