// Stand-in for the Jet OLE DB provider (System.Data.OleDb is not implemented in Mono), compiled
// into 010_hw63 with only the members that program calls. The work is handed to System.Data.Odbc
// through the Access driver stand-in in stubs/odbc, which reads Library.mdb as an SQLite database;
// the schema rowsets are built from SQLite's own catalog in the OLE DB layouts.
using System.Data.Common;
using System.Data.Odbc;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Foreign_Keys = new Guid("c8b522c4-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection
    {
        internal readonly OdbcConnection Odbc = new OdbcConnection();

        public string ConnectionString { get; set; }

        public void Open()
        {
            var settings = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            Odbc.ConnectionString = "Driver={Microsoft Access Driver (*.mdb)};DBQ=" + settings["Data Source"];
            Odbc.Open();
        }

        public void Close()
        {
            Odbc.Close();
        }

        // Restrictions are matched by position against the rowset's leading columns, as OLE DB
        // does; null matches anything.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable result;
            if (schema == OleDbSchemaGuid.Tables)
                result = Rowset(new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE", "TABLE_GUID",
                    "DESCRIPTION", "TABLE_PROPID", "DATE_CREATED", "DATE_MODIFIED" },
                    "select name, 'TABLE' from sqlite_master where type = 'table' and name not like 'sqlite%' order by name",
                    2, 3);
            else if (schema == OleDbSchemaGuid.Columns)
                result = Rowset(new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME", "COLUMN_GUID",
                    "COLUMN_PROPID", "ORDINAL_POSITION", "COLUMN_HASDEFAULT", "COLUMN_DEFAULT", "COLUMN_FLAGS",
                    "IS_NULLABLE", "DATA_TYPE", "TYPE_GUID", "CHARACTER_MAXIMUM_LENGTH", "CHARACTER_OCTET_LENGTH",
                    "NUMERIC_PRECISION", "NUMERIC_SCALE", "DATETIME_PRECISION", "CHARACTER_SET_CATALOG",
                    "CHARACTER_SET_SCHEMA", "CHARACTER_SET_NAME", "COLLATION_CATALOG", "COLLATION_SCHEMA",
                    "COLLATION_NAME", "DOMAIN_CATALOG", "DOMAIN_SCHEMA", "DOMAIN_NAME", "DESCRIPTION" },
                    "select t.name, c.name, c.cid + 1 from sqlite_master t, pragma_table_info(t.name) c " +
                    "where t.type = 'table' order by t.name, c.cid",
                    2, 3, 6);
            else if (schema == OleDbSchemaGuid.Foreign_Keys)
                result = Rowset(new[] { "PK_TABLE_CATALOG", "PK_TABLE_SCHEMA", "PK_TABLE_NAME", "PK_COLUMN_NAME",
                    "PK_COLUMN_GUID", "PK_COLUMN_PROPID", "FK_TABLE_CATALOG", "FK_TABLE_SCHEMA", "FK_TABLE_NAME",
                    "FK_COLUMN_NAME", "FK_COLUMN_GUID", "FK_COLUMN_PROPID", "ORDINAL", "UPDATE_RULE", "DELETE_RULE",
                    "PK_NAME", "FK_NAME", "DEFERRABILITY" },
                    "select k.\"table\", k.\"to\", t.name, k.\"from\", k.seq + 1, k.on_update, k.on_delete, " +
                    "t.name || '_' || k.id from sqlite_master t, pragma_foreign_key_list(t.name) k " +
                    "where t.type = 'table' order by t.name, k.id, k.seq",
                    2, 3, 8, 9, 12, 13, 14, 16);
            else
                throw new NotSupportedException("Схема " + schema + " не поддерживается.");
            for (int i = 0; restrictions != null && i < restrictions.Length; i++)
                if (restrictions[i] != null)
                    for (int row = result.Rows.Count - 1; row >= 0; row--)
                        if (!Equals(result.Rows[row][i], restrictions[i]))
                            result.Rows.RemoveAt(row);
            return result;
        }

        // Fills a rowset with the given columns; the query's values go, in order, to the columns
        // at the given positions, and the other columns stay null.
        private DataTable Rowset(string[] columns, string query, params int[] positions)
        {
            var table = new DataTable();
            foreach (string column in columns)
                table.Columns.Add(column, typeof(object));
            using (var command = new OdbcCommand(query, Odbc))
            using (OdbcDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < positions.Length; i++)
                        row[positions[i]] = reader[i];
                    table.Rows.Add(row);
                }
            return table;
        }
    }

    public sealed class OleDbCommand
    {
        internal readonly OdbcCommand Odbc;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Odbc = new OdbcCommand(commandText, connection.Odbc);
        }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return new OdbcDataAdapter(SelectCommand.Odbc).Fill(dataSet, srcTable);
        }
    }

    // Builds the insert, update and delete commands of an adapter; the grids here are read-only,
    // so nothing asks for them.
    public sealed class OleDbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
        }
    }
}
