/*
 * Runs a console menu loop that reads a choice, asks for the size of a rectangle, triangle or
 * rhombus, and prints that shape in asterisks. Each shape class passes its display name to the
 * abstract base and overrides Draw. The menu helpers build one shape from the entered integers,
 * then call ShowName before Draw so the name heads the picture. Bad numeric input is caught for
 * each drawing and its message printed, after which the loop shows the menu again until choice 4
 * ends it.
 */
using System;

abstract class Figure
{
    private string NameFigure;
    public abstract void Draw();
    public Figure(string str)
    {
        NameFigure = str;
    }
    public void ShowName()
    {
        Console.WriteLine(NameFigure);
    }
}

class Rectangle : Figure
{
    private int Width;
    private int Height;
    /// <summary>
    /// The first argument becomes the row count and the second the number of stars per row;
    /// DrawRectangle passes the first entered value first. Zero or negative sizes print no rows at
    /// all.
    /// </summary>
    public Rectangle(int a, int b) : base("Прямоугольник")
    {
        Height = a;
        Width = b;
    }
    public override void Draw()
    {
        for (int i = 0; i < Height; i++)
        {
            for (int a = 0; a < Width; a++)
            {
                Console.Write("*");
            }
            Console.WriteLine();
        }
    }
}

class Triangle : Figure
{
    private int Cathetus;
    public Triangle(int a) : base("Треугольник")
    {
        Cathetus = a;
    }
    public override void Draw()
    {
        // Row i fills columns b-i through b+i, giving 2i+1 stars centred on column b; for Cathetus
        // 3 the rows have 1, 3 and 5 stars in a 6-column field whose last column stays blank.
        int b = Cathetus - 1;
        for (int i = 0; i < Cathetus; i++)
        {
            for (int a = 0; a < Cathetus * 2; a++)
            {
                if (a >= (b - i) && a <= (b + i))
                    Console.Write("*");
                else
                    Console.Write(" ");
            }
            Console.WriteLine();
        }
    }
}

class Rhombus : Figure
{
    private int Side;
    public Rhombus(int a) : base("Ромб")
    {
        Side = a;
    }
    public override void Draw()
    {
        int a = Side - 1;
        for (int i = 0; i < Side * 2; i++)
        {
            // The upper half repeats the Triangle rule, so it gives Side rows that each widen by
            // two stars.
            if (i < Side)
            {
                for (int b = 0; b < Side * 2; b++)
                {
                    if (b >= (a - i) && b <= (a + i))
                        Console.Write("*");
                    else
                        Console.Write(" ");
                }
            }
            else
            {
                // With Side 3 and a = 2, row 3 fills columns 1 to 3 and row 4 only column 2. In
                // row 5 the lower bound 3 exceeds the upper bound 1, so that row prints only
                // spaces.
                for (int b = 0; b < Side * 2; b++)
                {
                    if (b >= (i - a) && b <= (Side * 2 - ((i - a) + 2)))
                        Console.Write("*");
                    else
                        Console.Write(" ");
                }
            }
            Console.WriteLine();
        }
    }
}

class MainFun
{
    static void Main()
    {
        bool end = false;
        Console.Write("Домашнее задание - 'Рисуем фигуры'\n");
        while (!end)
        {
            switch (Menu())
            {
                case 1:
                    DrawRectangle();
                    break;
                case 2:
                    DrawTriangle();
                    break;
                case 3:
                    DrawRhombus();
                    break;
                case 4:
                    end = true;
                    break;
                default:
                    Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n");
                    break;
            }
        }
    }
    static void DrawRectangle()
    {
        int a = 0; int b = 0;
        try
        {
            Console.WriteLine("Введите стороны прямоугольника.");
            Console.Write("Длина = ");
            // Convert.ToInt32 throws on text that is not an integer or is out of the int range;
            // the catch below prints the message and control returns to the menu.
            a = Convert.ToInt32(Console.ReadLine());
            Console.Write("Ширина = ");
            b = Convert.ToInt32(Console.ReadLine());
            Console.WriteLine();
            Rectangle Rect = new Rectangle(a, b);
            Rect.ShowName();
            Rect.Draw();
        }
        catch (Exception Message)
        {
            Console.WriteLine(Message.Message);
        }
        Console.WriteLine();
    }
    static void DrawTriangle()
    {
        int a = 0;
        try
        {
            Console.WriteLine("Введите длину катета треугольника.");
            Console.Write("Катет = ");
            a = Convert.ToInt32(Console.ReadLine());
            Console.WriteLine();
            Triangle Triange = new Triangle(a);
            Triange.ShowName();
            Triange.Draw();
        }
        catch (Exception Message)
        {
            Console.WriteLine(Message.Message);
        }
        Console.WriteLine();
    }
    static void DrawRhombus()
    {
        int a = 0;
        try
        {
            Console.WriteLine("Введите длину стороны ромба.");
            Console.Write("Сторона = ");
            a = Convert.ToInt32(Console.ReadLine());
            Console.WriteLine();
            Rhombus Rhom = new Rhombus(a);
            Rhom.ShowName();
            Rhom.Draw();
        }
        catch (Exception Message)
        {
            Console.WriteLine(Message.Message);
        }
        Console.WriteLine();
    }
    static int Menu()
    {
        int a = 0;
        Console.Write("Меню:\n");
        Console.Write("Рисуем прямоугольник       - нажмите 1\n");
        Console.Write("Рисуем треугольник         - нажмите 2\n");
        Console.Write("Рисуем ромб                - нажмите 3\n");
        Console.Write("Выход                      - нажмите 4\n\n");
        // A failed parse leaves a at 0, which Main handles through its default branch, so
        // non-numeric menu input just shows the menu again.
        int.TryParse(Console.ReadLine(), out a);
        Console.Write("\n");
        return a;
    }
}
