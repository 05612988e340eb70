/*
 * Maps each SecondaryKind to a keyword string and parses keywords back. ToText returns null for
 * Unspecified and throws ArgumentException for any value outside the named cases. Both parsers
 * switch first on the string's length and, at length 10, on its first character, so each input is
 * compared with at most one keyword. On a miss they return false and set the out value to First.
 */
using System;

internal static class KeywordConverter
{
	public static string ToText(EncodingOptions.SecondaryKind kind)
	{
		switch (kind)
		{
			case EncodingOptions.SecondaryKind.First:
				return StringTable5.Lookup(-844747028);
			case EncodingOptions.SecondaryKind.Second:
				return StringTable5.Lookup(-844725256);
			case EncodingOptions.SecondaryKind.Third:
				return StringTable5.Lookup(-844725259);
			case EncodingOptions.SecondaryKind.Fourth:
				return StringTable5.Lookup(-844725274);
			case EncodingOptions.SecondaryKind.Fifth:
				return StringTable5.Lookup(-844711717);
			case EncodingOptions.SecondaryKind.Sixth:
				return StringTable5.Lookup(-845095612);
			case EncodingOptions.SecondaryKind.Unspecified:
				return null;
			default:
				throw new ArgumentException(StringTable5.Lookup(-845015779));
		}
	}

	/// <summary>
	/// Matching is exact and case-sensitive, and null or any unlisted text returns false. The
	/// Unspecified keyword parses here, but ToText gives null for that kind instead of the keyword.
	/// </summary>
	public static bool TryParseKeyword(string text, out EncodingOptions.SecondaryKind kind)
	{
		if (text != null)
		{
			switch (text.Length)
			{
				case 3:
					if (text == StringTable5.Lookup(-844725256))
					{
						kind = EncodingOptions.SecondaryKind.Second;
						return true;
					}
					break;
				case 4:
					if (text == StringTable5.Lookup(-844747028))
					{
						kind = EncodingOptions.SecondaryKind.First;
						return true;
					}
					break;
				case 5:
					if (text == StringTable5.Lookup(-844711717))
					{
						kind = EncodingOptions.SecondaryKind.Fifth;
						return true;
					}
					break;
				case 6:
					if (text == StringTable5.Lookup(-844725259))
					{
						kind = EncodingOptions.SecondaryKind.Third;
						return true;
					}
					break;
				case 9:
					if (text == StringTable5.Lookup(-845095612))
					{
						kind = EncodingOptions.SecondaryKind.Sixth;
						return true;
					}
					break;
				case 10:
					// Two keywords have length 10, and the first character, 'n' or 'u', chooses
					// which one is compared.
					if (text[0] == 'n')
					{
						if (text == StringTable5.Lookup(-844714411))
						{
							kind = EncodingOptions.SecondaryKind.Unspecified;
							return true;
						}
					}
					else if (text[0] == 'u')
					{
						if (text == StringTable5.Lookup(-844725274))
						{
							kind = EncodingOptions.SecondaryKind.Fourth;
							return true;
						}
					}
					break;
			}
		}
		kind = EncodingOptions.SecondaryKind.First;
		return false;
	}

	/// <summary>
	/// Lower-cases the text with the current culture, then dispatches the same way as
	/// TryParseKeyword. A null text throws at ToLower before the null check runs. At length 9 it
	/// compares against a different looked-up string than the case-sensitive parser.
	/// </summary>
	public static bool TryParseKeywordIgnoreCase(string text, out EncodingOptions.SecondaryKind kind)
	{
		string lower = text.ToLower();
		if (lower != null)
		{
			switch (lower.Length)
			{
				case 3:
					if (lower == StringTable5.Lookup(-844725256))
					{
						kind = EncodingOptions.SecondaryKind.Second;
						return true;
					}
					break;
				case 4:
					if (lower == StringTable5.Lookup(-844747028))
					{
						kind = EncodingOptions.SecondaryKind.First;
						return true;
					}
					break;
				case 5:
					if (lower == StringTable5.Lookup(-844711717))
					{
						kind = EncodingOptions.SecondaryKind.Fifth;
						return true;
					}
					break;
				case 6:
					if (lower == StringTable5.Lookup(-844725259))
					{
						kind = EncodingOptions.SecondaryKind.Third;
						return true;
					}
					break;
				case 9:
					if (lower == StringTable5.Lookup(-845095596))
					{
						kind = EncodingOptions.SecondaryKind.Sixth;
						return true;
					}
					break;
				case 10:
					if (lower[0] == 'n')
					{
						if (lower == StringTable5.Lookup(-844714411))
						{
							kind = EncodingOptions.SecondaryKind.Unspecified;
							return true;
						}
					}
					else if (lower[0] == 'u')
					{
						if (lower == StringTable5.Lookup(-844725274))
						{
							kind = EncodingOptions.SecondaryKind.Fourth;
							return true;
						}
					}
					break;
			}
		}
		kind = EncodingOptions.SecondaryKind.First;
		return false;
	}
}
