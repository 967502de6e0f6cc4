#!/usr/bin/env bash
# Runs a command with BackupRobo's stand-ins in place (see README): stubs/bin first on PATH
# (robocopy.exe, schtasks.exe, powercfg.exe, xdg-open), libuser32.so on LD_LIBRARY_PATH,
# libkernel32.so preloaded (Mono's own config sends every kernel32.dll import into the runtime),
# MONO_IOMAP=all for the backslashes the program joins paths with, the test CA of the update
# server trusted, and the licence and update server stand-ins listening on 127.0.0.1:18480.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/bin"
export PATH="$bin:$PATH" LD_LIBRARY_PATH="$bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export LD_PRELOAD="$bin/libkernel32.so" MONO_IOMAP=all
bash "$here/servers/trust.sh" "$bin" >/dev/null
if ! (exec 3<>/dev/tcp/127.0.0.1/18480) 2>/dev/null; then
    nohup python3 "$here/servers/standin_server.py" --port 18480 --root "$bin/www" >"$bin/standin_server.log" 2>&1 &
    for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/18480) 2>/dev/null && break; sleep 0.1; done
fi
exec "$@"
