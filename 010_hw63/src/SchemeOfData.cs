/*
 * Opens an OLE DB connection to a Jet database, lists its user tables, and loads every table into
 * one DataSet. It then turns each foreign key into a DataRelation between the loaded tables and
 * shows each table in its own read-only DataGrid. Tables are placed in columns of four. The
 * connection stays open from the constructor until the form closes. FillDataSet must run before
 * FillRelationsDataset, because relations look up tables by name in the DataSet.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace hw_63
{
    public class SchemeOfData : System.Windows.Forms.Form
    {
        protected override void Dispose(bool disposing)
        {

            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }
        #region Windows Form Designer generated code


        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(8,16);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292,268);
            this.Name = "SchemeOfData";
            this.Text = "SchemeOfData";
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private DataSet dataset = new DataSet();
        /// <summary>
        /// Sized for up to 13 tables; both this array and the adapter array are indexed by a
        /// table's position in the schema rows.
        /// </summary>
        private DataGrid [] datagrid = new DataGrid[13];
        private OleDbConnection connection = new OleDbConnection( );
        private OleDbDataAdapter[] dataAdapter = new OleDbDataAdapter[13];

        public SchemeOfData ( )
        {
            //
            // Windows Form Designer support
            //
            InitializeComponent( );
            WindowState = FormWindowState.Maximized;
            // User-defined
            this.Text = "OleDb Example";
            string source = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=Library.mdb";
            connection.ConnectionString = source;
            // Opened here and closed only in OnClosing, so every schema query and Fill below
            // reuses this one open connection.
            connection.Open( );
            // The restrictions are catalog, schema, table name and table type; "TABLE" keeps user
            // tables and leaves out views and system tables, and column 2 of each row is the table
            // name.
            DataTable Tables =
                connection.GetOleDbSchemaTable( OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE"} );

            FillDataSet(Tables);
            FillRelationsDataset(Tables);

            int i = 0;
            // Each grid is 200x150 and placed 170 down or 250 across from the previous one,
            // leaving a 20-pixel gap between rows and a 50-pixel gap between columns.
            int offsetX =250,
                offsetY=170,
                xGridMinimum=10,
                yGridMinimum=10,
                xGridSize=200,
                yGridSize=150;
                // Создайте набор DataGrid

            foreach(DataRow item in Tables.Rows){
                string tableName = (string)item[2];
                datagrid[i] = new DataGrid();             // <-- Create DataGrid
                datagrid[i].Parent = this;
                // Binds by index, so it relies on FillDataSet having added the tables in the same
                // order as the schema rows.
                datagrid[i].DataSource = dataset.Tables[i];
                datagrid[i].ClientSize = new Size(xGridSize,yGridSize);
                datagrid[i].Location = new Point(xGridMinimum,yGridMinimum);
                datagrid[i].CaptionText = tableName;
                datagrid[i].CaptionFont = new Font("Verdana", 10);
                datagrid[i].LinkColor = Color.Blue;
                datagrid[i].Font = new Font("Arial", 7);
                datagrid[i].ReadOnly=true;
                // Expands row 0, so the links to related child tables show without a click.
                datagrid[i].Expand(0);                    // <-- Expand root tables
                ++i;
                // Counts after placing: for i = 1 to 3 the next grid moves down. At i = 4 it
                // returns to y = 10 with x = 260, so grids 0–3 sit at y = 10, 180, 350 and 520.
                if (i < 4) yGridMinimum += offsetY;
                else if(!(i % 4 == 0)) yGridMinimum += offsetY;
                else if(i % 4 == 0) {//Каждая 4-я таблица начинает новый столбец
                    yGridMinimum = 10;
                    xGridMinimum += offsetX;
                }
            }
        }


        // Формация дата сета
        private void FillDataSet(DataTable Tables)
        {
                int i = 0;
                foreach( DataRow Row in Tables.Rows )
                {

                    string tableName = (string)Row[2];
                    DataTable Columns =
                        connection.GetOleDbSchemaTable( OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null} );
                    Columns.DefaultView.Sort = "ORDINAL_POSITION";
                    Columns.Columns.RemoveAt(0);
                    Columns.Columns.RemoveAt(0);
                    Columns.Columns.RemoveAt(0);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    Columns.Columns.RemoveAt(1);
                    dataAdapter[i] = new OleDbDataAdapter(  );
                    // Brackets let table names that contain spaces form a valid query.
                    dataAdapter[i].SelectCommand = new OleDbCommand( "Select * From [" + tableName + "]", connection );
                    OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder( dataAdapter[i] );
                    // Fill creates a DataTable named after the source table, which is the name the
                    // relation step uses for lookups.
                    dataAdapter[i].Fill( dataset,tableName );
                    i++;
                }
        }


        //Формирование связей в наборе данных
        private void FillRelationsDataset(DataTable Tables)
        {
            foreach( DataRow Row in Tables.Rows )
            {

                string tableName = (string)Row[2];
                // The third restriction of this rowset is the primary-key table, so each foreign
                // key is read once, under its parent table.
                DataTable RelationsTablesData =
                    connection.GetOleDbSchemaTable( OleDbSchemaGuid.Foreign_Keys, new object[] { null, null, tableName, null} );
                // After these removals, columns 0 to 4 hold the parent table, the parent column,
                // the child table, the child column and the key name, which the loop below reads
                // by position.
                RelationsTablesData.Columns.RemoveAt (0);
                RelationsTablesData.Columns.RemoveAt (0);
                RelationsTablesData.Columns.RemoveAt (2);
                RelationsTablesData.Columns.RemoveAt (2);
                RelationsTablesData.Columns.RemoveAt (2);
                RelationsTablesData.Columns.RemoveAt (2);
                RelationsTablesData.Columns.RemoveAt (4);
                RelationsTablesData.Columns.RemoveAt (4);
                RelationsTablesData.Columns.RemoveAt (4);
                RelationsTablesData.Columns.RemoveAt (4);
                RelationsTablesData.Columns.RemoveAt (4);
                RelationsTablesData.Columns.RemoveAt (4);
                RelationsTablesData.Columns.RemoveAt (5);

                foreach( DataRow RelationRow in RelationsTablesData.Rows )
                {
                    // Both tables must already be in the DataSet; a name that is not found there
                    // gives a null table, and reading its Columns throws.
                    DataRelation relation = new DataRelation
                        (RelationRow[4].ToString(),
                        dataset.Tables[ RelationRow[0].ToString() ].Columns [RelationRow[1].ToString()],
                        dataset.Tables[ RelationRow[2].ToString() ].Columns [RelationRow[3].ToString()]);

                    // By default, adding a relation also creates a unique constraint on the parent
                    // column and a foreign-key constraint on the child. The loaded rows must
                    // satisfy both, or Add throws.
                    dataset.Relations.Add( relation);
                }
            }
        }

        static void Main()
        {
            Application.Run( new SchemeOfData() );
        }
        protected override void OnClosing( CancelEventArgs e )
        {
            // Closes the connection that was left open for the lifetime of the form.
            connection.Close();
            base.OnClosing( e );
        }
    }
}
