#!/usr/bin/env bash
# Makes Mono trust the stand-in update server's test CA (made by build.sh in $OUT/cert/ca.cer)
# for the current user, so that X509Chain.Build in ModuleUpdate.VerifyInstaller accepts the
# installer signed with it. Idempotent; non-interactive.
#
# Mono 6.8's X509Chain (X509ChainImplMono, also when the TLS provider is btls) looks for
# roots in the "Trust" stores: the user's ${XDG_CONFIG_HOME:-~/.config}/.mono/certs/Trust and
# the machine's /usr/share/.mono/certs/Trust. `certmgr -add -c Trust` (no -m) writes the
# user's one, so only this user (this HOME) trusts the test CA; -m is not needed.
#   usage: trust.sh [OUT]      (OUT defaults to stubs/bin, as for build.sh)
set -euo pipefail

OUT="${1:-$(dirname "$0")/../bin}"
CA="$OUT/cert/ca.cer"
if [ ! -f "$CA" ]; then
    echo "trust.sh: $CA not found; run build.sh first" >&2
    exit 1
fi

STORE="${XDG_CONFIG_HOME:-$HOME/.config}/.mono/certs/Trust"
if [ -d "$STORE" ]; then
    for f in "$STORE"/*.cer; do
        if [ -f "$f" ] && cmp -s "$f" "$CA"; then
            echo "test CA already trusted for this user ($f)"
            exit 0
        fi
    done
fi

certmgr -add -c Trust "$CA" </dev/null >/dev/null
echo "test CA added to the Mono user store Trust ($STORE)"
