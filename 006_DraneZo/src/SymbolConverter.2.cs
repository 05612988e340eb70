/*
 * Converts TokenKind values to and from string-table symbols. ToSymbol maps the four Level kinds
 * to four symbols and Undefined to null, and it throws for anything else. The parse methods test
 * the same four symbols plus one more that means Undefined. They return false with Level0 when
 * nothing matches.
 */
using System;

internal static class SymbolConverter
{
	public static string ToSymbol(TokenTypes.TokenKind kind)
	{
		switch (kind)
		{
		default:
			// Reached for any enum value without a case, including undefined numeric casts.
			throw new ArgumentException(StringTable5.Lookup(-845015779));
		case TokenTypes.TokenKind.Level0:
			return StringTable5.Lookup(-845106003);
		case TokenTypes.TokenKind.Level1:
			return StringTable5.Lookup(-845105986);
		case TokenTypes.TokenKind.Level2:
			return StringTable5.Lookup(-845105844);
		case TokenTypes.TokenKind.Level3:
			return StringTable5.Lookup(-845105831);
		case TokenTypes.TokenKind.Undefined:
			return null;
		}
	}

	public static bool TryParseSymbol(string text, out TokenTypes.TokenKind kind)
	{
		if (text == StringTable5.Lookup(-845106003))
		{
			kind = TokenTypes.TokenKind.Level0;
			return true;
		}
		if (text == StringTable5.Lookup(-845105986))
		{
			kind = TokenTypes.TokenKind.Level1;
			return true;
		}
		if (text == StringTable5.Lookup(-845105844))
		{
			kind = TokenTypes.TokenKind.Level2;
			return true;
		}
		if (text == StringTable5.Lookup(-845105831))
		{
			kind = TokenTypes.TokenKind.Level3;
			return true;
		}
		if (text == StringTable5.Lookup(-844714411))
		{
			kind = TokenTypes.TokenKind.Undefined;
			return true;
		}
		// Level0 is also a valid match, so callers must check the return value instead of the out
		// value.
		kind = TokenTypes.TokenKind.Level0;
		return false;
	}

	public static bool TryParseSymbolIgnoreCase(string text, out TokenTypes.TokenKind kind)
	{
		// Only the input is lowered, and culture-sensitively, so a match needs table symbols that
		// are already lowercase; null text throws here.
		string lower = text.ToLower();
		if (lower == StringTable5.Lookup(-845106003))
		{
			kind = TokenTypes.TokenKind.Level0;
			return true;
		}
		if (lower == StringTable5.Lookup(-845105986))
		{
			kind = TokenTypes.TokenKind.Level1;
			return true;
		}
		if (lower == StringTable5.Lookup(-845105844))
		{
			kind = TokenTypes.TokenKind.Level2;
			return true;
		}
		if (lower == StringTable5.Lookup(-845105831))
		{
			kind = TokenTypes.TokenKind.Level3;
			return true;
		}
		if (lower == StringTable5.Lookup(-844714411))
		{
			kind = TokenTypes.TokenKind.Undefined;
			return true;
		}
		kind = TokenTypes.TokenKind.Level0;
		return false;
	}
}
