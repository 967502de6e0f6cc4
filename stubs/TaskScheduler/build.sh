#!/bin/sh
# Builds the Task Scheduler 2.0 stand-in (TaskSchedulerStandIn.dll, ProgID Schedule.Service)
# into the output directory $1 (default: ../bin beside this folder). The program finds it
# through CreateObject only when it lies in the program's own folder.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-"$here/../bin"}
mkdir -p "$out"
dotnet build "$here/TaskSchedulerStandIn.csproj" -c Release -nologo -v q -o "$out"
