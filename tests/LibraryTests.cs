/*
 * Runs the database forms against Library.mdb. The Library tests type a query, press Execute and
 * answer the confirmation and result boxes, then read the grid's DataTable back as '|'-joined
 * rows. The scheme test checks one read-only grid per table and the relations in the form's
 * DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Jobs 23 and 24: Library.mdb through the ODBC library and the OleDb schema viewer, each
    // started in a folder of its own with a copy of the database.
    public class LibraryTests
    {
        static void InCopyOfLibrary(Action test)
        {
            string folder = Gui.Folder(), old = Environment.CurrentDirectory;
            // The source database lies next to the test assembly. The copy is made before the
            // directory switch, because the forms find it through the current directory.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Library.mdb"), Path.Combine(folder, "Library.mdb"));
            Environment.CurrentDirectory = folder;
            // finally restores the previous directory even when the test throws.
            try { test(); }
            finally { Environment.CurrentDirectory = old; }
        }

        static string[] Rows(DataTable table) =>
            table.Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray)).ToArray();

        static string[] Shown(hw_62.Library library) => Rows((DataTable)Gui.Get<DataGrid>(library, "datagrid").DataSource);

        // Types the query and presses the button, answering the message boxes in turn; returns
        // what they said.
        static List<string> Execute(hw_62.Library library, string query, params DialogResult[] answers)
        {
            var shown = new List<string>();
            Gui.Get<TextBox>(library, "Query").Text = query;
            // Each answer becomes a handler for the next message box, and each handler also
            // records the text that box showed.
            Gui.Modal(Gui.Get<Button>(library, "Execute").PerformClick, answers.Select(a => Gui.Answer(a, shown)).ToArray());
            return shown;
        }

        /// <summary>
        /// The three Students rows the copy starts with, joined by spaces.
        /// </summary>
        const string Students = "1|Иван|Петров|П-21 2|Анна|Смирнова|П-21 3|Олег|Кузнецов|П-22";

        [Fact]
        public void LibraryShowsStudentsAndRunsSelects()
        {
            InCopyOfLibrary(() =>
            {
                var library = new hw_62.Library();
                library.Show();
                Assert.Equal(Students, string.Join(" ", Shown(library)));
                // A select asks nothing, so no box is expected; afterwards the grid holds the
                // result and its caption is the query.
                Assert.Empty(Execute(library, "select Name, YearPress from Books where YearPress < 1850"));
                Assert.Equal(new[] { "Евгений Онегин|1833", "Мертвые души|1842" }, Shown(library));
                Assert.Equal("select Name, YearPress from Books where YearPress < 1850", Gui.Get<DataGrid>(library, "datagrid").CaptionText);
                library.Close();
            });
        }

        [Fact]
        public void LibraryChangesRowsOnlyAfterConfirmation()
        {
            InCopyOfLibrary(() =>
            {
                var library = new hw_62.Library();
                library.Show();
                const string insert = "insert into Students values (4, 'Петр', 'Сидоров', 'П-23')";
                // Answering No shows only the confirmation box and changes nothing.
                Assert.Single(Execute(library, insert, DialogResult.No));
                Assert.Equal(new[] { "После нажатия кнопки 'Да' отмена изменений станет невоможна.\nПодтвердите запрос.",
                    "Было добавлено следующее число записей 1" }, Execute(library, insert, DialogResult.Yes, DialogResult.OK));
                Assert.Equal("Было обновлено следующее число записей 2",
                    Execute(library, "update Students set Grp = 'П-31' where Grp = 'П-21'", DialogResult.Yes, DialogResult.OK)[1]);
                // Declined, so student 1 stays.
                Execute(library, "delete from Students where Id = 1", DialogResult.No);
                Assert.Equal("Было удалено следующее число записей 1",
                    Execute(library, "delete from Students where Id = 2", DialogResult.Yes, DialogResult.OK)[1]);
                Execute(library, "select * from Students");
                // Student 1 has a new group, 2 is deleted, 3 is untouched and 4 has been inserted.
                Assert.Equal(new[] { "1|Иван|Петров|П-31", "3|Олег|Кузнецов|П-22", "4|Петр|Сидоров|П-23" }, Shown(library));
                library.Close();
            });
        }

        [Fact]
        public void LibraryReportsUnknownQueriesAndDatabaseErrors()
        {
            InCopyOfLibrary(() =>
            {
                var library = new hw_62.Library();
                library.Show();
                // drop is refused with a single box and no confirmation.
                Assert.Equal(new[] { "Непонятный запрос!" }, Execute(library, "drop table Books", DialogResult.OK));
                // The database's error text is shown in the message box.
                Assert.Contains("no such table: Readers", Execute(library, "select * from Readers", DialogResult.OK).Single());
                // Neither query changed the students shown in the grid.
                Assert.Equal(Students, string.Join(" ", Shown(library)));
                library.Close();
            });
        }

        [Fact]
        public void SchemeShowsEveryTableAndItsRelations()
        {
            InCopyOfLibrary(() =>
            {
                var scheme = new hw_63.SchemeOfData();
                scheme.Show();
                // The form's grid array may hold null slots, which are skipped.
                DataGrid[] grids = Gui.Get<DataGrid[]>(scheme, "datagrid").Where(g => g != null).ToArray();
                // One grid per table, in name order, each captioned with its table's name.
                Assert.Equal(new[] { "Books", "S_Cards", "Students" }, grids.Select(g => g.CaptionText));
                Assert.All(grids, g => Assert.Equal(g.CaptionText, ((DataTable)g.DataSource).TableName));
                Assert.All(grids, g => Assert.True(g.ReadOnly));
                Assert.Equal(4, ((DataTable)grids[1].DataSource).Rows.Count);
                Assert.Equal(Students, string.Join(" ", Rows((DataTable)grids[2].DataSource)));
                DataSet dataset = Gui.Get<DataSet>(scheme, "dataset");
                // Two relations link S_Cards to Books and to Students by id; they are sorted so
                // their order in the DataSet does not matter.
                Assert.Equal(new[] { "Books.Id -> S_Cards.Id_Book", "Students.Id -> S_Cards.Id_Student" },
                    dataset.Relations.Cast<DataRelation>().Select(r => r.ParentTable.TableName + "." + r.ParentColumns.Single().ColumnName
                        + " -> " + r.ChildTable.TableName + "." + r.ChildColumns.Single().ColumnName).OrderBy(r => r));
                scheme.Close();
            });
        }
    }
}
