#!/usr/bin/env bash
# Builds the stand-in for the Microsoft Access ODBC driver (access_driver.c) and registers it with
# unixODBC under the Access driver's name. Needs unixodbc, unixodbc-dev, libsqliteodbc and gcc.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
odbc=/usr/lib/$(gcc -dumpmachine)/odbc
gcc -shared -fPIC -o /usr/local/lib/libaccess_odbc_standin.so "$here/access_driver.c" \
    -L"$odbc" -Wl,-rpath,"$odbc" -Wl,--no-as-needed -l:libsqlite3odbc.so -ldl
printf '[Microsoft Access Driver (*.mdb)]\nDescription=Stand-in: SQLite ODBC driver reading DBQ=\nDriver=/usr/local/lib/libaccess_odbc_standin.so\n' \
    | odbcinst -i -d -r >/dev/null
