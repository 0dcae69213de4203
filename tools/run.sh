#!/usr/bin/env bash
# Starts the program: installs what is missing, starts MariaDB, builds, then runs IxnoRia.exe under Mono
# (under Xvfb when there is no display).
set -e
cd "$(dirname "$0")/.."
bash tools/setup.sh
dotnet build IxnoRia.sln -v q -nologo
export MONO_IOMAP=all
# no sound card here: the program's sounds go to a null device
[ -e /dev/snd ] || export ALSA_CONFIG_PATH="$PWD/tools/alsa-null.conf"
cd IxnoRia/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono IxnoRia.exe "$@"; fi
exec xvfb-run -a -s "-screen 0 1600x1000x24" mono IxnoRia.exe "$@"
