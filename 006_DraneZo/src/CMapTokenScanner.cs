/*
 * Scans a byte range from position up to end for unsigned decimal integers, whitespace and
 * parenthesised literal strings, moving position forward by reference; each method stops at end.
 */
using System;

internal static class CMapTokenScanner
{
	public static bool TryReadInt(byte[] data, ref int position, int end, out int value)
	{
		int start = position;
		value = 0;
		while (position < end && (data[position] >= 48 && data[position] <= 57))
		{
			int digit = data[position] - 48;
			// 214748364 is int.MaxValue / 10, so a value above it, or equal to it with a digit
			// above 7, would pass 2147483647; the method then fails with position left on that
			// digit.
			if (value > 214748364)
			{
				return false;
			}
			if (value == 214748364 && digit > 7)
			{
				return false;
			}
			value = value * 10 + digit;
			position++;
		}
		return position > start;
	}

	public static bool SkipWhitespace(byte[] data, ref int position, int end)
	{
		int start = position;
		while (position < end && ott.dwlh(data[position]))
		{
			position++;
		}
		return position > start;
	}

	public static bool SkipLiteralString(byte[] data, ref int position, int end)
	{
		// Depth starts at 1 for the opening byte, which is skipped without a check. Each 92
		// (backslash) toggles the escape state, so a doubled backslash escapes nothing, and only
		// unescaped 40 and 41 change the depth.
		bool escaped = false;
		int depth = 1;
		position++;
		while (position < end && depth > 0)
		{
			if (data[position] == 92)
			{
				escaped = !escaped;
			}
			else if (!escaped)
			{
				if (data[position] == 40)
				{
					depth++;
				}
				else if (data[position] == 41)
				{
					depth--;
				}
				escaped = false;
			}
			else
			{
				escaped = false;
			}
			position++;
		}
		return depth == 0;
	}

	public static bool SkipLiteralStrings(byte[] data, ref int position, int end, bool throwOnError)
	{
		SkipWhitespace(data, ref position, end);
		while (position < end && data[position] == 40)
		{
			int start = position;
			if (!SkipLiteralString(data, ref position, end))
			{
				if (throwOnError)
				{
					// The message is formatted with the start offset of the string that did not
					// balance.
					throw new ArgumentException(string.Format(StringTable2.ezih(935726902), start));
				}
				return false;
			}
			SkipWhitespace(data, ref position, end);
		}
		return true;
	}
}
