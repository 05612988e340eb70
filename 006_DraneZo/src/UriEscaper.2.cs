/*
 * Percent-escapes a string for use as a URI. StripDelimiters first trims the text and, when it is
 * wrapped in an opening and a closing marker, removes them and one surrounding quote pair.
 * EscapeUri then keeps valid %XX escapes, reserved characters and unreserved characters as they
 * are. It writes every other character as the UTF-8 bytes of that character, each byte as % plus
 * two hexDigits entries.
 */
using System;
using System.Text;

internal sealed class UriEscaper
{
	private static string otherChars;

	private static string reservedChars;

	private static char[] hexDigits;

	public static string StripDelimiters(string text)
	{
		text = text.Trim();
		// Unwrapping happens only when the text starts with the opening marker and contains the
		// closing one; otherwise the trimmed text is returned.
		if (text.StartsWith(StringTable5.Lookup(-844703277)) && text.IndexOf(StringTable5.Lookup(-844758521)) != -1)
		{
			text = StringHelper.bima(text, 4, text.LastIndexOf(StringTable5.Lookup(-844758521))).Trim();
			// One matching delimiter at both ends is removed, trying two alternatives in order.
			if (text.StartsWith(StringTable5.Lookup(-844757569)) && text.EndsWith(StringTable5.Lookup(-844757569)))
			{
				text = StringHelper.bima(text, 1, text.Length - 1);
			}
			else if (text.StartsWith(StringTable5.Lookup(-844745277)) && text.EndsWith(StringTable5.Lookup(-844745277)))
			{
				text = StringHelper.bima(text, 1, text.Length - 1);
			}
		}
		return text;
	}

	private static bool IsDigit(char c)
	{
		if (c >= '0' && c <= '9')
		{
			return true;
		}
		return false;
	}

	private static bool IsLetter(char c)
	{
		if (c >= 'A' && c <= 'Z')
		{
			return true;
		}
		if (c >= 'a' && c <= 'z')
		{
			return true;
		}
		return false;
	}

	private static bool IsHexDigit(char c)
	{
		if (c >= '0' && c <= '9')
		{
			return true;
		}
		if (c >= 'A' && c <= 'F')
		{
			return true;
		}
		if (c >= 'a' && c <= 'f')
		{
			return true;
		}
		return false;
	}

	private static bool IsReserved(char c)
	{
		if (reservedChars.IndexOf(c) >= 0)
		{
			return true;
		}
		// '#' counts as reserved in addition to the characters in reservedChars.
		if ('#' == c)
		{
			return true;
		}
		return false;
	}

	private static bool IsUnreserved(char c)
	{
		if (IsDigit(c) || IsLetter(c))
		{
			return true;
		}
		if (StringTable5.Lookup(-843584365).IndexOf(c) >= 0)
		{
			return true;
		}
		return false;
	}

	private static void AppendEscaped(StringBuilder builder, byte value)
	{
		// High nibble first: byte 0xC3 appends '%', hexDigits[12], hexDigits[3].
		builder.Append('%').Append(hexDigits[(value >> 4) & 0xF]).Append(hexDigits[value & 0xF]);
	}

	public static string EscapeUri(string text)
	{
		text = StripDelimiters(text);
		StringBuilder stringBuilder = new StringBuilder();
		int length = text.Length;
		for (int i = 0; i < length; i++)
		{
			char c = text[i];
			// The i < length - 2 test ensures that two characters follow, so "%2F" is kept while
			// "%2" at the end or "%zz" falls to the later checks.
			if (c == '%' && i < length - 2 && IsHexDigit(text[i + 1]) && IsHexDigit(text[i + 2]))
			{
				stringBuilder.Append(c);
			}
			else if (IsReserved(c) || IsUnreserved(c))
			{
				stringBuilder.Append(c);
			}
			else
			{
				try
				{
					// Each char, or surrogate pair, is encoded on its own: 'é' gives the UTF-8 bytes C3 and A9,
					// written as two escapes.
					string s = c.ToString();
					if (char.IsHighSurrogate(c) && i + 1 < length && char.IsLowSurrogate(text[i + 1]))
					{
						s = text.Substring(i, 2);
						// Skips the low surrogate already consumed with its pair, so the pair is
						// encoded once.
						i++;
					}
					byte[] bytes = Encoding.UTF8.GetBytes(s);
					for (int j = 0; j < bytes.Length; j++)
					{
						AppendEscaped(stringBuilder, bytes[j]);
					}
				}
				catch (NotSupportedException)
				{
					throw;
				}
			}
		}
		return stringBuilder.ToString();
	}
}
