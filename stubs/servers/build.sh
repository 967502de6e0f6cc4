#!/usr/bin/env bash
# Builds what the update-server stand-in (standin_server.py) serves, for test machines:
#  - the stand-in installer (stubs/installer/InstallerStandIn.cs) as BackupRoboSetup.exe,
#  - a test CA and a code-signing certificate issued by it (made once, kept in $OUT/cert/),
#  - $OUT/www/BackupRoboSetup.exe signed with Authenticode (sha256) by that certificate,
#  - $OUT/www/BackupRoboSetup-unsigned.exe, the same program unsigned, for tries,
#  - $OUT/www/version.txt (2.0.1) when absent.
# Needs mcs (mono-devel), openssl and osslsigncode.
#   usage: build.sh [OUT]      (OUT defaults to stubs/bin)
set -euo pipefail

HERE="$(cd "$(dirname "$0")" && pwd)"
OUT="${1:-$(dirname "$0")/../bin}"
mkdir -p "$OUT"
OUT="$(cd "$OUT" && pwd)"
CERT="$OUT/cert"
WWW="$OUT/www"
BUILD="$OUT/build"
mkdir -p "$CERT" "$WWW" "$BUILD"

# 1. the stand-in installer
mcs -nologo -sdk:4.5 -target:exe -optimize+ \
    -out:"$BUILD/BackupRoboSetup.exe" "$HERE/../installer/InstallerStandIn.cs"

# 2. test CA and code-signing certificate, once
if [ ! -f "$CERT/ca.key" ] || [ ! -f "$CERT/ca.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 \
        -keyout "$CERT/ca.key" -out "$CERT/ca.pem" \
        -subj "/CN=Update Stand-in Test CA/O=Test only" \
        -addext "basicConstraints=critical,CA:TRUE" \
        -addext "keyUsage=critical,keyCertSign,cRLSign" \
        -addext "subjectKeyIdentifier=hash" 2>/dev/null
    rm -f "$CERT/codesign.key" "$CERT/codesign.pem"
fi
openssl x509 -in "$CERT/ca.pem" -outform DER -out "$CERT/ca.cer"

if [ ! -f "$CERT/codesign.key" ] || [ ! -f "$CERT/codesign.pem" ]; then
    cat > "$CERT/codesign.ext" <<'EOF'
basicConstraints=critical,CA:FALSE
keyUsage=critical,digitalSignature
extendedKeyUsage=codeSigning
subjectKeyIdentifier=hash
authorityKeyIdentifier=keyid,issuer
EOF
    openssl req -newkey rsa:2048 -nodes -sha256 \
        -keyout "$CERT/codesign.key" -out "$CERT/codesign.csr" \
        -subj "/CN=Update Stand-in Code Signing/O=Test only" 2>/dev/null
    openssl x509 -req -sha256 -days 1825 -in "$CERT/codesign.csr" \
        -CA "$CERT/ca.pem" -CAkey "$CERT/ca.key" -CAcreateserial \
        -extfile "$CERT/codesign.ext" -out "$CERT/codesign.pem" 2>/dev/null
    rm -f "$CERT/codesign.csr"
fi

# 3. signed and unsigned copies
cp "$BUILD/BackupRoboSetup.exe" "$WWW/BackupRoboSetup-unsigned.exe"
rm -f "$WWW/BackupRoboSetup.exe"
osslsigncode sign -h sha256 \
    -certs "$CERT/codesign.pem" -key "$CERT/codesign.key" \
    -n "BackupRobo Setup (stand-in)" \
    -in "$BUILD/BackupRoboSetup.exe" -out "$WWW/BackupRoboSetup.exe" >/dev/null
osslsigncode verify -CAfile "$CERT/ca.pem" -in "$WWW/BackupRoboSetup.exe" >/dev/null

# 4. version.txt, when absent
[ -f "$WWW/version.txt" ] || printf '2.0.1\n' > "$WWW/version.txt"

echo "built: $WWW/BackupRoboSetup.exe (signed), $WWW/BackupRoboSetup-unsigned.exe, $WWW/version.txt ($(tr -d '\r\n' < "$WWW/version.txt"))"
echo "test CA: $CERT/ca.cer  (trust it for Mono with: $HERE/trust.sh $OUT)"
