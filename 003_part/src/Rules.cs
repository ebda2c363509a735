/*
 * Prints the fixed text of the game rules and a table of card point values to the console.
 */
using System;

public class Rules
{
    public static void MainRules()
    {
        Console.WriteLine("Правила игры");
		Console.WriteLine("- Цель игры: набрать первым 21 очко.");
		Console.WriteLine("- Игра ведется колодой в 36 карт. Играют 2 игрока.");

		Console.WriteLine("- В начале игры каждому игроку раздается по 2 карты.");
		Console.WriteLine("- Если сразу после сдачи пришло 21 очко (Туз и Десятка), можете передать ход другому игроку.");

		// Two dealt cards plus three more match the five-card hand limit enforced in
		// Pontoon.MainPontoon.
		Console.WriteLine("- Если не получилось собрать 21 очко сразу после сдачи, то игрок может добирать карты. Максимум после сдачи можно взять 3 карты.");
		Console.WriteLine("- Если вы считаете достаточным количество своих очков следует передать ход другому игроку.");

		Console.WriteLine("- После того, как другой игрок сделает свой ход, игроки открывают карты.");
		Console.WriteLine("- Побеждает игрок, набравший 21 очко или ближайшее количество очков (16-20).");

		Console.WriteLine("- Если игрок набрал больше, чем 21 очко, он проигрывает игру сразу.");
		// Matches MainPontoon, which redeals when both totals are equal and not over 21.
		Console.WriteLine("- Если игроки набрали одинаковое количество очков, игра считается розыгрышем и следует пересдача карт.\n");
        
        Console.WriteLine("Подсчет очков\n");
		Console.WriteLine("Карты\tКоличество очков\n");
		// This table is plain text; the points actually scored come from Cards.Points, so a change
		// to card values has to be made in both places.
		Console.WriteLine("Туз\t\t11");    // Туз
		Console.WriteLine("Король\t\t4");  // Король
		Console.WriteLine("Дама\t\t3");    // Дама
		Console.WriteLine("Валет\t\t2");   // Валет
		Console.WriteLine("Десятка\t\t10"); // Десятка
		Console.WriteLine("Девятка\t\t9");  // Девятка
		Console.WriteLine("Восьмерка\t8");  // Восьмерка
		Console.WriteLine("Семерка\t\t7");  // Семерка
		Console.WriteLine("Шестерка\t6\n"); // Шестерка
    }
}
