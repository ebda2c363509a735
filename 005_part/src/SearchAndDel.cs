using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections;

/// <summary>
/// Lists files and folders matching a mask, then deletes all of them, one by its list number, or a
/// numbered range.
/// </summary>
class SearchAndDel
{
    public void MainSearchAndDel()
    {
        string path, strMask;
        ArrayList foundlist = new ArrayList();

        Console.Write("Введите путь к диску: ");
        path = Console.ReadLine();
        Console.Write("Введите маску для файлов и каталогов: ");
        strMask = Console.ReadLine();
        DirectoryInfo dirinfo = new DirectoryInfo(path);

        // Проверка корректности задания пути
        if (!dirinfo.Exists)
        {
            Console.WriteLine("Некорректный путь!!!");
        }
        else
        {
            // Подготока маски: всё, кроме '?' и '*', совпадает буквально
            strMask = Regex.Escape(strMask);
            strMask = strMask.Replace(@"\?", ".");
            strMask = strMask.Replace(@"\*", ".*");
            strMask = "^" + strMask + "$";
            // Формирование регулярного выражения для фильтрации файлов и каталогов
            Regex regMask = new Regex(strMask, RegexOptions.IgnoreCase);
            // Поиск с заданной маской, начиная с указанного каталога
            uint count = FindFilesDirs(dirinfo, regMask, 0, foundlist);
            // Вывод результата
            Console.WriteLine("Всего обработано файлов: {0}.\n", count);
            // Организация выбора
            Choice(dirinfo, regMask, 0, foundlist);
            Console.WriteLine("Результат:\n");
            // The list is cleared and rebuilt so the final listing shows only what survived
            // deletion.
            foundlist.Clear();
            count = FindFilesDirs(dirinfo, regMask, 0, foundlist);

            if (count == 0) Console.WriteLine("Поиск не дал результатов!\n");
            else Console.WriteLine();

        } //end else
    }


    // Рекурсивный метод для обработки каталога и всех его подкаталогов
    private uint FindFilesDirs(DirectoryInfo dirinfo, Regex regMask, uint count, ArrayList alist)
    {
        // count is the number already listed before this call, so sum - count is the number this
        // call added and sum is the next display number.
        uint sum = count;
        // Получаем массив файлов из текущего каталога
        FileInfo[] files = null;
        try
        {
            files = dirinfo.GetFiles();
        }
        catch
        {
            return sum - count;
        }
        //Обработка файлов
        foreach (FileInfo file in files)
        {
            if (regMask.IsMatch(file.Name))
            {
                sum++;
                alist.Add(dirinfo.FullName + "\\" + file.Name);
                // sum - 1 is the index of the entry just added, only while the list started empty
                // and count matches its length.
                Console.WriteLine(sum + " " + alist[(int)sum - 1]);
            }
        } // end foreach
        // Получаем массив подкаталогов из текущего каталога
        DirectoryInfo[] dirs = dirinfo.GetDirectories();
        //Обработка каталогов
        foreach (DirectoryInfo dir in dirs)
        {
            // A matching folder is listed and then still searched, so its matching contents appear
            // as separate entries too.
            if (regMask.IsMatch(dir.Name))
            {
                sum++;
                alist.Add(dir.FullName);
                Console.WriteLine(sum + " " + alist[(int)sum - 1]);
            }
            // Passing sum keeps numbering continuous across recursion; the return value is only
            // the child's own additions.
            sum += FindFilesDirs(dir, regMask, sum, alist);
        } // end foreach

        return sum - count;
    } //end FindFilesDirs


    // Рекурсивный метод для удаления файлов и каталогов
    private uint DelFilesDirs(DirectoryInfo dirinfo, Regex regMask, uint count)
    {
        uint sum = count;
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
        //Обработка файлов
        foreach (FileInfo file in files)
        {
            if (regMask.IsMatch(file.Name))
            {
                sum++;
                // A delete failure throws out of the whole pass; folders processed earlier stay
                // deleted.
                file.Delete();
            }
        } // end foreach
        // Получаем массив подкаталогов из текущего каталога
        DirectoryInfo[] dirs = dirinfo.GetDirectories();
        //Обработка каталогов
        foreach (DirectoryInfo dir in dirs)
        {
            if (regMask.IsMatch(dir.Name))
            {
                sum++;
                // A matching folder is emptied first because DirectoryInfo.Delete() without
                // arguments requires an empty folder.
                sum += DelFiles(dir, sum);
                dir.Delete();
            }
            else
                sum += DelFilesDirs(dir, regMask, count);
        } // end foreach
        return sum - count;
    } //end DelFilesDirs


    // Рекурсивный метод для удаления файлов
    private uint DelFiles(DirectoryInfo dirinfo, uint count)
    {
        // Deletes every file and subfolder below dirinfo regardless of the mask, printing each
        // file path.
        uint sum = count;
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
        //Обработка файлов
        foreach (FileInfo file in files)
        {
            sum++;
            Console.WriteLine(file.FullName);
            file.Delete();
        } // end foreach
        // Получаем массив подкаталогов из текущего каталога
        DirectoryInfo[] dirs = dirinfo.GetDirectories();
        //Обработка каталогов
        foreach (DirectoryInfo dir in dirs)
        {
            sum++;
            sum += DelFiles(dir, sum);
            // The subfolder is deleted only after the recursive call has emptied it.
            dir.Delete();
        } // end foreach
        return sum;
    } // end DelFiles


    // Метод для удаления выбранного под номером
    private bool DelChoice(ArrayList alist, uint choice)
    {
        if ((choice >= 1) && (choice <= alist.Count))
        {
            // The entry is tried as a folder first, then as a file, since the list stores both as
            // plain paths.
            DirectoryInfo dirinfo = new DirectoryInfo(alist[(int)choice - 1].ToString());

            if (!dirinfo.Exists)
            {
                // An entry can already be gone when an earlier deletion removed its parent folder.
                FileInfo fileinfo = new FileInfo(alist[(int)choice - 1].ToString());
                if (fileinfo.Exists)
                {
                    fileinfo.Delete();
                    return true;
                }
                else
                {
                    Console.WriteLine(alist[(int)choice - 1].ToString() + " не найден!");
                    return false;
                }
            }
            else
            {
                // The folder is emptied before Delete(), which fails on a non-empty folder.
                DelFiles(dirinfo, 0);
                dirinfo.Delete();
                return true;
            }
        }
        else
        {
            Console.WriteLine("Вы ввели недопустимое зачение.");
            return false;
        }
    } //end DelChoice

    // Метод для удаления диапазона файлов и каталогов
    private bool DelDiapason(ArrayList alist, uint start, uint finish)
    {
        // Numbers are 1-based; deleting runs ascending over start..finish, e.g. 2..4 calls
        // DelChoice for 2, 3 and 4. A range that starts at 0 or ends before it starts is refused.
        uint count = (uint)alist.Count;

        if ((start >= 1) && (start <= count) && (finish >= start) && (finish <= count))
        {
            for (uint i = 0; i < count; i++)
            {
                if (i >= start - 1 && i <= finish - 1)
                {
                    // Entries below a folder already deleted in this range print "not found" and
                    // are skipped instead of failing.
                    DelChoice(alist, i + 1);
                }
            }
            return true;
        }
        else
        {
            Console.WriteLine("Вы ввели недопустимые зачения.");
            return false;
        }
    } //end DelDiapason

    private int Menu()
    {
        int choice = 0;
        Console.Write("Ваши дальнейшие действия:\n");
        Console.Write("Удалить все найденное                - нажмите 1\n");
        Console.Write("Удалить указанный файл (каталог)     - нажмите 2\n");
        Console.Write("Удалить диапазон файлов (каталогов)  - нажмите 3\n");
        Console.Write("Выход                                - нажмите 4\n\n");
        // Non-numeric input leaves choice at 0, which reaches the default case.
        int.TryParse(Console.ReadLine(), out choice);
        Console.Write("\n");
        return choice;
    }

    /// <summary>
    /// Runs the delete menu until an action succeeds or 4 is chosen; a failed single or range
    /// delete shows the menu again.
    /// </summary>
    private void Choice(DirectoryInfo dirinfo, Regex regMask, uint count, ArrayList alist)
    {
        uint start = 0;
        uint finish = 0;
        bool quit = false;

        while (!quit)
        {
            switch (Menu())
            {
                case 1:
                    try
                    {
                        // A file or folder that can't be deleted is reported by message, and the
                        // menu repeats.
                        DelFilesDirs(dirinfo, regMask, count);
                        quit = true;
                        if (quit) Console.WriteLine("Удаление произведено!\n");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    break;

                case 2:
                    start = 0;
                    finish = 0;
                    Console.Write("Удалить файл (каталог) под номером - ");
                    try
                    {
                        // Negative or non-numeric input throws, is reported by message, and the
                        // menu repeats.
                        start = Convert.ToUInt32(Console.ReadLine());
                        quit = DelChoice(alist, start);
                        if (quit) Console.WriteLine("Удаление произведено!\n");
                        else Console.WriteLine("Удаление не произведено!\n");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    break;

                case 3:
                    start = 0;
                    finish = 0;
                    try
                    {
                        Console.Write("Удалить файлы (каталоги):\nначало диапазона - ");
                        start = Convert.ToUInt32(Console.ReadLine());
                        Console.Write("конец диапазона - ");
                        finish = Convert.ToUInt32(Console.ReadLine());
                        quit = DelDiapason(alist, start, finish);
                        if (quit) Console.WriteLine("Удаление произведено!\n");
                        else Console.WriteLine("Удаление не произведено!\n");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    break;

                case 4:
                    quit = true;
                    break;

                default:
                    Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n");
                    break;
            }
        }
    } //end Choice
}
