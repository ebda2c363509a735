/*
 * Runs a console menu loop that hands control to one of four exercise programs until the user
 * picks exit. Main calls Menu each round, which prints the options and returns the parsed choice.
 * Choices 1 to 4 run the matching static entry method to completion, 5 stops the loop, and
 * anything else prints an error before the menu appears again.
 */
using System;
using CSharpApplication.Palindrome;
using CSharpApplication.ReplacementSubstring;
using CSharpApplication.SortArray;
using CSharpApplication.SortSumArray;

namespace CSharpApplication.MainFun
{
    class MainFun
    {

        static void Main()
        {
            bool quit = false;
            while (!quit)
            {
                switch (Menu())
                {
                    case 1:
                        // The class name has to be qualified because, inside CSharpApplication,
                        // the bare name Palindrome resolves to the namespace rather than the
                        // class; the same holds for the other three calls.
                        Palindrome.Palindrome.MainPalindrome();
                        break;
                    case 2:
                        ReplacementSubstring.ReplacementSubstring.MainReplacementSubstring();
                        break;
                    case 3:
                        SortArray.SortArray.MainSortArray();
                        break;
                    case 4:
                        SortSumArray.SortSumArray.MainSortSumArray();
                        break;
                    case 5:
                        quit = true;
                        break;
                    default:
                        Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n");
                        break;
                }
        }
    }
        static int Menu()
        {
            int choice = 0;
            Console.Write("Домашнее задание\n"+
                          "Меню:\n");
            Console.Write("Задание 1 - Палиндром               - нажмите 1\n");
            Console.Write("Задание 2 - Замена подстроки        - нажмите 2\n");
            Console.Write("Задание 3 - Одномерный массив       - нажмите 3\n");
            Console.Write("Задание 4 - Двумерный массив        - нажмите 4\n");
            Console.Write("Выход                               - нажмите 5\n\n");
            // The choice is the whole typed line parsed as an integer. Leading or trailing spaces
            // are accepted; any other text leaves choice at 0, which Main reports as not understood.
            int.TryParse(Console.ReadLine(), out choice);
            Console.Write("\n");
            return choice;
        }
}
}
