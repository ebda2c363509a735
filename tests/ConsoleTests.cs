/*
 * Runs each console exercise through Gui.Run with the given input lines and checks the printed
 * text. The checks cover menus repeated after bad choices, drawn figures, the string and array
 * jobs, the card game, the employee list, and the file jobs over throw-away folders. Count and
 * Numbers pull occurrence counts and tab-separated integers out of the output. Cards turns a dealt
 * hand back into points, and Tree and Left build and list a temporary folder tree. Some runs pass
 * a function instead of fixed lines; it looks at the text printed so far and picks the line to
 * type for that prompt.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Jobs 1-16: the console programs, with lines typed at them.
    public class ConsoleTests
    {
        /// <summary>
        /// Counts literal, non-overlapping occurrences; Regex.Escape keeps characters such as '.'
        /// or '*' in part from acting as a pattern.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        // The whole numbers of the line after the one that starts with title.
        static int[] Numbers(string output, string title, int lines = 1)
        {
            string[] all = output.Split('\n');
            // FindLastIndex takes the last line containing the title, so a later reprint of the
            // same table wins. When no line matches, -1 + 1 gives 0 and reading starts at the
            // first line.
            int at = Array.FindLastIndex(all, l => l.Contains(title)) + 1;
            // Each taken line is split on tabs, with the empty pieces between doubled tabs
            // dropped, and every piece must parse as an int; with lines = 3 a three-row matrix
            // comes back flattened row by row.
            return all.Skip(at).Take(lines).SelectMany(l => l.Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(int.Parse).ToArray();
        }

        [Theory]
        [InlineData("001_part.exe", "9", "4")]
        [InlineData("002_CSharpApplication.exe", "9", "5")]
        [InlineData("003_part.exe", "9", "3")]
        [InlineData("004_part.exe", "9", "5")]
        [InlineData("005_part.exe", "9", "4")]
        [InlineData("002_CSharpApplication.exe", "abc", "5")]
        [InlineData("004_part.exe", "abc", "5")]
        [InlineData("005_part.exe", "abc", "4")]
        public void UnknownMenuChoiceShowsTheMenuAgain(string exe, string choice, string quit)
        {
            // The menu must be printed exactly twice: once at the start and once after the
            // complaint about the choice.
            string output = Gui.Run(exe, choice, quit, "");
            Assert.Contains("Ваш выбор не понятен. Пожалуйста, повторите.", output);
            Assert.Equal(2, Count(output, "Меню:"));
        }

        [Fact]
        public void Figures()
        {
            // For the rectangle, 3 and 4 are its two sides and the final 4 quits. The triangle and
            // the rhombus take a single size, 3, and every row is padded with spaces to width 6.
            Assert.Contains("Прямоугольник\n****\n****\n****\n", Gui.Run("001_part.exe", "1", "3", "4", "4"));
            Assert.Contains("Треугольник\n  *   \n ***  \n***** \n", Gui.Run("001_part.exe", "2", "3", "4"));
            Assert.Contains("Ромб\n  *   \n ***  \n***** \n ***  \n  *   \n      \n", Gui.Run("001_part.exe", "3", "3", "4"));
        }

        [Fact]
        public void TextAsFigureSizePrintsTheErrorAndReturnsToTheMenu()
        {
            // The rectangle (choice 1) and the triangle (choice 2) both get text as a size, so the
            // error is printed twice and the menu three times before 4 quits.
            string output = Gui.Run("001_part.exe", "1", "abc", "2", "x", "4");
            // The expected text is taken from Convert.ToInt32 itself, so it matches whatever
            // language the runtime messages use.
            string message = Assert.Throws<FormatException>(() => Convert.ToInt32("abc")).Message;
            Assert.Equal(2, Count(output, "= " + message + "\n"));
            Assert.Equal(3, Count(output, "Меню:"));
            // Stars followed by a space or a line end are removed first. Any star still left, as
            // in a drawn row such as "**", means a figure was printed.
            Assert.DoesNotContain("*", output.Replace("*\n", "").Replace("* ", ""));
        }

        [Fact]
        public void Palindrome()
        {
            // The phrase reads the same backwards only once case and spaces are ignored, so a
            // plain reverse comparison would not pass it.
            Assert.Contains("Строка является палиндромом.", Gui.Run("002_CSharpApplication.exe", "1", "А роза упала на лапу Азора", "5"));
            Assert.Contains("Строка не является палиндромом.", Gui.Run("002_CSharpApplication.exe", "1", "Мама мыла раму", "5"));
        }

        [Fact]
        public void SubstringReplacementAsksAgainAfterAnEmptySubstring()
        {
            Assert.Contains("Результат замены.\nпапа мыла раму\n",
                Gui.Run("002_CSharpApplication.exe", "2", "мама мыла раму", "ма", "па", "5"));
            string output = Gui.Run("002_CSharpApplication.exe", "2", "текст", "", "x", "абв", "б", "г", "5");
            Assert.Equal(1, Count(output, "Попробуйте снова!!!"));
            Assert.Contains("Результат замены.\nагв\n", output);
        }

        [Fact]
        public void ArrayIsFilledAndSortedAfterZeroAndTextAreAskedAgain()
        {
            // 7 is the accepted size, so seven numbers are expected in each line, and 5 quits.
            string output = Gui.Run("002_CSharpApplication.exe", "3", "0", "abc", "7", "5");
            Assert.Equal(1, Count(output, "Попробуйте снова!!!"));
            int[] first = Numbers(output, "Первоначальный массив:"), sorted = Numbers(output, "Отсортированный массив:");
            Assert.Equal(7, first.Length);
            Assert.All(first, n => Assert.InRange(n, -500, 499));
            // The sorted line must be the first line in ascending order with duplicates kept.
            Assert.Equal(first.OrderBy(n => n), sorted);
        }

        // With 300 columns of 2 rows some sums are all but sure to be equal; each column must
        // still be there once.
        [Theory]
        [InlineData(3, 4)]
        [InlineData(2, 300)]
        public void MatrixColumnsAreOrderedBySum(int rows, int columns)
        {
            string output = Gui.Run("002_CSharpApplication.exe", "4", rows.ToString(), columns.ToString(), "5");
            int[] first = Numbers(output, "Первоначальный массив:", rows), sums = Numbers(output, "Сумма элементов столбцов:");
            int[] sorted = Numbers(output, "Отсортированный массив:", rows);
            // Numbers returns the matrix flattened row by row, so element (r, c) sits at
            // r*columns+c; in a 3x4 matrix, row 2, column 1 is index 9.
            Func<int[], int, int[]> column = (m, c) => Enumerable.Range(0, rows).Select(r => m[r * columns + c]).ToArray();
            Assert.Equal(Enumerable.Range(0, columns).Select(c => column(first, c).Sum()), sums);
            // The column sums only have to end up ascending. Equal sums may come in either order,
            // which is why the next check compares whole columns as a multiset.
            Assert.Equal(sums.OrderBy(s => s), Enumerable.Range(0, columns).Select(c => column(sorted, c).Sum()));
            // Each column becomes a comma-joined string and the strings are sorted, so the sorted
            // matrix must be a reordering of whole columns, with none lost, duplicated or altered.
            Func<int[], IEnumerable<string>> all = m => Enumerable.Range(0, columns).Select(c => string.Join(",", column(m, c))).OrderBy(c => c);
            Assert.Equal(all(first), all(sorted));
        }

        [Fact]
        public void PontoonRules()
        {
            string output = Gui.Run("003_part.exe", "1", "3");
            Assert.Contains("Правила игры", output);
            Assert.Contains("Туз\t\t11", output);
        }

        /// <summary>
        /// Points for each card face as it is printed in a hand. Every face that Cards finds must
        /// be a key here, or the indexer throws KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<string, int> Points = new Dictionary<string, int>
        {
            ["6"] = 6, ["7"] = 7, ["8"] = 8, ["9"] = 9, ["10"] = 10, ["В"] = 2, ["Д"] = 3, ["К"] = 4, ["Т"] = 11,
        };

        // The points of the cards drawn between two titles of the last deal.
        static int[] Cards(string deal, string from, string to)
        {
            // LastIndexOf restricts the count to the final deal when ties forced redeals; the
            // slice runs from there to the next occurrence of to.
            int start = deal.LastIndexOf(from);
            string part = deal.Substring(start, deal.IndexOf(to, start) - start);
            // A card is recognised as "*" and two spaces, then its face, then a space.
            return Regex.Matches(part, @"\*  (\S+) ").Cast<Match>().Select(m => Points[m.Groups[1].Value]).ToArray();
        }

        [Theory]
        [InlineData("2")]
        [InlineData("1")]
        public void PontoonGame(string choice)
        {
            // At the take-or-pass prompt it answers with choice. At the prompt ending in "нажмите
            // 3" and a blank line, it answers 3 if the player's cards have been printed and 2
            // otherwise.
            string output = Gui.Run("003_part.exe", shown =>
                shown.EndsWith("Передать ход другому игроку\t - нажмите 2\n") ? choice : shown.EndsWith("нажмите 3\n\n") ? (shown.Contains("Ваши карты") ? "3" : "2") : null);
            int[] player = Cards(output, "Ваши карты", "Карты другого игрока");
            int[] other = Cards(output, "Карты другого игрока", "Набранные вами очки");
            // Passing at once leaves the two starting cards. Always taking gives five cards, the
            // most allowed, and that is the only case that prints the maximum-cards note.
            Assert.Equal(choice == "2" ? 2 : 5, player.Length);
            Assert.Equal(choice == "1", output.Contains("Вы взяли максимальное количество карт."));
            int mine = player.Sum(), theirs = other.Sum();
            Assert.Contains("Набранные вами очки: " + mine + "\n", output);
            Assert.Contains("Набранные соперником очки: " + theirs + "\n", output);
            // The other player may draw again only while the total is at most 16: every prefix
            // from two cards up to the one before the last must sum to 16 or less.
            for (int k = 2; k < other.Length; k++) Assert.True(other.Take(k).Sum() <= 16);
            // The other player stops on a total above 16, or at five cards.
            Assert.True(other.Length == 5 || theirs > 16);
            string verdict = output.Substring(output.LastIndexOf("Набранные соперником очки"));
            // Loss means going over 21, or both staying at 21 or less with fewer points. For
            // example, 18 against 20 loses and 23 against 25 loses, while 18 against 23 wins.
            Assert.Contains(mine > 21 || (theirs < 22 && mine < theirs) ? "Вы проиграли." : "Вы выиграли.", verdict);
            // A tie redeals: every earlier deal ended in "Розыгрыш".
            Assert.Equal(Count(output, "Ваши карты") - 1, Count(output, "Розыгрыш. Пересдача карт."));
        }

        const string Firm = "004_part.exe";
        /// <summary>
        /// Adds an employee aged 30 with 5 years of service. The first position typed is not in the
        /// list and is refused before the second one is taken.
        /// </summary>
        static readonly string[] AddIvan = { "1", "Иван", "Иванов", "30", "5", "Слесарь", "Аналитик" };

        [Fact]
        public void AddAnEmployeeWithAPositionFromTheList()
        {
            // After the add, 4 prints the firm and 5 quits; the single refusal is the position
            // that is not in the list.
            string output = Gui.Run(Firm, AddIvan.Concat(new[] { "4", "5", "" }).ToArray());
            Assert.Equal(1, Count(output, "Некорректный ввод. Пожалуйста, повторите."));
            Assert.Contains("Имя:\t\tИван\nФамилия:\tИванов\nВозраст:\t30\nСтаж работы:\t5\nДолжность:\tАналитик\n", output);

            // An age or years of service that is not a number is asked for again.
            output = Gui.Run(Firm, "1", "Иван", "Иванов", "abc", "30", "-1", "5", "Аналитик", "4", "5", "");
            // The two refusals are the text typed as age and the negative years of service.
            Assert.Equal(2, Count(output, "Некорректный ввод. Пожалуйста, повторите."));
            Assert.Contains("Имя:\t\tИван\nФамилия:\tИванов\nВозраст:\t30\nСтаж работы:\t5\nДолжность:\tАналитик\n", output);
        }

        [Fact]
        public void DeleteAnEmployeeOnlyAfterConfirmation()
        {
            // Option 2 deletes by name, surname and age, and "1" confirms. Only the added employee
            // disappears from the last listing; the firm's original employee stays.
            string output = Gui.Run(Firm, AddIvan.Concat(new[] { "2", "Иван", "Иванов", "30", "1", "4", "5", "" }).ToArray());
            string list = output.Substring(output.LastIndexOf("Название фирмы"));
            Assert.DoesNotContain("Иванов", list);
            Assert.Contains("Сидоров", list);

            // Answering 0 instead of 1 leaves the employee in the final listing, and the not-found
            // message is printed.
            output = Gui.Run(Firm, "2", "Петр", "Сидоров", "25", "0", "4", "5", "");
            Assert.Contains("Информация для удаления не найдена!", output);
            Assert.Contains("Сидоров", output.Substring(output.LastIndexOf("Название фирмы")));
        }

        [Fact]
        public void ComparePositions()
        {
            // Three comparisons: the added employee against the original one, which gives
            // different positions; the original against itself, which gives the same; and, after a
            // non-numeric age is refused, an unknown employee, which is reported as not found.
            string output = Gui.Run(Firm, AddIvan.Concat(new[] {
                "3", "Петр", "Сидоров", "25", "Иван", "Иванов", "30",
                "3", "Петр", "Сидоров", "25", "Петр", "Сидоров", "25",
                "3", "Петр", "Сидоров", "x", "25", "Олег", "Олегов", "40", "5", "" }).ToArray());
            Assert.Contains("Некорректный ввод. Пожалуйста, повторите.", output);
            Assert.Contains("Сотрудники занимают разные должности.", output);
            Assert.Contains("Сотрудники занимают одинаковые должности.", output);
            Assert.Contains("Сотрудник Олег Олегов 40 не найден.", output);
        }

        [Fact]
        public void PrintTheFirm()
        {
            string output = Gui.Run(Firm, "4", "5", "");
            // The firm starts with a fixed name, a fixed address and one employee; each field is
            // checked in the tab layout the program prints.
            Assert.Contains("Название фирмы: Программист+\nАдрес: Страна, город Примерный, улица Образцовая 1\n", output);
            Assert.Contains("Имя:\t\tПетр\nФамилия:\tСидоров\nВозраст:\t25\nСтаж работы:\t3\nДолжность:\tПрограммист\n", output);
        }

        /// <summary>
        /// Creates files at the given relative paths in a fresh folder from Gui.Folder, making
        /// subfolders as needed. Each file holds "old text old" so the replace job has text to
        /// change.
        /// </summary>
        static string Tree(params string[] files)
        {
            string folder = Gui.Folder();
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                File.WriteAllText(Path.Combine(folder, file), "old text old");
            }
            return folder;
        }

        [Fact]
        public void SearchByMaskAndDateWritesTheLog()
        {
            string folder = Tree("new.txt", "old.txt", "other.log", "sub/deep.TXT");
            // Only old.txt is backdated, far before the searched range, so it must be left out of
            // the log while the other .txt files are written to it.
            File.SetLastWriteTime(Path.Combine(folder, "old.txt"), new DateTime(2000, 1, 1));
            // The range runs from ten days back to tomorrow, in yyyy-MM-dd form, so files written
            // just now fall inside it.
            string from = DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd"), to = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            // Enter after the total comes as "\r" and "\n" from a Windows console.
            string output = Gui.Run("005_part.exe", Gui.Typed("1", folder, "*.txt", from, to, "\r", "4"), folder);
            // Three files match *.txt: new.txt, old.txt and sub/deep.TXT. So the mask ignores case
            // and reaches subfolders, and the total counts files outside the dates too.
            Assert.Contains("Всего обработано файлов: 3.", output);
            Assert.DoesNotContain("Ваш выбор не понятен", output);
            // The log is expected inside the searched folder as searchdate.log.
            string log = File.ReadAllText(Path.Combine(folder, "searchdate.log"));
            Assert.Contains("new.txt, изменен:", log);
            Assert.Contains("deep.TXT, изменен:", log);
            Assert.DoesNotContain("old.txt", log);
            Assert.DoesNotContain("other.log", log);
            Assert.Contains("Всего обработано файлов: 3", log);
        }

        [Fact]
        public void SearchByMaskAndReplace()
        {
            string folder = Tree("a.txt", "b.log", "sub/c.txt");
            // A file keeps its encoding; one with the text in other letters only is not rewritten.
            File.WriteAllText(Path.Combine(folder, "u.txt"), "old text old", Encoding.Unicode);
            string other = Path.Combine(folder, "other.txt");
            File.WriteAllText(other, "Old Text");
            File.SetLastWriteTime(other, new DateTime(2000, 1, 1));
            string output = Gui.Run("005_part.exe", "2", folder, "*.txt", "old", "new", "4");
            // The four .txt files are a, sub/c, u and other. other.txt is counted although the
            // search, matching case, changes nothing in it.
            Assert.Contains("Всего обработано файлов: 4.", output);
            // Bytes are compared so that a file written without a byte order mark must stay
            // without one.
            Assert.Equal(Encoding.ASCII.GetBytes("new text new"), File.ReadAllBytes(Path.Combine(folder, "a.txt")));
            Assert.Equal("new text new", File.ReadAllText(Path.Combine(folder, "sub/c.txt")));
            Assert.Equal("old text old", File.ReadAllText(Path.Combine(folder, "b.log")));
            Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("new text new")), File.ReadAllBytes(Path.Combine(folder, "u.txt")));
            // An unchanged last-write time shows that other.txt was not rewritten.
            Assert.Equal(new DateTime(2000, 1, 1), File.GetLastWriteTime(other));

            // An empty text to search for replaces nothing.
            output = Gui.Run("005_part.exe", "2", folder, "*.txt", "", "x", "4");
            Assert.Contains("Всего обработано файлов: 4.", output);
            Assert.Equal("new text new", File.ReadAllText(Path.Combine(folder, "a.txt")));
        }

        /// <summary>
        /// Two .tmp files, a folder named dir.tmp whose file goes with it, and entries that do not
        /// match.
        /// </summary>
        static readonly string[] ToDelete = { "a.tmp", "keep.txt", "dir.tmp/inner.txt", "other/b.tmp" };

        /// <summary>
        /// Every file and folder below folder, as paths relative to it and sorted; the +1 drops the
        /// separator after the folder.
        /// </summary>
        static string[] Left(string folder) => Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories)
            .Select(p => p.Substring(folder.Length + 1)).OrderBy(p => p).ToArray();

        [Fact]
        public void SearchByMaskAndDeleteAll()
        {
            string folder = Tree(ToDelete);
            // 3 starts the delete-by-mask job, 1 picks delete-all, and 4 quits.
            string output = Gui.Run("005_part.exe", "3", folder, "*.tmp", "1", "4");
            // Three matches: a.tmp, dir.tmp and other/b.tmp. Deleting dir.tmp takes inner.txt with
            // it, leaving keep.txt and the emptied other folder.
            Assert.Contains("Всего обработано файлов: 3.", output);
            Assert.Equal(new[] { "keep.txt", "other" }, Left(folder));
            Assert.Contains("Поиск не дал результатов!", output);

            // Only '?' and '*' of a mask stand for other characters.
            folder = Tree("a+.tmp", "aa.tmp");
            Gui.Run("005_part.exe", "3", folder, "a+.tmp", "1", "4");
            // Read as a regular expression, "a+.tmp" would also match aa.tmp; only the file named
            // literally is deleted.
            Assert.Equal(new[] { "aa.tmp" }, Left(folder));

            // A file that can't be deleted is reported, and the menu is shown again.
            string locked = Path.Combine(folder, "aa.tmp");
            // chattr +i marks the file immutable, so deleting it fails. The finally clears the
            // flag even when the run throws.
            Process.Start("chattr", "+i " + locked).WaitForExit();
            try { output = Gui.Run("005_part.exe", "3", folder, "*.tmp", "1", "4", "4"); }
            finally { Process.Start("chattr", "-i " + locked).WaitForExit(); }
            // The text is the runtime's message for a path it was refused access to.
            Assert.Contains("Access to the path", output);
            // The second 4 is typed because the menu returns after the failure.
            Assert.Equal(2, Count(output, "Ваши дальнейшие действия:"));
            Assert.Equal(new[] { "aa.tmp" }, Left(folder));
        }

        // The number the program listed a path under.
        static string Number(string shown, string path) =>
            Regex.Match(shown, @"(\d+) [^\n]*" + Regex.Escape(path) + "\n").Groups[1].Value;

        [Fact]
        public void SearchByMaskAndDeleteByNumberOrRange()
        {
            string folder = Tree(ToDelete);
            var typed = new Queue<string>(new[] { "3", folder, "*.tmp", "2" });
            // The queue types the fixed start. After that, the function answers the by-number
            // prompt with the number dir.tmp was listed under, and answers the menu with 4.
            string output = Gui.Run("005_part.exe", shown => typed.Count > 0 ? typed.Dequeue()
                : shown.EndsWith("под номером - ") ? Number(shown, "dir.tmp") : shown.EndsWith("нажмите 4\n\n") ? "4" : null);
            // Only dir.tmp and its inner.txt are gone.
            Assert.Equal(new[] { "a.tmp", "keep.txt", "other", "other/b.tmp" }, Left(folder));
            Assert.Contains("Удаление произведено!", output);

            // Text at the menu and a range that ends before it starts are refused.
            output = Gui.Run("005_part.exe", "3", folder, "*.tmp", "abc", "3", "1", "0", "4", "4");
            Assert.Contains("Ваш выбор не понятен. Пожалуйста, повторите.", output);
            Assert.Contains("Вы ввели недопустимые зачения.", output);
            Assert.Equal(new[] { "a.tmp", "keep.txt", "other", "other/b.tmp" }, Left(folder));

            output = Gui.Run("005_part.exe", "3", folder, "*.tmp", "3", "1", "2", "4");
            // With dir.tmp gone, two matches remain, and the range 1 to 2 deletes both.
            Assert.Contains("Всего обработано файлов: 2.", output);
            Assert.Equal(new[] { "keep.txt", "other" }, Left(folder));
            Assert.Contains("Поиск не дал результатов!", output);

            // A folder that does not exist is refused as a path.
            Assert.Contains("Некорректный путь!!!", Gui.Run("005_part.exe", "3", Path.Combine(folder, "missing"), "*.tmp", "4"));
        }
    }
}
