#!/usr/bin/env bash
# Builds every stand-in of BackupRobo (see README) into stubs/bin.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
for part in robocopy win32 tools TaskScheduler servers; do
    bash "$here/$part/build.sh" "$here/bin" >/dev/null
done
