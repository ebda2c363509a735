/*
 * Plays one round of the card game against the computer and repeats the round while the totals
 * tie. MainPontoon builds a fresh pack through Cards.FormationPack and deals the player up to five
 * cards, asking whether to keep drawing after the second card. It then deals the computer until
 * its total exceeds 16 or it holds five cards. Dealt cards are removed by zeroing their pack
 * column, so both dealing methods rely on the static line and column fields being set before
 * dealing. Hands and totals live in one Pontoon instance, which the static code passes back into
 * the instance methods.
 */
using System;

public class Pontoon
{
    /// <summary>
    /// Row count of the pack (3); the deal methods address rows 0..2 as line-3, line-2 and line-1.
    /// </summary>
    private static int line;
    /// <summary>
    /// Number of cards in the pack (108 / 3 = 36) and the upper bound for random column picks.
    /// </summary>
    private static int column;
    /// <summary>
    /// Each row is one dealt card: column 0 holds the name code and column 1 the suit code. Five
    /// rows cap a hand at five cards.
    /// </summary>
    private int[,] CardsPlayer = new int[5,2]; // Массив карт игрока
    private int[,] CardsComp = new int[5,2]; // Массив карт компьютера (соперника)
    /// <summary>
    /// Holds the index of the last dealt card, not the count, which is why the display loops run to
    /// &lt;= this value.
    /// </summary>
    private int QuantityCardsPlayer = 0; // Количество карт игрока
    private int QuantityCardsComp = 0; // Количество карт компьютера
    private int PointsPlayer = 0; // Кол-во очков игрока
    private int PointsComp = 0; // Кол-во очков компьютера (соперника)
    
    public static void MainPontoon()
    {
        int i;
        bool Distr = false; // Завершение выдачи карт. false - можно взять еще карту; true - выдачу карт необходимо завершить.
        bool flag = false; // Налаживаем цикл. Если flag == true, то перераспределяем колоду карт.
        Pontoon Pontoon = new Pontoon();
        Cards Pack = new Cards();
            
        while (!flag)
        {
            // Assume the round ends here; only a tie at 21 or less sets flag back to false and
            // forces a redeal.
            flag = true;
            Distr = false;
            // Totals are reset for each deal. Hand arrays are not cleared, but rows past the new
            // last index are never printed.
            Pontoon.PointsPlayer = 0;
            Pontoon.PointsComp = 0;
            // Rebuilds a full pack, so cards zeroed in the previous deal are back.
            Pack.FormationPack();
            line = 3;
            // Length of a 2D array counts all elements, so 108 / 3 gives the 36 columns.
            column = Pack.Pack.Length / line;

            // Распределение карт игроку
            for (i = 0; i < 5; i++)
            {
                Pontoon.DistributionCardsPlayer(Pontoon, Pack, i);
                Pontoon.OutputCards(i, Pontoon.CardsPlayer);

                // No prompt follows the first card, so the player always holds at least two cards.
                if (i >= 1)
                {
                   System.Console.WriteLine("\nНабранные очки: {0}", Pontoon.PointsPlayer);
                   Distr = Pontoon.DistributionMenu(); // Возвращает false - пользователь выбрал "Взять еще карту"; true - пользователь выбрал "Передать ход другому игроку"
                }
                    
                // The fifth card fills the last row of CardsPlayer, so drawing another card is
                // refused.
                if (i == 4 && Distr == false)
                {
                    System.Console.WriteLine("\n" + "Вы взяли максимальное количество карт. Ход передается другому игроку." + "\n");
                    Distr = true;
                }
                    
                Pontoon.QuantityCardsPlayer = i;
                    
                if (Distr == true) break;
            }
                
            // Распределение карт компьютеру
            Distr = false;
            // The computer also always takes two cards, then keeps drawing while its total is 16
            // or less: 10 + 6 = 16 draws again, while 10 + 7 = 17 stops.
            for (i = 0; i < 5; i++)
            {
                Pontoon.DistributionCardsComp(Pontoon, Pack, i);
                    
                if (i >= 1)
                {
                    if (Pontoon.PointsComp <= 16) Distr = false;
                    else Distr = true;
                }
                    
                Pontoon.QuantityCardsComp = i;
                    
                if (Distr == true) break;
            }
                
            // Вывод карт игрока
            System.Console.WriteLine("\nВаши карты");
            i = 0;
            // Uses <= because QuantityCardsPlayer is the last index: with two cards it is 1, so
            // rows 0 and 1 print.
            for (; i <= Pontoon.QuantityCardsPlayer; i++)
            {
                Pontoon.OutputCards(i, Pontoon.CardsPlayer);
            }
                
            // Вывод карт компьютера
            System.Console.WriteLine("\nКарты другого игрока");
            i = 0;
            for (; i <= Pontoon.QuantityCardsComp; i++)
            {
                Pontoon.OutputCards(i, Pontoon.CardsComp);
            }

            System.Console.WriteLine("Набранные вами очки: " + Pontoon.PointsPlayer);
            System.Console.WriteLine("Набранные соперником очки: " + Pontoon.PointsComp + "\n");
 
            // A player over 21 loses even when the computer is also over 21. A player at 21 or
            // less beats a computer over 21. Otherwise the higher total wins, and an equal total
            // such as 19 vs 19 restarts the outer loop with a new pack.
            if (Pontoon.PointsPlayer < 22)
            {
                if (Pontoon.PointsComp < 22)
                {
                    if (Pontoon.PointsPlayer == Pontoon.PointsComp)
                    {
                        System.Console.WriteLine("Розыгрыш. Пересдача карт." + "\n");
                        flag = false;
                    }
                    else if (Pontoon.PointsPlayer < Pontoon.PointsComp) System.Console.WriteLine("Вы проиграли. Но вам еще повезет." + "\n");
                    else System.Console.WriteLine("Вы выиграли. Поздравляем!" + "\n");
                }
                else System.Console.WriteLine("Вы выиграли. Поздравляем!" + "\n");
            }
            else System.Console.WriteLine("Вы проиграли. Но вам еще повезет." + "\n");
        }
    }
        
    // Выдача карты игроку
    private void DistributionCardsPlayer(Pontoon p, Cards cards, int i)
    {
        int c = 0; // Колонка
        int j = 0;
        Random r = new Random();
            
        // Random.Next(column) returns 0..column-1, which is always a valid column index.
        c = r.Next(column);
            
        // Ищем карту
        while ((cards.Pack[line - 3, c] == 0))
        {
            c = r.Next(column);
        }
            
        p.CardsPlayer[i, j] = cards.Pack[line - 3, c];
        p.CardsPlayer[i, j + 1] = cards.Pack[line - 2, c];
        // Only the point value is added to the total; the hand keeps the name and suit codes for
        // display.
        p.PointsPlayer = p.PointsPlayer + cards.Pack[line - 1, c];
            
        // Zeroing the whole column removes the card from the pack for the rest of this deal.
        cards.Pack[line - 3, c] = 0;
        cards.Pack[line - 2, c] = 0;
        cards.Pack[line - 1, c] = 0;
    }
       
    // Выдача карты компьютеру
    private void DistributionCardsComp(Pontoon p, Cards cards, int i)
    {
        int c = 0; // Колонка
        int j = 0;
        Random r = new Random();
            
        // Uses the same selection and removal as DistributionCardsPlayer, but writes into
        // CardsComp and PointsComp.
        c = r.Next(column);
            
        while ((cards.Pack[line - 3, c] == 0))
        {
            c = r.Next(column);
        }
            
        p.CardsComp[i, j] = cards.Pack[line - 3, c];
        p.CardsComp[i, j + 1] = cards.Pack[line - 2, c];
        p.PointsComp = p.PointsComp + cards.Pack[line - 1, c];
            
        cards.Pack[line - 3, c] = 0;
        cards.Pack[line - 2, c] = 0;
        cards.Pack[line - 1, c] = 0;
    }
       
    // Возвращает false - пользователь выбрал "Взять еще карту"; true - пользователь выбрал "Передать ход другому игроку"
    private bool DistributionMenu()
    {
        int TMenu = 0;
        bool Menu = false;
            
        // A parse failure leaves TMenu at 0 and other numbers are reset to 0, so the prompt
        // repeats until 1 or 2 is entered.
        while (TMenu == 0)
        {
            System.Console.WriteLine("\nВзять еще карту\t\t\t - нажмите 1");
            System.Console.WriteLine("Передать ход другому игроку\t - нажмите 2");
            int.TryParse(Console.ReadLine(), out TMenu);
        
            switch (TMenu)
            {
                case 1:
                    Menu = false; break;
                case 2:
                    Menu = true; break;
                default:
                    System.Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n");
                    TMenu = 0; break;
            }                   
        }
        return Menu;
    }

    // Вывод на экран карт
    private void OutputCards(int line, int[,] array)
    {
        System.Console.WriteLine("*********");
        System.Console.WriteLine("*\t*");
        System.Console.WriteLine("*\t*");
        // Parameter line shadows the static field and is the hand row to draw. Name and suit codes
        // are printed by casting them to char, except name code 49, which is printed as the number
        // 10.
        if (array[line, 0] == 49) 
            System.Console.Write("*  " + 10 + " ");
        else 
            System.Console.Write("*  " + (char)array[line, 0] + " ");
        System.Console.WriteLine((char)array[line, 1] + "\t*");
        System.Console.WriteLine("*\t*");
        System.Console.WriteLine("*\t*");
        System.Console.WriteLine("*********");
    }
}
