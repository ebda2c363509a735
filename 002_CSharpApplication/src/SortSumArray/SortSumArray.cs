using System;

namespace CSharpApplication.SortSumArray
{
    class SortSumArray
    {
        public static void MainSortSumArray()
        {
            int[,] mainMass, correctMass;
            int[] massSum;  //суммы
            int n = 0;      //для первоначальных размеров массива
            int m = 0;      //и для ввода с клавиатуры
            int b = 2;      //b строки
            int i = 0, s = 0, k = 0, l = 0;
            int h;

            Console.Write("Программа работает с двумерным массивом:\n"+
                            "- заполняет его случайными числами от -500 до 500;\n"+
                            "- находит сумму элементов столбца;\n" +
                            "- сортирует столбцы по сумме.\n" +
                            "Введите размерность массива.\n");
            // Zero marks a size not yet entered, and a negative size is asked for again too. A failed
            // parse of the columns keeps the rows already read and asks for both again.
            while (n <= 0 || m <= 0)
            {
                try
                {
                    Console.Write("Строк: ");
                    n = Convert.ToInt32(Console.ReadLine());
                    Console.Write("Столбцов: ");
                    m = Convert.ToInt32(Console.ReadLine());
    }

                catch (Exception example)
                {
                    Console.WriteLine(example.Message + " Попробуйте снова!!!\n\n");
            }
            }

            mainMass = new int[n, m];
            correctMass = new int[n, m];
            h = m;
            // Row 0 keeps each column's original index and row 1 its sum, so a sum can be traced
            // back to its column after massSum is sorted.
            int[,] sumMass = new int[b, h]; //0 - номер исходного столбца, 1 - сумма столбца
            // A separate copy of the sums is sorted, so sumMass keeps the original column order.
            massSum = new int[m];
            Random RandomNumber;
            RandomNumber = new Random();

            Console.WriteLine("Первоначальный массив:");
            for (i = 0; i < n; i++)
            {
            for ( k = 0; k < m; k++)
                {
                    // Values run from -500 to 499.
                    mainMass[i, k] = RandomNumber.Next(1000) - 500;
                }
            }
            OutputArray(n, m, mainMass);

            Console.WriteLine("Сумма элементов столбцов:");
            for (l = 0; l < h; l++)
            {
                for (k = 0; k < n; k++)
                {
                    s += mainMass[k, l];
                }
                sumMass[0, l] = l;
                sumMass[1, l] = s;
                massSum[l] = s;
                // Reset before the next column, because s is shared across columns.
                s = 0;
                Console.Write("{0}\t", sumMass[1, l]);  //в sumMass[1,l] находится сумма столбца
                }
            Console.Write("\n\n");

            // Ascending, so column 0 of correctMass receives the column with the smallest sum.
            Array.Sort(massSum);
            // For each sorted sum, the first original column not yet placed whose sum equals it is
            // found and copied whole into position l; its index in row 0 is then set to -1, so
            // columns with equal sums are each placed once. For example, sums 7, -3 and 2 produce
            // the column order 1, 2, 0.
            for (l = 0; l < h; l++)
            {
                for (k = 0; k < h; k++)
                {
                    if (massSum[l] == sumMass[1, k] && sumMass[0, k] >= 0)
                    {
                        for (i = 0; i < n; i++)
                        {
                            correctMass[i, l] = mainMass[i, sumMass[0, k]];
                        }
                        sumMass[0, k] = -1;
                        break;
                    }
                }
            }
            Console.WriteLine("Отсортированный массив:");
            OutputArray(n, m, correctMass);
        }

        /// <summary>
        /// line and column must not exceed the array's dimensions. Each row is printed
        /// tab-separated on its own line.
        /// </summary>
        static void OutputArray(int line, int column, int[,] array)
        {
            for (int i = 0; i < line; i++)
                {
                    for (int j = 0; j < column; j++)
                    {
                        Console.Write("{0}\t", array[i, j]);
                    }
                    Console.Write("\n");
            }

            Console.Write("\n");
        }
    }
}
