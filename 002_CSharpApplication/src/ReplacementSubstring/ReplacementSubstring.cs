/*
 * Reads a text, a substring to find and a replacement, then prints the text with each occurrence
 * replaced by string.Replace. The whole read-and-replace sequence sits in a retry loop, so if any
 * step throws, the message is printed and all three lines are asked for again.
 */
using System;

namespace CSharpApplication.ReplacementSubstring
{
    class ReplacementSubstring
    {
        public static void MainReplacementSubstring()
        {
           
            string s, s1, s2, s3;
            bool bOk = false;

            Console.WriteLine("Программа ищет в тексте подстроку и заменяет ее на другую построку.\n" +
                                "Введите текст (до {0} символов).\n", 255);
            while (!bOk)
            {
                try
                {
                    s = Console.ReadLine();
                    Console.Write("\nВведите подстроку для поиска.\n");
                    s1 = Console.ReadLine();
                    Console.Write("\nВведите построку для замены.\n");
                    s2 = Console.ReadLine();
                    // Replace throws on an empty search string, which sends control to the catch
                    // and restarts input.
                    s3 = s.Replace(s1, s2);
                    Console.WriteLine("\nРезультат замены.");
                    Console.Write("{0}\n\n", s3);
                    bOk = true;
                }

                catch (Exception example)
                {
                    Console.WriteLine(example.Message + " Попробуйте снова!!!\n\n");
        }
            }
        }
    }
}
