/*
 * Classifies single chars by fixed ASCII code ranges, not by culture or Unicode categories, so the
 * letter, digit and whitespace tests accept ASCII only (vertical tab counts as no whitespace); the
 * broader predicates are built from the narrower ones.
 */
using Aspose.Finance.Ofx;

internal sealed class CharRules
{
	/// <summary>
	/// Converts without any check: 'a' (97) minus 'W' (87) gives 10 and 'F' (70) minus '7' (55)
	/// gives 15, but a non-hex char such as 'z' gives 35, so only chars accepted by IsHexDigit map
	/// into 0-15.
	/// </summary>
	public static int HexDigitValue(char c)
	{
		if (CharRules.IsDigit(c))
		{
			return (int)(c - '0');
		}
		if (CharRules.IsLower(c))
		{
			return (int)(c - 'W');
		}
		return (int)(c - '7');
	}

	public static bool InRange(char c, int min, int max)
	{
		return (int)c >= min && (int)c <= max;
	}

	public static bool IsUriSafeChar(char c)
	{
		return CharRules.InRange(c, '!', '~') && c != '"' && c != '`' && c != '#' && c != '<' && c != '>';
	}

	public static bool IsUriPathChar(char c)
	{
		// Space opens the range but is excluded again below, so this accepts the same set as
		// IsUriSafeChar except that '?' is also rejected.
		return CharRules.InRange(c, ' ', '~') && c != '"' && c != '`' && c != '#' && c != '<' && c != '>' && c != ' ' && c != '?';
	}

	public static bool IsUpper(char c)
	{
		return (int)c >= 65 && (int)c <= 90;
	}

	public static bool IsLower(char c)
	{
		return (int)c >= 97 && (int)c <= 122;
	}

	public static bool IsAlphanumeric(char c)
	{
		return CharRules.IsDigit(c) || CharRules.IsUpper(c) || CharRules.IsLower(c);
	}

	public static bool IsHexDigit(char c)
	{
		return CharRules.IsDigit(c) || ((int)c >= 65 && (int)c <= 70) || ((int)c >= 97 && (int)c <= 102);
	}

	public static bool IsNonAscii(char c)
	{
		// Every char from 128 up counts except U+FFFF.
		return c != '\uffff' && (int)c >= 128;
	}

	public static bool IsLetter(char c)
	{
		return CharRules.IsUpper(c) || CharRules.IsLower(c);
	}

	public static bool IsNameChar(char c)
	{
		return CharRules.IsNonAscii(c) || CharRules.IsLetter(c) || c == '_' || c == '-' || CharRules.IsDigit(c);
	}

	public static bool IsWhitespace(char c)
	{
		return c == ' ' || c == '\t' || c == '\n' || c == '\r' || c == '\f';
	}

	public static bool IsDigit(char c)
	{
		return (int)c >= 48 && (int)c <= 57;
	}

	public static bool IsAnyOf(char c, char first, char second)
	{
		return c == first || c == second;
	}

	public static bool IsAnyOf(char c, char first, char second, char third)
	{
		return c == first || c == second || c == third;
	}

	public static bool IsAnyOf(char c, char first, char second, char third, char fourth)
	{
		return c == first || c == second || c == third || c == fourth;
	}
}
