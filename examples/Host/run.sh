#!/usr/bin/env bash
# Builds the host example and runs it on a script (the shipped sample by default).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Host.csproj -nologo -v quiet
script="${1:-sample.txt}"
MONO_IOMAP=all mono bin/Debug/net48/Host.exe "$script"
