using System;

/// <summary>
/// Entry point: loops over the main menu until option 4 is chosen.
/// </summary>
class MainFun
{
    private static void Main()
    {
        bool quit = false;
        while (!quit)
        {
            switch (Menu())
            {
                case 1:
                    SearchDate firstTask = new SearchDate();
                    firstTask.MainSearchDate();
                    // Waits for Enter so the task 1 total stays visible before the menu is shown
                    // again; the whole line is read, so nothing of it is left for the menu.
                    Console.ReadLine();
                    break;

                case 2:
                    SearchText secondTask = new SearchText();
                    secondTask.MainSearchText();
                    break;

                case 3:
                    SearchAndDel thirdTask = new SearchAndDel();
                    thirdTask.MainSearchAndDel();
                    break;

                case 4:
                    quit = true;
                    break;

                default:
                    Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n");
                    break;
            }
        }
    }


    private static int Menu()
    {
        int choice = 0;
        Console.Write("Домашнее задание\nМеню:\n");
        Console.Write("Задание 1 - Поиск файла по маске и дате  - нажмите 1\n");
        Console.Write("Задание 2 - Поиск и замена текста        - нажмите 2\n");
        Console.Write("Задание 3 - Поиск и удаление найденного  - нажмите 3\n");
        Console.Write("Выход                                    - нажмите 4\n\n");
        // Non-numeric input leaves choice at 0, which reaches the default case.
        int.TryParse(Console.ReadLine(), out choice);
        Console.Write("\n");
        return choice;
    }
}
