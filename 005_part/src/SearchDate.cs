/*
 * Searches a directory tree for files whose names match a wildcard mask and whose last-write time
 * lies between two dates, and writes a report to a log file. MainSearchDate reads the path, mask
 * and dates from the console, turns the mask into an anchored, case-insensitive regex, and opens
 * the log. It then hands the regex, dates and writer to the recursive FindFiles. FindFiles returns
 * a count of mask-matching files, which is written to the log and the console once the writer is
 * closed.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;

class SearchDate
{
    public void MainSearchDate()
    {
        Console.Write("Введите путь к каталогу: ");
        string path = Console.ReadLine();
        Console.Write("Введите маску для фалов: ");
        string strMask = Console.ReadLine();
        Console.Write("Введите начальную дату модификации файла: ");
        DateTime startDate;
        try
        {
            // Text that fails to parse as a date, an empty line included, lands in the catch and
            // becomes the current time.
            startDate = Convert.ToDateTime(Console.ReadLine());
        }
        catch
        {
            Console.WriteLine("Ошибка ввода, используем текущую дату");
            startDate = DateTime.Now;
        }
        Console.Write("Введите конечную дату модификации файла: ");
        DateTime finishDate;
        try
        {
            finishDate = Convert.ToDateTime(Console.ReadLine());
        }
        catch
        {
            Console.WriteLine("Ошибка ввода, используем текущую дату");
            finishDate = DateTime.Now;
        }
        DirectoryInfo dirinfo = new DirectoryInfo(path);

        if (!dirinfo.Exists)
        {
            Console.WriteLine("Некорректный путь!!!");
        }
        else
        {
            // The mask is escaped first, so that only '?' and '*' keep a meaning; doing it after
            // them would also escape the dots they turn into. Example: "*.txt" becomes "^.*\.txt$".
            strMask = Regex.Escape(strMask);
            strMask = strMask.Replace(@"\?", ".");
            strMask = strMask.Replace(@"\*", ".*");
            strMask = "^" + strMask + "$";
            Regex regMask = new Regex(strMask, RegexOptions.IgnoreCase);
            // FileMode.Create empties any earlier log; the relative name resolves against the
            // working directory.
            FileStream fs = new FileStream("searchdate.log", FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine("Задание");
            sw.WriteLine("Создать программу, которая ищет в указанном каталоге файлы, удовлетворяющие заданной маске, и дата последней модификации которых находится в указанном диапазоне.");
            sw.WriteLine("Поиск производится как в указанном каталоге, так и в его подкаталогах.");
            sw.WriteLine("Результаты поиска сбрасываются в файл отчета.");
            sw.WriteLine();
            sw.WriteLine("--------Найденные файлы-------");
            sw.WriteLine();
            ulong count = FindFiles(dirinfo, regMask, startDate, finishDate, sw);
            sw.WriteLine("Всего обработано файлов: " + count);
            sw.Close();
            Console.WriteLine("Всего обработано файлов: {0}.", count);
        }
    }
// Рекурсивный метод для обработки каталога и всех его подкаталогов
    private ulong FindFiles(DirectoryInfo dirinfo, Regex regMask, DateTime std, DateTime fd, StreamWriter sw)
    {
        string write;
        // Счётчик для обработанных файлов
        ulong sum = 0;
        DateTime fileDate;
        // Получаем массив файлов из текущего каталога
        FileInfo[] files = null;
        try
        {
            files = dirinfo.GetFiles();
        }
        catch
        {
            // A directory whose files can't be listed adds 0 to the total and leaves nothing in
            // the log.
            return sum;
        }
        // Циклическая обработка
        foreach (FileInfo file in files)
        {
            if (regMask.IsMatch(file.Name))
            {
                // The counter rises before the date test, so totals include matching files outside
                // the date range.
                sum++;
                fileDate = file.LastWriteTime;
                // Both bounds are exclusive, and a start date later than the end date logs
                // nothing.
                if ((fileDate > std) && (fileDate < fd))
                {
                    sw.WriteLine("Каталог: {0}", dirinfo.FullName);
                    // With a.txt, b.log and c.txt under mask "*.txt", c.txt is numbered 2 even if
                    // a.txt falls outside the dates.
                    write = sum + ". " + file.Name + ", изменен: " + fileDate;
                    sw.WriteLine(write);
                }
            }   //end if
        } // end foreach
        sw.WriteLine();
        // This runs before subdirectory totals are added, so it counts only this directory's
        // files.
        write = "Количество обработанных файлов в каталоге " + dirinfo.FullName + " - " + sum;
        sw.WriteLine(write);
        // Получаем массив подкаталогов из текущего каталога
        DirectoryInfo[] dirs = dirinfo.GetDirectories();
        foreach (DirectoryInfo dir in dirs)
        {
            // Each subtree's count is added, so the caller gets the total for the whole tree.
            sum += FindFiles(dir, regMask, std, fd, sw);
            sw.WriteLine();
        } // end foreach
        return sum;
    }
}
