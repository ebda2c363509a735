/*
 * Runs the console main menu in a loop: choice 1 goes to Rules.MainRules, 2 goes to
 * Pontoon.MainPontoon and 3 exits. Any other input prints a retry message and shows the menu
 * again.
 */
using System;

class MainFun 
{
		static void Main()
		{	
            bool stop = false;
            Console.Write("Домашнее задание - Игра в 'Очко'\n");
        
            while(!stop)
            {
                switch(MainFun.Menu()) 
                {
                    case 1:
                        Rules.MainRules(); break;
                    case 2:
                        Pontoon.MainPontoon(); break;
                    case 3:
                        stop = true; break;
                    default:
                        Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n"); 
                        break;
                }
            }            
		}		
		
		private static int Menu() 
		{
			int menu = 0;
			Console.Write("Меню:\n");  
			Console.Write("Правила игры               - нажмите 1\n");  
			Console.Write("Новая игра                 - нажмите 2\n");  
			Console.Write("Выход                      - нажмите 3\n\n"); 
			
			// int.TryParse sets menu to 0 when the line is not a number, so bad input lands in the
			// default case.
			int.TryParse(Console.ReadLine(), out menu);
			Console.Write("\n");
			return menu;
		}			
}
