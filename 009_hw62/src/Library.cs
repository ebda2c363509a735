/*
 * Shows an Access database through ODBC in a maximized window. The constructor opens one
 * connection, fills a grid with every row of the Students table, and places a multiline query box
 * and a button below the grid. Clicking the button sends the box's text through the same shared
 * command. The first six characters, lowercased, decide whether the result refills the grid or,
 * after a yes/no confirmation, runs as a non-query whose affected row count is reported. The
 * connection stays open for the form's lifetime and is closed when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.ComponentModel;

namespace hw_62
{
    public class Library : Form
    {
        /// <summary>
        /// Replaced with a new empty set before each executed query, so a select result always
        /// lands in Tables[0].
        /// </summary>
        private System.Data.DataSet dataset = new DataSet("Library");
        private DataGrid datagrid = new DataGrid();

        /// <summary>
        /// One connection, command and adapter are shared by the startup load and every later
        /// query; each query overwrites the command's text.
        /// </summary>
        private System.Data.Odbc.OdbcConnection connection = new System.Data.Odbc.OdbcConnection();
        private System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand();
        private System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter();

        private TextBox Query = new TextBox();
        private Button Execute = new Button();

        public Library()
        {
            InitializeComponent();

            WindowState = FormWindowState.Maximized;
            this.Text = "ODBC Library";
            Icon = new Icon(this.GetType(), "books.ico");

            string connect = "Driver={Microsoft Access Driver (*.mdb)};DBQ=Library.mdb";
            connection.ConnectionString = connect;
            // The connection is opened inside the constructor, so a failure to open throws out of
            // it and the form is never shown.
            connection.Open();

            command.Connection = connection;

            command.CommandText = "select * from Students";
            adapter.SelectCommand = command;
            adapter.Fill(dataset);

            datagrid.Parent = this;
            datagrid.DataSource = dataset.Tables[0];
            // Leaves 100 pixels below the grid for the 80-high query box and the 20-high button
            // docked there; the anchors keep that gap when the window resizes.
            datagrid.ClientSize = new Size(ClientSize.Width, ClientSize.Height-100);
            datagrid.Location = new Point(0, 0);
            datagrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            datagrid.CaptionText = command.CommandText;

            Query.Parent = this;
            Query.Dock = DockStyle.Bottom;
            Query.Height = 80;
            Query.Multiline = true;
            Query.ScrollBars = ScrollBars.Vertical;
            Query.Font = new Font("Arial", 12);
            // Gives the query box keyboard focus so typing can start at once.
            Query.Select();

            Execute.Parent = this;
            Execute.Dock = DockStyle.Bottom;
            Execute.Height = 20;
            Execute.Text = "Выполнить запрос";
            Execute.Click += new EventHandler(Execute_Click);
        }

        static void Main()
        {
            Application.Run(new Library());
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Closes the shared connection before the base handler runs the normal closing logic.
            connection.Close();
            base.OnClosing(e);
        }

        private void Execute_Click(object sender, EventArgs e)
        {
            ExecuteQuery();
        }

        private void ExecuteQuery()
        {
            string command_text = "";
            
            string messUpdateRows = "Было обновлено следующее число записей ";
            string messInsertRows = "Было добавлено следующее число записей ";
            string messDeleteRows = "Было удалено следующее число записей ";
            string messConfirmation = "После нажатия кнопки 'Да' отмена изменений станет невоможна.\nПодтвердите запрос.";
            int rows = 0;

            // The command text is set before the prefix check, so the select branch and the
            // non-query branches all run exactly what the user typed.
            command.CommandText = Query.Text;
            
            dataset = new DataSet("Library");

            // Text shorter than six characters leaves command_text empty, which reaches the
            // default case and throws. For example, "Select * from Books" yields "select", but
            // text with leading spaces yields a different prefix and also falls to the default.
            if (Query.Text.Length >= 6) command_text = Query.Text.Substring(0, 6).ToLower();
            try
            {
                switch (command_text)
                {
                    case "select":
                        ExecuteQuerySelect();
                        break;
                    case "insert":
                        if (MessageBox.Show(messConfirmation,
                            "Подтверждение запроса",
                            MessageBoxButtons.YesNo,
                             MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // ExecuteNonQuery returns the number of affected rows, and that number
                            // is shown in the message below.
                            rows = command.ExecuteNonQuery();
                            MessageBox.Show(messInsertRows + Convert.ToString(rows),
                                "Результат выполнения запроса",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }

                        break;
                    case "update":
                        if (MessageBox.Show(messConfirmation,
                            "Подтверждение запроса",
                            MessageBoxButtons.YesNo,
                             MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            rows = command.ExecuteNonQuery();
                            MessageBox.Show(messUpdateRows + Convert.ToString(rows),
                                "Результат выполнения запроса",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                        break;
                    case "delete":
                        if (MessageBox.Show(messConfirmation,
                            "Подтверждение запроса",
                            MessageBoxButtons.YesNo,
                             MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            rows = command.ExecuteNonQuery();
                            MessageBox.Show(messDeleteRows + Convert.ToString(rows),
                                "Результат выполнения запроса",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                        break;
                    default:
                        // Unknown prefixes throw here, so the catch below reports them in the same
                        // way as driver errors.
                        throw new Exception("Непонятный запрос!");
                }
            }
            catch (Exception ex)
            {
                // Errors from the driver during a select or a non-query also end up here, so a
                // failing query shows its message and the form keeps running.
                MessageBox.Show(ex.Message);
            }
        }

        private void ExecuteQuerySelect()
        {
            // The adapter reuses the shared command, which already holds the typed query text.
            adapter.SelectCommand = command;
            datagrid.CaptionText = command.CommandText;
            adapter.Fill(dataset);
            // Rebinding to the new set's first table replaces whatever the grid showed before.
            datagrid.DataSource = dataset.Tables[0];
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The components field starts as null and InitializeComponent never assigns it, so
                // this check skips disposal here.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Library
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 268);
            this.Name = "Library";
            this.Text = "Library";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
