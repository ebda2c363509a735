using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;

/// <summary>
/// Replaces text in every file under a folder whose name matches the mask.
/// </summary>
class SearchText
{
    // A file without a byte order mark is read and written in the system's code page, and one
    // with a mark in the encoding that the mark names. Where the system's code page is UTF-8 (as
    // under Mono), Encoding.Default would write a mark, so a UTF-8 encoding without one is used.
    static readonly Encoding FileEncoding = Encoding.Default.CodePage == 65001 ? new UTF8Encoding(false) : Encoding.Default;

    public void MainSearchText()
    {
        Console.Write("Введите путь к каталогу: ");
        string path = Console.ReadLine();
        Console.Write("Введите маску для фалов: ");
        string strMask = Console.ReadLine();
        Console.Write("Введите текст для поиска: ");
        string strText = Console.ReadLine();
        Console.Write("Введите текст для замены: ");
        string replaceText = Console.ReadLine();
        DirectoryInfo dirinfo = new DirectoryInfo(path);

        if (!dirinfo.Exists)
        {
            Console.WriteLine("Некорректный путь!!!");
        }
        else
        {
            // Формирование регулярного выражения для фильтрации фалов
            strMask = Regex.Escape(strMask);
            strMask = strMask.Replace(@"\?", ".");
            strMask = strMask.Replace(@"\*", ".*");
            strMask = "^" + strMask + "$";
            Regex regMask = new Regex(strMask, RegexOptions.IgnoreCase);
            // Пересоздание регулярного выражения для поиска с точным совпадением искомой строки
            Regex regText = new Regex(Regex.Escape(strText));
            // Поиск с заданной маской, начиная с указанного каталога
            ulong count = FindFiles(dirinfo, regText, regMask, strText, replaceText);
            // Вывод результата
            Console.WriteLine("Всего обработано файлов: {0}.\n", count);
        }
    }

    // Рекурсивный метод для обработки каталога и всех его подкаталогов
    private ulong FindFiles(DirectoryInfo dirinfo, Regex regText, Regex regMask, string Stext, string Rtext)
    {
        string text;
        Encoding encoding;
        StreamReader sr = null;
        StreamWriter sw = null;
        MatchCollection mc = null;
        // Счётчик для обработанных файлов
        ulong sum = 0;
        // Получаем массив файлов из текущего каталога
        FileInfo[] files = null;
        try
        {
            files = dirinfo.GetFiles();
        }
        catch
        {
            return sum;
        }
        // Циклическая обработка
        foreach (FileInfo file in files)
        {
            // Производится включебно для файлов удовлетворяющих маске
            if (regMask.IsMatch(file.Name))
            {
                // Подсчёт
                sum++;
                // Чтение содержимого файла в строку
                sr = new StreamReader(dirinfo.FullName + "\\" + file.Name, FileEncoding);
                // The file is read in full and closed before any rewrite, so the same path can be
                // reopened for writing. Its encoding is kept to write it back in.
                text = sr.ReadToEnd();
                encoding = sr.CurrentEncoding;
                sr.Close();
                // Поиск совпадения с искомой строкой
                mc = regText.Matches(text);
                // Только при условии, что есть совпадения; пустой текст для поиска не заменяется
                if (mc.Count > 0 && Stext.Length > 0)
                {
                    // Заменяем искомую строку на новую
                    text = text.Replace(Stext, Rtext);
                    // Заменяем старую версию файла на новую
                    sw = new StreamWriter(dirinfo.FullName + "\\" + file.Name, false, encoding);
                    sw.Write(text);
                    sw.Close();
                }
            }   //end if
        } // end foreach
        // Получаем массив подкаталогов из текущего каталога
        DirectoryInfo[] dirs = dirinfo.GetDirectories();
        foreach (DirectoryInfo dir in dirs)
        {
            sum += FindFiles(dir, regText, regMask, Stext, Rtext);
        } // end foreach

        return sum;
    }
}
