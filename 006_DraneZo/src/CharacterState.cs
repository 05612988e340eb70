/// <summary>
/// Holds three characters, a length and a spacing as plain fields behind get/set pairs with no
/// validation; spacing starts at 1, while the others start at their zero values.
/// </summary>
internal sealed class CharacterState
{
	private char firstChar;

	private char secondChar;

	private char thirdChar;

	private int length;

	private int spacing = 1;

	internal char GetFirstChar()
	{
		return firstChar;
	}

	internal void SetFirstChar(char value)
	{
		firstChar = value;
	}

	internal char GetSecondChar()
	{
		return secondChar;
	}

	internal void SetSecondChar(char value)
	{
		secondChar = value;
	}

	internal char GetThirdChar()
	{
		return thirdChar;
	}

	internal void SetThirdChar(char value)
	{
		thirdChar = value;
	}

	internal int GetLength()
	{
		return length;
	}

	internal void SetLength(int value)
	{
		length = value;
	}

	internal int GetSpacing()
	{
		return spacing;
	}

	internal void SetSpacing(int value)
	{
		spacing = value;
	}
}
