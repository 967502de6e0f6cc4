#!/usr/bin/env bash
# Starts BackupRobo under Mono with its stand-ins (see README): builds them and the program,
# puts the Task Scheduler stand-in in the program's folder and points the program's .config at
# the stand-in servers on 127.0.0.1. Arguments go to the program (/daily, /result).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
app="$here/../src/bin/Debug/net48"
bash "$here/build.sh"
dotnet build "$here/../src/BackupRobo.csproj" -nologo -v q >/dev/null
cp "$here/bin/TaskSchedulerStandIn.dll" "$app/"
grep -q ActivateUrl "$app/BackupRobo.exe.config" || sed -i 's#</configuration>#  <appSettings>\n    <add key="ActivateUrl" value="http://127.0.0.1:18480/api/activate.php" />\n    <add key="UpdateUrl" value="http://127.0.0.1:18480/update/" />\n  </appSettings>\n</configuration>#' "$app/BackupRobo.exe.config"
exec bash "$here/standins.sh" mono "$app/BackupRobo.exe" "$@"
