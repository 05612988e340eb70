using System.Text;

internal static class ColumnLetters
{
	public static bool IsThaiMark(char symbol)
	{
		switch (symbol)
		{
		case '\u0E31':
		case '\u0E34':
		case '\u0E35':
		case '\u0E36':
		case '\u0E37':
		case '\u0E38':
		case '\u0E39':
		case '\u0E47':
		case '\u0E48':
		case '\u0E49':
		case '\u0E4A':
		case '\u0E4B':
		case '\u0E4C':
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Zero-based and case-insensitive: "A" is 0, "Z" is 25, "AA" is 26, "BA" is 52.
	/// </summary>
	public static int ColumnLettersToNumber(string coordinateSection)
	{
		int weight = 1;
		int result = 0;
		for (int i = 0; i < coordinateSection.Length; i++)
		{
			int position = coordinateSection.Length - i - 1;
			char ch = coordinateSection[position];
			int letter = char.ToUpper(ch) - 65;
			// Every letter but the last of a multi-letter name gets one added, because there "A"
			// counts as one, not zero.
			int offset = ((position < coordinateSection.Length - 1) ? 1 : 0);
			result += (letter + offset) * weight;
			weight *= 26;
		}
		return result;
	}

	/// <summary>
	/// Zero-based inverse of ColumnLettersToNumber: 26 gives "AA", 52 gives "BA".
	/// </summary>
	public static string NumberToColumnLetters(int column)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (column < 26)
		{
			stringBuilder.Append((char)(column + 65));
		}
		else
		{
			do
			{
				// Every letter above the least significant counts from one, hence one
				// less on the quotient.
				int offset = 1;
				int value = column % 26 + 65;
				stringBuilder.Append((char)value);
				column = column / 26 - offset;
			}
			while (column >= 0);
		}
		// Letters are produced least significant first.
		return Reverse(stringBuilder.ToString());
	}

	private static string Reverse(string stringToReverse)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int index = stringToReverse.Length - 1; index >= 0; index--)
		{
			stringBuilder.Append(stringToReverse[index]);
		}
		return stringBuilder.ToString();
	}
}
