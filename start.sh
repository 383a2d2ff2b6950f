#!/usr/bin/env bash
# Builds DACBuilder and starts it: MariaDB (and its database and user) and, when there is no
# $DISPLAY, Xvfb are started first by services.sh.
cd "$(dirname "$0")"
. ./services.sh
dotnet build 002_DACBuilder/DACBuilder.csproj -nologo -v q -clp:ErrorsOnly || exit 1
cd 002_DACBuilder/bin/Debug/net48 && MONO_IOMAP=all exec mono DACBuilder.exe "$@"
