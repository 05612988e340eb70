/*
 * Holds the names of the 14 FontDescriptor4 cases and answers name questions with them: keyword
 * tests, unit parsing and printing, alias and fallback maps, image format names and character
 * checks. keywordLookup is filled when the type initializes. The normalized keyword set, the
 * aliases and the fallbacks are built on first request under the shared syncRoot lock with a
 * double null check, then reused. IsKeyword tries the exact lowercase lookup first, so the
 * normalized set is built only after an exact match fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal static class KeywordTable2
{
	/// <summary>
	/// Uses the same encoded ids in the same order as UnitName, so element i is the name of the
	/// i-th case there, from yxwc to yxwp. Each call returns a new array.
	/// </summary>
	internal static string[] GetKeywords()
	{
		int index = 0;
		string[] keywords = new string[14];
		keywords[index++] = StringDecoder2.GetString(1580666589);
		keywords[index++] = StringDecoder2.GetString(1580463081);
		keywords[index++] = StringDecoder2.GetString(1580498014);
		keywords[index++] = StringDecoder2.GetString(1580719029);
		keywords[index++] = StringDecoder2.GetString(1580666542);
		keywords[index++] = StringDecoder2.GetString(1580228842);
		keywords[index++] = StringDecoder2.GetString(1580228825);
		keywords[index++] = StringDecoder2.GetString(1580665056);
		keywords[index++] = StringDecoder2.GetString(1580666615);
		keywords[index++] = StringDecoder2.GetString(1580665203);
		keywords[index++] = StringDecoder2.GetString(1580665327);
		keywords[index++] = StringDecoder2.GetString(1580665181);
		keywords[index++] = StringDecoder2.GetString(1580665148);
		keywords[index++] = StringDecoder2.GetString(1580665244);
		return keywords;
	}

	/// <summary>
	/// Holds each keyword after NormalizeName. For every keyword that contains the decoded search
	/// text, it also holds a copy with that text replaced, so both spellings match. Both texts are
	/// lowercased to line up with the lowercase lookup keys.
	/// </summary>
	private static HashSet<string> GetNormalizedKeywords()
	{
		// The unlocked check skips the lock once the set exists. The check inside the lock stops
		// two threads that both saw null from building the set twice.
		if (KeywordTable2.normalizedKeywords == null)
		{
			object lockObject = KeywordTable2.syncRoot;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				if (KeywordTable2.normalizedKeywords == null)
				{
					HashSet<string> set = new HashSet<string>();
					string search = StringDecoder2.GetString(1580467904).ToLowerInvariant();
					string replacement = StringDecoder2.GetString(1580665426).ToLowerInvariant();
					foreach (string key in KeywordTable2.keywordLookup.Keys)
					{
						string normalized = KeywordTable2.NormalizeName(key);
						set.Add(normalized);
						if (normalized.Contains(search))
						{
							set.Add(normalized.Replace(search, replacement));
						}
					}
					KeywordTable2.normalizedKeywords = set;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(lockObject);
				}
			}
		}
		return KeywordTable2.normalizedKeywords;
	}

	/// <summary>
	/// Builds a two-entry map once. The second key is UnitName(yxwd), so it follows the printed
	/// name of that case.
	/// </summary>
	internal static Dictionary<string, string> GetAliases()
	{
		if (KeywordTable2.aliases != null)
		{
			return KeywordTable2.aliases;
		}
		object lockObject = KeywordTable2.syncRoot;
		bool lockTaken = false;
		try
		{
			Monitor.Enter(lockObject, ref lockTaken);
			if (KeywordTable2.aliases == null)
			{
				Dictionary<string, string> map = new Dictionary<string, string>();
				map.Add(StringDecoder2.GetString(1581149935), StringDecoder2.GetString(1581149947));
				map.Add(KeywordTable2.UnitName(FontDescriptor4.yxwd), StringDecoder2.GetString(1580728209));
				KeywordTable2.aliases = map;
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(lockObject);
			}
		}
		return KeywordTable2.aliases;
	}

	/// <summary>
	/// Builds the five-entry map once; two keys share one value. The fourth value is the first
	/// decoded font name if FontCatalog.aldb().aldj returns non-null for it, and the second name
	/// otherwise. That choice is cached for later calls.
	/// </summary>
	internal static Dictionary<string, string> GetFallbacks()
	{
		if (KeywordTable2.fallbacks != null)
		{
			return KeywordTable2.fallbacks;
		}
		object lockObject = KeywordTable2.syncRoot;
		bool lockTaken = false;
		try
		{
			Monitor.Enter(lockObject, ref lockTaken);
			if (KeywordTable2.fallbacks == null)
			{
				Dictionary<string, string> map = new Dictionary<string, string>();
				map.Add(StringDecoder2.GetString(1581149833), StringDecoder2.GetString(1580379404));
				map.Add(StringDecoder2.GetString(1581149849), StringDecoder2.GetString(1581179436));
				map.Add(StringDecoder2.GetString(1581149871), StringDecoder2.GetString(1581179436));
				string fontName = StringDecoder2.GetString(1581149858);
				if (FontCatalog.aldb().aldj(fontName) == null)
				{
					fontName = StringDecoder2.GetString(1581149392);
				}
				map.Add(StringDecoder2.GetString(1581149875), fontName);
				map.Add(StringDecoder2.GetString(1581148480), StringDecoder2.GetString(1581149376));
				KeywordTable2.fallbacks = map;
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(lockObject);
			}
		}
		return KeywordTable2.fallbacks;
	}

	/// <summary>
	/// Only key presence is read, so the value is just 1. Assigning through the indexer lets
	/// duplicate lowercased keywords collapse instead of throwing.
	/// </summary>
	private static Dictionary<string, int> BuildKeywordLookup()
	{
		Dictionary<string, int> lookup = new Dictionary<string, int>();
		foreach (string keyword in KeywordTable2.GetKeywords())
		{
			lookup[keyword.ToLower()] = 1;
		}
		return lookup;
	}

	/// <summary>
	/// Null gives false. Otherwise it tries an exact lowercase hit, then removes the four markers,
	/// lowercases the result and tests it against the normalized set.
	/// </summary>
	internal static bool IsKeyword(string name)
	{
		if (name != null)
		{
			bool found = KeywordTable2.keywordLookup.ContainsKey(name.ToLower());
			if (found)
			{
				return true;
			}
			string stripped = KeywordTable2.StripAllMarkers(name).ToLower();
			return KeywordTable2.GetNormalizedKeywords().Contains(stripped);
		}
		return false;
	}

	internal static bool TryParseUnit(string name, out FontDescriptor4 unit)
	{
		// For example, "Ab-c,d" becomes "ab_c_d" before matching. A null name throws here.
		string normalized = name.Replace('-', '_').Replace(',', '_').ToLower();
		return KeywordTable2.TryParseUnitName(normalized, out unit);
	}

	internal static string UnitToString(FontDescriptor4 unit)
	{
		return KeywordTable2.UnitName(unit);
	}

	/// <summary>
	/// yxwh accepts two spellings, yxwl and yxwo four each, and every other case one. On no match
	/// it returns false and still assigns yxwc to the out value.
	/// </summary>
	internal static bool TryParseUnitName(string name, out FontDescriptor4 unit)
	{
		bool found = true;
		string text = name.ToLower();
		if (text == StringDecoder2.GetString(1581148496))
		{
			unit = FontDescriptor4.yxwc;
		}
		else if (text == StringDecoder2.GetString(1580665639))
		{
			unit = FontDescriptor4.yxwd;
		}
		else if (text == StringDecoder2.GetString(1580665812))
		{
			unit = FontDescriptor4.yxwe;
		}
		else if (text == StringDecoder2.GetString(1580665779))
		{
			unit = FontDescriptor4.yxwf;
		}
		else if (text == StringDecoder2.GetString(1581148514))
		{
			unit = FontDescriptor4.yxwg;
		}
		else if (text == StringDecoder2.GetString(1581148429) || text == StringDecoder2.GetString(1581148440))
		{
			unit = FontDescriptor4.yxwh;
		}
		else if (text == StringDecoder2.GetString(1581148452))
		{
			unit = FontDescriptor4.yxwi;
		}
		else if (text == StringDecoder2.GetString(1580665749))
		{
			unit = FontDescriptor4.yxwj;
		}
		else if (text == StringDecoder2.GetString(1581148465))
		{
			unit = FontDescriptor4.yxwk;
		}
		else if (text == StringDecoder2.GetString(1581148659) || text == StringDecoder2.GetString(1581148650) || text == StringDecoder2.GetString(1581148577) || text == StringDecoder2.GetString(1581148610))
		{
			unit = FontDescriptor4.yxwl;
		}
		else if (text == StringDecoder2.GetString(1581148239))
		{
			unit = FontDescriptor4.yxwm;
		}
		else if (text == StringDecoder2.GetString(1581148568))
		{
			unit = FontDescriptor4.yxwn;
		}
		else if (text == StringDecoder2.GetString(1581148162) || text == StringDecoder2.GetString(1581148281) || text == StringDecoder2.GetString(1581148199) || text == StringDecoder2.GetString(1581148245))
		{
			unit = FontDescriptor4.yxwo;
		}
		else if (text == StringDecoder2.GetString(1581148361))
		{
			unit = FontDescriptor4.yxwp;
		}
		else
		{
			found = false;
			unit = FontDescriptor4.yxwc;
		}
		return found;
	}

	/// <summary>
	/// Any value without a case, such as a cast integer, throws ArgumentOutOfRangeException.
	/// </summary>
	internal static string UnitName(FontDescriptor4 unit)
	{
		switch (unit)
		{
		case FontDescriptor4.yxwc:
			return StringDecoder2.GetString(1580666589);
		case FontDescriptor4.yxwd:
			return StringDecoder2.GetString(1580463081);
		case FontDescriptor4.yxwe:
			return StringDecoder2.GetString(1580498014);
		case FontDescriptor4.yxwf:
			return StringDecoder2.GetString(1580719029);
		case FontDescriptor4.yxwg:
			return StringDecoder2.GetString(1580666542);
		case FontDescriptor4.yxwh:
			return StringDecoder2.GetString(1580228842);
		case FontDescriptor4.yxwi:
			return StringDecoder2.GetString(1580228825);
		case FontDescriptor4.yxwj:
			return StringDecoder2.GetString(1580665056);
		case FontDescriptor4.yxwk:
			return StringDecoder2.GetString(1580666615);
		case FontDescriptor4.yxwl:
			return StringDecoder2.GetString(1580665203);
		case FontDescriptor4.yxwm:
			return StringDecoder2.GetString(1580665327);
		case FontDescriptor4.yxwn:
			return StringDecoder2.GetString(1580665181);
		case FontDescriptor4.yxwo:
			return StringDecoder2.GetString(1580665148);
		case FontDescriptor4.yxwp:
			return StringDecoder2.GetString(1580665244);
		}
		throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581148371));
	}

	/// <summary>
	/// Removes three decoded markers, then drops a leading tag made of six uppercase letters and a
	/// '+'. With no markers present, "ABCDEF+Body" becomes "Body". "ABcDEF+Body" stays unchanged
	/// because of the lowercase letter, and "ABCDE+Body" stays unchanged because index 6 is not
	/// '+'.
	/// </summary>
	public static string NormalizeName(string name)
	{
		string text = name;
		text = text.Replace(StringDecoder2.GetString(1580698598), string.Empty).Replace(StringDecoder2.GetString(1580706615), string.Empty).Replace(StringDecoder2.GetString(1580709144), string.Empty);
		if (text.Length > 6)
		{
			if (text[6] == '+')
			{
				for (int i = 0; i < 6; i++)
				{
					if (!char.IsUpper(text[i]))
					{
						return text;
					}
				}
				text = text.Remove(0, 7);
			}
		}
		return text;
	}

	/// <summary>
	/// Applies NormalizeName's three removals plus a fourth marker, but removes no tag.
	/// </summary>
	private static string StripAllMarkers(string name)
	{
		string text = name;
		return text.Replace(StringDecoder2.GetString(1580698598), string.Empty).Replace(StringDecoder2.GetString(1580706615), string.Empty).Replace(StringDecoder2.GetString(1580709144), string.Empty).Replace(StringDecoder2.GetString(1580711826), string.Empty);
	}

	internal static string FormatName(ImageFormat2 format)
	{
		switch (format)
		{
		case ImageFormat2.lzwx:
			return StringDecoder2.GetString(1580472397);
		case ImageFormat2.lzwy:
			return StringDecoder2.GetString(1581148388);
		case ImageFormat2.lzwz:
			return StringDecoder2.GetString(1580230329);
		case ImageFormat2.lzxa:
			return StringDecoder2.GetString(1581148301);
		case ImageFormat2.lzxb:
			return StringDecoder2.GetString(1581148312);
		case ImageFormat2.lzxd:
			return StringDecoder2.GetString(1581148320);
		case ImageFormat2.lzxe:
			return StringDecoder2.GetString(1581149000);
		case ImageFormat2.lzxf:
			return StringDecoder2.GetString(1581149037);
		case ImageFormat2.lzxg:
			return StringDecoder2.GetString(1581149040);
		case ImageFormat2.lzxh:
			return StringDecoder2.GetString(1581148954);
		case ImageFormat2.lzxi:
			return StringDecoder2.GetString(1580718664);
		case ImageFormat2.lzxj:
			return StringDecoder2.GetString(1581148967);
		case ImageFormat2.lzxk:
			return StringDecoder2.GetString(1580497591);
		}
		throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581149128));
	}

	/// <summary>
	/// Accepts space through '~', U+00E8 to U+00EB, U+00F8 to U+00FB, and U+00E1, U+00E3, U+00F1
	/// and U+00F5. Any other character passes only if it lies in U+00A1 to U+00D0 and is not one of
	/// six excluded ones. So 'é' (U+00E9) passes, while '°' (U+00B0), 'Ñ' (U+00D1) and a tab fail.
	/// An empty string gives true.
	/// </summary>
	internal static bool IsPrintableText(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if ((c >= ' ' && c <= '~') || (c >= '\u00F8' && c <= '\u00FB') || (c >= '\u00E8' && c <= '\u00EB'))
			{
				continue;
			}
			switch (c)
			{
			case '\u00E1':
			case '\u00E3':
			case '\u00F1':
			case '\u00F5':
				continue;
			// These fall inside U+00A1 to U+00D0, so they must be rejected before the range test
			// below.
			case '\u00B0':
			case '\u00B5':
			case '\u00BE':
			case '\u00C0':
			case '\u00C9':
			case '\u00CC':
				return false;
			}
			if (c < '\u00A1' || c > '\u00D0')
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Every character must pass efrk of the handler for ImageFormat2.lzxa, and the check stops at
	/// the first rejection. An empty string gives true.
	/// </summary>
	internal static bool HasAllowedChars(string text)
	{
		BaseMap map = HandlerRegistry2.GetOrCreateHandler(ImageFormat2.lzxa);
		for (int i = 0; i < text.Length; i++)
		{
			if (!map.efrk(text[i]))
			{
				return false;
			}
		}
		return true;
	}

	internal static bool HasNullChar(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '\0')
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only adjacent '\0' pairs count, so "a\0\0" gives true and "\0a\0" gives false. The loop
	/// stops one short so text[i + 1] stays in range.
	/// </summary>
	internal static bool HasDoubleNullChar(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		for (int i = 0; i < text.Length - 1; i++)
		{
			if (text[i] == '\0' && text[i + 1] == '\0')
			{
				return true;
			}
		}
		return false;
	}

	private static HashSet<string> normalizedKeywords;

	/// <summary>
	/// It is filled with the type before any method runs, so readers use it without locking.
	/// </summary>
	private static Dictionary<string, int> keywordLookup = KeywordTable2.BuildKeywordLookup();

	private static Dictionary<string, string> aliases = null;

	private static Dictionary<string, string> fallbacks = null;

	/// <summary>
	/// The one lock shared by all three lazy builders.
	/// </summary>
	private static readonly object syncRoot = new object();
}
