/* Stand-in for the Microsoft Access ODBC driver, which exists only on Windows. Registered with
 * unixODBC as "Microsoft Access Driver (*.mdb)", it hands every call to Debian's SQLite ODBC
 * driver (it is linked against libsqlite3odbc.so), so Library.mdb is read as an SQLite database.
 * Only SQLDriverConnect is its own: the Access driver names the file with DBQ=, the SQLite driver
 * with Database=, so each DBQ key is renamed before the real SQLDriverConnect is called. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>

typedef SQLRETURN (SQL_API *DriverConnect)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *,
                                           SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC dbc, SQLHWND window, SQLCHAR *in, SQLSMALLINT in_length,
                                   SQLCHAR *out, SQLSMALLINT out_max, SQLSMALLINT *out_length,
                                   SQLUSMALLINT completion)
{
    DriverConnect real = (DriverConnect) dlsym(RTLD_NEXT, "SQLDriverConnect");
    size_t length = in_length == SQL_NTS ? strlen((char *) in) : (size_t) in_length;
    /* Each 3-letter DBQ becomes the 8-letter Database: at most length / 4 + 1 keys. */
    char *connect = malloc(length + (length / 4 + 1) * 5 + 1), *to = connect;
    for (size_t i = 0; i < length; i++) {
        int key_start = i == 0 || in[i - 1] == ';';
        if (key_start && i + 4 <= length && strncasecmp((char *) in + i, "DBQ=", 4) == 0) {
            memcpy(to, "Database=", 9);
            to += 9;
            i += 3;
        } else {
            *to++ = in[i];
        }
    }
    *to = '\0';
    SQLRETURN result = real(dbc, window, (SQLCHAR *) connect, SQL_NTS, out, out_max, out_length,
                            completion);
    free(connect);
    return result;
}
