#!/usr/bin/env bash
# Installs what is missing, starts MariaDB, builds everything and runs the tests (under Xvfb and Mono).
set -e
cd "$(dirname "$0")/.."
bash tools/setup.sh
# the tests' own database: the same schema under another name, emptied before each run
mysql -e "DROP DATABASE IF EXISTS ixnoria_test"
sed -e 's/`ixnoria`/`ixnoria_test`/g' db/ixnoria.sql | mysql
export MONO_IOMAP=all
# no sound card here: the program's sounds go to a null device
[ -e /dev/snd ] || export ALSA_CONFIG_PATH="$PWD/tools/alsa-null.conf"
dotnet build IxnoRia.sln -v q -nologo
xvfb-run -a -s "-screen 0 1600x1000x24" dotnet test tests/IxnoRia.Tests/IxnoRia.Tests.csproj --no-build -v q -nologo
