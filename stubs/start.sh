#!/bin/bash
# The start command: builds, makes the update server's folder, starts the SQL Server stand-in (holding POSVersion 1)
# and the update server where they do not listen yet (they stay up, so the stored version lasts from one run of the
# updater to the next; stop them with: pkill -f SqlServer.exe; pkill -f 'http.server 8765'), then starts the updater
# from its own folder under Mono.
set -e
cd "$(dirname "$0")/.."
dotnet build -v q --nologo OnlineExeUpdator.slnx
bash stubs/update-server/make-zips.sh stubs/update-server/bin/www
up() { (: < /dev/tcp/127.0.0.1/$1) 2> /dev/null; }
up 14330 || nohup mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 14330 1 > stubs/SqlServer/bin/log.txt 2>&1 &
up 8765 || nohup python3 -m http.server 8765 --bind 127.0.0.1 --directory stubs/update-server/bin/www > stubs/update-server/bin/log.txt 2>&1 &
until up 14330 && up 8765; do sleep 0.2; done
cd src/bin/Debug/net48
MONO_IOMAP=all exec mono OnlineExeUpdator.exe
