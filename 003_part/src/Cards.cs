/// <summary>
/// Builds the pack as a 3 × 36 array with one card per column: its name code, its suit code and its
/// points. Pack stays null until FormationPack runs, and each call replaces it with a new full
/// pack.
/// </summary>
public class Cards
{
	private int[] NameCard; // Название карты
	private int[] Suit; // Масть
	private int[] Points; // Очки
	public int[,] Pack; // Колода карт
	    
	public Cards()
	{
		// NameCard and Points pair by index, so both arrays need the same length and order.
		NameCard = new int[9] {54, 55, 56, 57, 49, 1042, 1044, 1050, 1058};
		Suit = new int[4] {3, 4, 5, 6};
		Points = new int[9] {6, 7, 8, 9, 10, 2, 3, 4, 11};
	}

    // Формирование колоды
	public void FormationPack() 
    {
		int TNameCard = 0;
		int Suit1 = 0;
		int PackName = 0;
		int PackSuit = 0;
		int Line = NameCard.Length;
		
		Pack = new int[3, Line * 4];
		
		for (; TNameCard < Line; TNameCard++) 
		{
			Suit1 = 0;
			for (; Suit1 < Suit.Length; Suit1++) 
			{
				// Columns run name by name with four suits each, so columns 0..3 all hold the
				// first name code.
				Pack[PackName, PackSuit] = NameCard[TNameCard];
				Pack[PackName + 1, PackSuit] = Suit[Suit1];
				Pack[PackName + 2, PackSuit] = Points[TNameCard];
				PackSuit++;
			}
		}
	}
}
