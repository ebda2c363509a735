/*
 * Asks for an array size, fills an int array of that length with random values, prints it, sorts
 * it ascending with Array.Sort and prints it again. The size is asked for again until
 * Convert.ToInt32 yields a positive number, and each parse error's message is shown.
 */
using System;

namespace CSharpApplication.SortArray
{
    class SortArray
    {
        public static void MainSortArray()
        {
            int[] mass;
            int n = 0;
            int i = 0;

            Console.WriteLine("Программа работает с одномерным массивом:\n"+
                                "- заполняет его случайными числами от -500 до 500;\n" +
                                "- сортирует полученный массив.\n" +
                                "Введите размерность массива.");
            // Zero is the "not yet entered" marker, so a typed 0 or a negative size is asked for
            // again, the same as unparsable input.
            while (n <= 0)
            {
                try
                {
                    n = Convert.ToInt32(Console.ReadLine());
    }

                catch (Exception example)
                {
                    Console.WriteLine(example.Message + " Попробуйте снова!!!\n\n");
                }
            }
            
            mass = new int[n];
            Random RandomNumber;
            RandomNumber = new Random();

            Console.WriteLine("\nПервоначальный массив:");
            for (i = 0; i < n; i++)
            {
                // Next(1000) returns 0 to 999, so subtracting 500 gives values from -500 to 499;
                // for example 0 gives -500 and 999 gives 499.
                mass[i] = RandomNumber.Next(1000) - 500;
                Console.Write("{0}\t", mass[i]);
            }
                Console.Write("\n\n");
            Array.Sort(mass);
            Console.WriteLine("\nОтсортированный массив:");
            for (i = 0; i < n; i++)
            {
                Console.Write("{0}\t", mass[i]);
            }
                Console.Write("\n\n");
        }
    }
}
