/*
 * Reads a line and reports whether it reads the same backwards once it is lowercased and its
 * spaces are removed. ch1 keeps the characters in order, ch2 gets a copy that is reversed, and the
 * two resulting strings are compared.
 */
using System;

namespace CSharpApplication.Palindrome
{
    public class Palindrome
    {
        public static void MainPalindrome()
        {
            Console.Write("Программа проверяет, является ли строка палиндромом.\n" +
                          "Введите строку без знаков препинания.\n");
            string s = Console.ReadLine();
            //переводим всё в нижний регистр и создаем новую строку без учета пробелов
            string s1, s2;
            char[] ch1, ch2;
            int k = 1; //количество пробелов
            int l = 0;
            s1 = s.ToLower();
            l = s.Length;
            ch1 = new char[l];
            ch2 = new char[l];
            int i = 0;
            int j = 0;
            while (i < l)
            {
                // j counts only kept characters, since a space decrements it before the shared
                // increment; for example "Ab ba" ends with j = 4 and ch1 holding "abba", which
                // equals its reverse.
                if (s1[i] != ' ')
                    ch1[j] = ch2[j] = s1[i];
                else
                {
                    j--;
                    k++;
                }
                i++;
                j++;
            }
            Array.Reverse(ch2, 0, j);
            s1 = new string(ch1, 0, j);
            s2 = new string(ch2, 0, j);
            if (s1.CompareTo(s2)==0)
             Console.WriteLine("Строка является палиндромом.\n");
            else
             Console.WriteLine("Строка не является палиндромом.\n");
        }
    }
}
