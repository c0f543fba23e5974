#!/usr/bin/env bash
# Builds and starts the stand-ins for the Garvidex cloud (web service and SQL Server) in one process.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q GarvidexStubs.csproj
exec mono bin/Debug/net48/GarvidexStubs.exe
