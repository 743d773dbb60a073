#!/bin/bash
# Stand-in for the update server's content: makes its folder FOLDER from the plain files beside this script, after dotnet build:
# POSVersion.txt.zip (POSVersion.txt) and pos.zip (the POS stand-in and SQL_Update.sql), entries at the zip's root.
# Usage: make-zips.sh FOLDER
set -e
here=$(dirname "$0")
mkdir -p "$1"
rm -f "$1/POSVersion.txt.zip" "$1/pos.zip"
python3 -m zipfile -c "$1/POSVersion.txt.zip" "$here/POSVersion.txt"
python3 -m zipfile -c "$1/pos.zip" "$here/../POS/bin/Debug/net48/POS.exe" "$here/SQL_Update.sql"
