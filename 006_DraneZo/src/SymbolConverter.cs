/*
 * Converts FormatInfo values to and from their text symbols. ToSymbol maps three values to
 * strings, maps Unspecified to null, and throws for anything else. The two parsers map strings
 * back, one matching exactly and one after lowercasing the input.
 */
using System;

internal static class SymbolConverter
{
	public static string ToSymbol(FormatInfo format)
	{
		switch (format)
		{
		default:
			// Reached for any value outside the four named members, such as an integer cast to
			// FormatInfo.
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		case FormatInfo.None:
			return StringDecoder2.GetString(1580722351);
		case FormatInfo.Simple:
			return StringDecoder2.GetString(1580336359);
		case FormatInfo.Complex:
			return StringDecoder2.GetString(1580296410);
		case FormatInfo.Unspecified:
			// Unspecified has no symbol here, yet both parsers accept a separate string for it. So
			// ToSymbol followed by TryParseSymbol does not give this value back.
			return null;
		}
	}

	public static bool TryParseSymbol(string symbol, out FormatInfo format)
	{
		if (symbol == StringDecoder2.GetString(1580722351))
		{
			format = FormatInfo.None;
			return true;
		}
		if (symbol == StringDecoder2.GetString(1580336359))
		{
			format = FormatInfo.Simple;
			return true;
		}
		if (symbol == StringDecoder2.GetString(1580296410))
		{
			format = FormatInfo.Complex;
			return true;
		}
		if (symbol == StringDecoder2.GetString(1580666726))
		{
			format = FormatInfo.Unspecified;
			return true;
		}
		// On failure, format is still set to None, so callers must check the return value rather
		// than the out value.
		format = FormatInfo.None;
		return false;
	}

	public static bool TryParseSymbolIgnoreCase(string symbol, out FormatInfo format)
	{
		// ToLower uses the current culture, and a null symbol makes this line throw.
		string lower = symbol.ToLower();
		if (lower == StringDecoder2.GetString(1580722351))
		{
			format = FormatInfo.None;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580336359))
		{
			format = FormatInfo.Simple;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580296424))
		{
			format = FormatInfo.Complex;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580666726))
		{
			format = FormatInfo.Unspecified;
			return true;
		}
		format = FormatInfo.None;
		return false;
	}
}
