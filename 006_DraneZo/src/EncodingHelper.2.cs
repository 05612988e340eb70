/// <summary>
/// Holds numeric width checks and converts between supplementary code points and UTF-16 surrogate
/// pairs written as hex text.
/// </summary>
internal static class EncodingHelper
{
	public static bool FitsInOneByte(uint value)
	{
		return value < 256;
	}

	public static bool FitsInTwoBytes(uint value)
	{
		return value < 65536;
	}

	public static bool FitsInThreeBytes(uint value)
	{
		return value < 16777216;
	}

	public static bool FitsInFourBytes(uint value)
	{
		return value < 4294967296L;
	}

	public static System.Collections.Generic.IEnumerable<TResult> CastSequence<TSource, TResult>(System.Collections.Generic.IEnumerable<TSource> source) where TSource : TResult
	{
		foreach (TSource current in source)
		{
			yield return current;
		}
	}

	public static int ParseSurrogatePair(string hex)
	{
		// Needs at least eight hex digits: four for the high surrogate, then four for the low.
		string text = hex.Substring(0, 4);
		string value = hex.Substring(4, 4);
		int num = System.Convert.ToInt32(text, 16);
		int num2 = System.Convert.ToInt32(value, 16);
		if ((num & 0xFC00) != 0xD800)
		{
			return -1;
		}
		if ((num2 & 0xFC00) != 0xDC00)
		{
			return -1;
		}
		// For "D83DDE00": 0x10000 + (0x3D << 10) + 0x200 = 0x1F600.
		return 65536 + ((num & 0x3FF) << 10) + (num2 & 0x3FF);
	}

	public static bool IsValidCodePoint(int codePoint)
	{
		if (codePoint > 65535)
		{
			// True only for U+10000 through U+10FFFF.
			return codePoint < 1114112;
		}
		return false;
	}

	public static string ToSurrogatePair(int codePoint)
	{
		// Reverses ParseSurrogatePair: 0x1F600 gives 0xF600, so the high unit is 0xD83D and the
		// low unit is 0xDE00.
		uint num = (uint)(codePoint - 65536);
		uint num2 = 55296u | (num >> 10);
		uint num3 = 56320u | (num & 0x3FF);
		return num2.ToString(StringTable.gdjn(63660543)) + num3.ToString(StringTable.gdjn(63660543));
	}

	public static bool StartsWithIgnoreCase(string text)
	{
		// True only when the looked-up text is found at index 0 of the lowercased input.
		return text.ToLower().IndexOf(StringTable.gdjn(63139426)) == 0;
	}
}
