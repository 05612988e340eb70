/*
 * Parses an unsigned integer whose base is set by its start: a looked-up two-character prefix
 * selects hex, a leading '0' selects octal, and anything else is decimal.
 */
using System;

internal sealed class UnsignedParser
{
	public NodeList7<uint> ParseUnsigned(string text, out bool hasPrefix)
	{
		hasPrefix = false;
		var reader = new CharReader2(text);
		reader.MoveNext();
		var radix = 10;
		var start = 0;
		if (reader.Remaining() >= 2 && reader.StartsWith(StringTable5.Lookup(-845000018), true))
		{
			hasPrefix = true;
			radix = 16;
			start = 2;
			reader.MoveNext();
			reader.MoveNext();
		}
		else if (reader.Remaining() >= 2 && reader.Peek() == '0')
		{
			hasPrefix = true;
			radix = 8;
			start = 1;
			reader.MoveNext();
		}
		// If nothing is left after the prefix, as with empty text, the result is 0.
		if (reader.IsAtEnd())
		{
			return new NodeList7<uint>(0u);
		}
		if (!reader.HasDigits(radix))
		{
			// Digits that are not valid in the chosen base give an empty result instead of an
			// exception.
			return new NodeList7<uint>();
		}
		// start skips the prefix; for example "017" gives start 1 and base 8, so "17" converts to
		// 15.
		return new NodeList7<uint>(Convert.ToUInt32(text.Substring(start), radix));
	}
}
