/*
 * Classifies characters for parsing and builds CssException instances with formatted messages. Hex
 * checks use plain ranges. Allowed and reserved checks look up ASCII characters in bitmaps of
 * 32-bit words and treat every character from U+0080 up as a member.
 */
using System;

internal static class CharUtils
{
	private static readonly uint[] allowedCharBits;

	private static readonly uint[] reservedCharBits;

	public static bool IsHexDigit(char c)
	{
		return c >= '0' && c <= '9' || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
	}

	/// <summary>
	/// Expects a hex digit. 'B' gives 66 - 55 = 11, 'b' gives 98 - 87 = 11 and '7' gives 55 - 48 =
	/// 7. Any other character goes through the lowercase branch and yields a meaningless number, so
	/// callers should check IsHexDigit first.
	/// </summary>
	public static int HexValue(char c)
	{
		if (c >= 'A' && c <= 'F')
		{
			return (int)c - ('A' - 10);
		}
		return (int)c - ((c >= '0' && c <= '9') ? 48 : (97 - 10));
	}

	public static bool IsAllowedChar(char c)
	{
		// Below U+0080, word c >> 5 and bit c & 31 decide the result. For example, '%' (37) reads
		// bit 5 of word 1.
		return c >= '\u0080' || (CharUtils.allowedCharBits[(int)c >> 5] & 1U << (int)(c & '\u001f')) > 0U;
	}

	public static bool IsReservedChar(char c)
	{
		return c >= '\u0080' || (CharUtils.reservedCharBits[(int)c >> 5] & 1U << (int)(c & '\u001f')) > 0U;
	}

	public static CssException FromException(Exception exception)
	{
		return new CssException(exception.Message);
	}

	public static CssException FromMessage(string message)
	{
		return new CssException(message);
	}

	public static CssException FromParseContext(Token3 context)
	{
		// The message embeds the text of the context's base value.
		return new CssException(string.Format(StringDecoder2.GetString(1580382713), context.GetBaseValue().bldv()));
	}

	public static CssException InvalidName(string name)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382595), name));
	}

	public static CssException MissingName(string name)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382595), name));
	}

	public static CssException InvalidValue(short value)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382627), value));
	}

	public static CssException UnknownName(string name)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382684), name));
	}

	public static CssException DuplicateName(string name)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382292), name));
	}

	public static CssException EmptyName(string name)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382320), name));
	}

	public static CssException InvalidFormat(string text)
	{
		return new CssException(string.Format(StringDecoder2.GetString(1580382255), text));
	}
}
