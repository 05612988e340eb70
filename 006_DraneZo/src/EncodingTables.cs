/// <summary>
/// Static lookup tables that map characters to bytes, 1-based positions to bytes and codes to range
/// names.
/// </summary>
internal sealed class EncodingTables
{
	private static byte[][] byteTable;

	private static byte[][] charToByteTable;

	private static string[] lowRangeNames;

	private static string[] highRangeNames;

	public static string GetLowRangeName(byte code)
	{
		// Codes are 1-based: 0 and codes past the table give null, code 1 reads the first name.
		if (code <= 0)
		{
			return null;
		}
		if (code > lowRangeNames.Length)
		{
			return null;
		}
		return lowRangeNames[code - 1];
	}

	public static string GetHighRangeName(byte code)
	{
		if (code <= 0)
		{
			return null;
		}
		if (code > highRangeNames.Length)
		{
			return null;
		}
		return highRangeNames[code - 1];
	}

	public static byte GetByteForChar(char value)
	{
		// Splits the char into 128-entry rows: char 200 reads row 1, column 72.
		return charToByteTable[value / 128][value % 128];
	}

	public static byte GetByteAt(int row, int column)
	{
		// Row and column are 1-based.
		return byteTable[row - 1][column - 1];
	}
}
