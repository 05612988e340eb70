/*
 * Maps integer code points to numeric script codes by testing fixed ranges, and summarises a
 * character source by those codes. ClassifyCode runs the range predicates in a fixed order and
 * returns the code of the first match. Some of those results pass through AdjustCode, which adds
 * 1000 while useOffsetCodes is set. 998 covers CharacterClassifier3.IsBreakingSpace hits,
 * punctuation, ASCII digits and anything unmatched. GetSortedCodes and GetMostFrequentCode feed
 * every character of an ICharSource through ClassifyCode. A pair of dictionaries maps codes to
 * names and back; InitializeCodes fills both together on the first name or value lookup.
 */
using System;
using System.Collections.Generic;

internal sealed class ScriptCodeClassifier
{
	/// <summary>
	/// Read only by AdjustCode; nothing in this class assigns it, so as shown the 1000 offset is
	/// always applied.
	/// </summary>
	private static bool useOffsetCodes = true;

	/// <summary>
	/// Code-to-name map, null until InitializeCodes runs; it is always published together with
	/// codeValues.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, string> codeNames;

	/// <summary>
	/// Name-to-code map, the reverse direction of codeNames, built in the same InitializeCodes
	/// call.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, int> codeValues;

	/// <summary>
	/// Checks ASCII symbol runs that skip letters and digits, part of the Latin-1 block plus the
	/// single points 215 and 247, and 8192 to 8303. ClassifyCode tests this before any script, so
	/// these points all map to 998.
	/// </summary>
	public static bool IsPunctuation(int codePoint)
	{
		if (codePoint >= 33 && codePoint <= 47) return true;
		if (codePoint >= 58 && codePoint <= 64) return true;
		if (codePoint >= 95 && codePoint <= 96) return true;
		if (codePoint >= 126 && codePoint <= 126) return true;
		if (codePoint >= 161 && codePoint <= 191) return true;
		if (codePoint >= 215 && codePoint <= 215) return true;
		if (codePoint >= 247 && codePoint <= 247) return true;
		if (codePoint >= 8192 && codePoint <= 8303) return true;
		return false;
	}

	public static bool IsAsciiDigit(int codePoint)
	{
		if (codePoint >= 48 && codePoint <= 57) return true;
		return false;
	}

	/// <summary>
	/// The second range overlaps IsLatin's 64256 to 64271. ClassifyCode tests Latin first, so in
	/// ClassifyCode only 64272 to 64335 of that range come out as 125.
	/// </summary>
	public static bool IsHebrew(int codePoint)
	{
		if (codePoint >= 1424 && codePoint <= 1535) return true;
		if (codePoint >= 64256 && codePoint <= 64335) return true;
		return false;
	}

	public static bool IsMongolian(int codePoint)
	{
		if (codePoint >= 6144 && codePoint <= 6319) return true;
		return false;
	}

	public static bool IsArabic(int codePoint)
	{
		if (codePoint >= 1536 && codePoint <= 1791) return true;
		if (codePoint >= 1872 && codePoint <= 1919) return true;
		if (codePoint >= 64336 && codePoint <= 65023) return true;
		if (codePoint >= 65136 && codePoint <= 65279) return true;
		return false;
	}

	public static bool IsGreek(int codePoint)
	{
		if (codePoint >= 880 && codePoint <= 1023) return true;
		if (codePoint >= 7936 && codePoint <= 8191) return true;
		return false;
	}

	/// <summary>
	/// Several adjacent ranges are listed separately, such as 256 to 383 and 384 to 591, which
	/// together run continuously. 215 and 247 fall between the Latin-1 letter runs and are left to
	/// IsPunctuation.
	/// </summary>
	public static bool IsLatin(int codePoint)
	{
		if (codePoint >= 65 && codePoint <= 90) return true;
		if (codePoint >= 97 && codePoint <= 122) return true;
		if (codePoint >= 192 && codePoint <= 214) return true;
		if (codePoint >= 216 && codePoint <= 223) return true;
		if (codePoint >= 224 && codePoint <= 246) return true;
		if (codePoint >= 248 && codePoint <= 255) return true;
		if (codePoint >= 256 && codePoint <= 383) return true;
		if (codePoint >= 384 && codePoint <= 591) return true;
		if (codePoint >= 7680 && codePoint <= 7935) return true;
		if (codePoint >= 11360 && codePoint <= 11391) return true;
		if (codePoint >= 42784 && codePoint <= 43007) return true;
		if (codePoint >= 64256 && codePoint <= 64271) return true;
		return false;
	}

	public static bool IsCyrillic(int codePoint)
	{
		if (codePoint >= 1024 && codePoint <= 1279) return true;
		if (codePoint >= 1280 && codePoint <= 1327) return true;
		if (codePoint >= 11744 && codePoint <= 11775) return true;
		if (codePoint >= 42560 && codePoint <= 42655) return true;
		return false;
	}

	public static bool IsGeorgian(int codePoint)
	{
		if (codePoint >= 4256 && codePoint <= 4351) return true;
		if (codePoint >= 11520 && codePoint <= 11567) return true;
		return false;
	}

	public static bool IsHangul(int codePoint)
	{
		if (codePoint >= 4352 && codePoint <= 4607) return true;
		if (codePoint >= 12592 && codePoint <= 12687) return true;
		if (codePoint >= 43360 && codePoint <= 43391) return true;
		if (codePoint >= 44032 && codePoint <= 55203) return true;
		if (codePoint >= 55216 && codePoint <= 55295) return true;
		return false;
	}

	public static bool IsGurmukhi(int codePoint)
	{
		if (codePoint >= 2560 && codePoint <= 2687) return true;
		return false;
	}

	public static bool IsDevanagari(int codePoint)
	{
		if (codePoint >= 2304 && codePoint <= 2431) return true;
		if (codePoint >= 43232 && codePoint <= 43263) return true;
		return false;
	}

	public static bool IsGujarati(int codePoint)
	{
		if (codePoint >= 2688 && codePoint <= 2815) return true;
		return false;
	}

	public static bool IsBengali(int codePoint)
	{
		if (codePoint >= 2432 && codePoint <= 2559) return true;
		return false;
	}

	public static bool IsOriya(int codePoint)
	{
		if (codePoint >= 2816 && codePoint <= 2943) return true;
		return false;
	}

	public static bool IsTibetan(int codePoint)
	{
		if (codePoint >= 3840 && codePoint <= 4095) return true;
		return false;
	}

	public static bool IsTelugu(int codePoint)
	{
		if (codePoint >= 3072 && codePoint <= 3199) return true;
		return false;
	}

	/// <summary>
	/// Covers 3200 to 3327, the block right after IsTelugu's range. ClassifyCode gives it its own
	/// code, 345, rather than Telugu's 340.
	/// </summary>
	public static bool IsTeluguRange(int codePoint)
	{
		if (codePoint >= 3200 && codePoint <= 3327) return true;
		return false;
	}

	public static bool IsTamil(int codePoint)
	{
		if (codePoint >= 2944 && codePoint <= 3071) return true;
		return false;
	}

	public static bool IsMalayalam(int codePoint)
	{
		if (codePoint >= 3328 && codePoint <= 3455) return true;
		return false;
	}

	public static bool IsSinhala(int codePoint)
	{
		if (codePoint >= 3456 && codePoint <= 3583) return true;
		return false;
	}

	public static bool IsMyanmar(int codePoint)
	{
		if (codePoint >= 4096 && codePoint <= 4255) return true;
		if (codePoint >= 43616 && codePoint <= 43647) return true;
		return false;
	}

	public static bool IsThai(int codePoint)
	{
		if (codePoint >= 3584 && codePoint <= 3711) return true;
		return false;
	}

	public static bool IsKhmer(int codePoint)
	{
		if (codePoint >= 6016 && codePoint <= 6143) return true;
		if (codePoint >= 6624 && codePoint <= 6655) return true;
		return false;
	}

	public static bool IsLao(int codePoint)
	{
		if (codePoint >= 3712 && codePoint <= 3839) return true;
		return false;
	}

	public static bool IsEthiopic(int codePoint)
	{
		if (codePoint >= 4608 && codePoint <= 4991) return true;
		if (codePoint >= 4992 && codePoint <= 5023) return true;
		if (codePoint >= 11648 && codePoint <= 11743) return true;
		if (codePoint >= 43776 && codePoint <= 43823) return true;
		return false;
	}

	/// <summary>
	/// The ranges above 65535 can only match if the caller passes a full code point rather than a
	/// single UTF-16 unit.
	/// </summary>
	public static bool IsCjkIdeograph(int codePoint)
	{
		if (codePoint >= 13312 && codePoint <= 19903) return true;
		if (codePoint >= 19968 && codePoint <= 40959) return true;
		if (codePoint >= 63744 && codePoint <= 64255) return true;
		if (codePoint >= 131072 && codePoint <= 173791) return true;
		if (codePoint >= 173824 && codePoint <= 177983) return true;
		if (codePoint >= 194560 && codePoint <= 195103) return true;
		return false;
	}

	public static bool IsBopomofo(int codePoint)
	{
		if (codePoint >= 12544 && codePoint <= 12591) return true;
		return false;
	}

	public static bool IsHiragana(int codePoint)
	{
		if (codePoint >= 12352 && codePoint <= 12447) return true;
		return false;
	}

	public static bool IsKatakana(int codePoint)
	{
		if (codePoint >= 12448 && codePoint <= 12543) return true;
		if (codePoint >= 12784 && codePoint <= 12799) return true;
		return false;
	}

	/// <summary>
	/// The first predicate that matches decides, so order matters where ranges overlap. For
	/// example, 64260 lies in both IsLatin and IsHebrew and returns 215 because Latin is tested
	/// first. Katakana and Hiragana share 410. The Indic-block codes go through AdjustCode: with
	/// the offset on, Devanagari point 2325 yields 315 + 1000 = 1315. Tibetan 330 and Sinhala 348
	/// are returned without adjustment.
	/// </summary>
	public static int ClassifyCode(int codePoint)
	{
		if (CharacterClassifier3.IsBreakingSpace(codePoint)) return 998;
		if (IsPunctuation(codePoint)) return 998;
		if (IsAsciiDigit(codePoint)) return 998;
		if (IsLatin(codePoint)) return 215;
		if (IsCyrillic(codePoint)) return 220;
		if (IsGreek(codePoint)) return 200;
		if (IsCjkIdeograph(codePoint)) return 500;
		if (IsBopomofo(codePoint)) return 285;
		if (IsKatakana(codePoint)) return 410;
		if (IsHiragana(codePoint)) return 410;
		if (IsHangul(codePoint)) return 286;
		if (IsArabic(codePoint)) return 160;
		if (IsHebrew(codePoint)) return 125;
		if (IsMongolian(codePoint)) return 145;
		if (IsGeorgian(codePoint)) return 240;
		if (IsGurmukhi(codePoint)) return AdjustCode(310);
		if (IsDevanagari(codePoint)) return AdjustCode(315);
		if (IsGujarati(codePoint)) return AdjustCode(320);
		if (IsBengali(codePoint)) return AdjustCode(326);
		if (IsOriya(codePoint)) return AdjustCode(327);
		if (IsTibetan(codePoint)) return 330;
		if (IsTelugu(codePoint)) return AdjustCode(340);
		if (IsTeluguRange(codePoint)) return AdjustCode(345);
		if (IsTamil(codePoint)) return AdjustCode(346);
		if (IsMalayalam(codePoint)) return AdjustCode(347);
		if (IsSinhala(codePoint)) return 348;
		if (IsMyanmar(codePoint)) return 350;
		if (IsThai(codePoint)) return 352;
		if (IsKhmer(codePoint)) return 355;
		if (IsLao(codePoint)) return 356;
		if (IsEthiopic(codePoint)) return 430;
		// Unmatched code points land in the same 998 bucket as spaces, punctuation and digits, so
		// callers cannot tell these cases apart by code.
		return 998;
	}

	/// <summary>
	/// Codes already at or above 1000 pass through unchanged, so applying it twice gives the same
	/// result as once. For example, 310 becomes 1310, and 1310 stays 1310. With useOffsetCodes
	/// false it returns the code as given.
	/// </summary>
	public static int AdjustCode(int code)
	{
		if (useOffsetCodes)
		{
			if (code >= 1000)
			{
				return code;
			}

			return code + 1000;
		}

		return code;
	}

	/// <summary>
	/// Classifies every character, copies the list into an array and sorts it ascending. Duplicates
	/// are kept, so the result has one entry per character, and an empty source gives an empty
	/// array. GetLength is called again on each loop pass.
	/// </summary>
	public static int[] GetSortedCodes(ICharSource source)
	{
		System.Collections.Generic.List<int> codes = new System.Collections.Generic.List<int>();

		for (int index = 0; index < source.GetLength(); index++)
		{
			codes.Add(ClassifyCode(source.GetCharAt(index)));
		}

		int[] result = new int[codes.Count];
		int position = 0;

		foreach (int code in codes)
		{
			result[position++] = code;
		}

		Array.Sort(result);
		return result;
	}

	/// <summary>
	/// Tallies classification codes over the whole source, then picks the most common one other
	/// than 998 and 999.
	/// </summary>
	public static int GetMostFrequentCode(ICharSource source)
	{
		System.Collections.Generic.Dictionary<int, int> counts = new System.Collections.Generic.Dictionary<int, int>();

		for (int index = 0; index < source.GetLength(); index++)
		{
			int code = ClassifyCode(source.GetCharAt(index));
			if (counts.ContainsKey(code))
			{
				int count = counts[code];
				counts[code] = count + 1;
			}
			else
			{
				// A new code starts at 0, not 1, so each stored value is the occurrence count
				// minus one. Every code is offset by the same amount, so the ranking between codes
				// is unchanged.
				counts.Add(code, 0);
			}
		}

		int bestCode = -1;
		int bestCount = -1;

		// Example: "ab1" gives counts {215: 1, 998: 0}; 998 is skipped and 215 is returned.
		foreach (System.Collections.Generic.KeyValuePair<int, int> entry in counts)
		{
			int code = entry.Key;
			if (code == 998 || code == 999)
			{
				continue;
			}

			int count = entry.Value;
			// The comparison is strict, so on a tie the entry met first in the dictionary's
			// enumeration keeps the lead.
			if (count <= bestCount)
			{
				continue;
			}

			bestCount = count;
			bestCode = code;
		}

		// Reached when the source is empty or every character classified as 998 or 999.
		if (bestCode < 0)
		{
			bestCode = 998;
		}

		return bestCode;
	}

	/// <summary>
	/// An unknown name resolves to 998 through GetCodeValue, which the int overload reports as not
	/// known. A null name makes the dictionary's ContainsKey throw ArgumentNullException.
	/// </summary>
	public static bool IsKnownCode(string name)
	{
		return IsKnownCode(GetCodeValue(name));
	}

	/// <summary>
	/// Returns true for exactly the codes that ClassifyCode passes through AdjustCode, in both
	/// plain and +1000 form, plus 350; 1350 is not in the list. Codes such as 330 or 348 return
	/// false. The nested tests split at 347 and 320 only to narrow which comparisons run.
	/// </summary>
	public static bool IsKnownCode(int code)
	{
		if (code <= 347)
		{
			if (code <= 320)
			{
				if (code == 310 || code == 315 || code == 320)
				{
					return true;
				}
			}
			else if (code == 326 || code == 327 || code == 340 || code == 345 || code == 346 || code == 347)
			{
				return true;
			}
		}
		else if (code == 350 || code == 1310 || code == 1315 || code == 1320 || code == 1326 || code == 1327 || code == 1340 || code == 1345 || code == 1346 || code == 1347)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns an empty string for a code with no registered name. The first call triggers
	/// InitializeCodes through GetCodeNames.
	/// </summary>
	public static string GetCodeName(int code)
	{
		System.Collections.Generic.Dictionary<int, string> names = GetCodeNames();
		if (names != null)
		{
			if (names.ContainsKey(code))
			{
				return names[code];
			}
			return string.Empty;
		}

		return string.Empty;
	}

	/// <summary>
	/// An unregistered name returns 998, the same value ClassifyCode uses for unclassified
	/// characters.
	/// </summary>
	public static int GetCodeValue(string name)
	{
		System.Collections.Generic.Dictionary<string, int> values = GetCodeValues();
		if (values != null)
		{
			if (values.ContainsKey(name))
			{
				return values[name];
			}
			return 998;
		}

		return 998;
	}

	/// <summary>
	/// The first registration wins in each direction: a repeated code keeps its first name, and a
	/// repeated name keeps its first code. A later duplicate is ignored rather than throwing.
	/// </summary>
	private static void AddCode(System.Collections.Generic.Dictionary<int, string> names, System.Collections.Generic.Dictionary<string, int> values, int code, string name)
	{
		if (!names.ContainsKey(code)) names.Add(code, name);
		if (!values.ContainsKey(name)) values.Add(name, code);
	}

	/// <summary>
	/// Fills local dictionaries and assigns them to the static fields only after every entry is
	/// added. Anyone reading a field therefore sees either null or a complete map. The names come
	/// from StringDecoder2 at run time.
	/// </summary>
	private static void InitializeCodes()
	{
		System.Collections.Generic.Dictionary<string, int> values = null;
		System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>();
		System.Collections.Generic.Dictionary<string, int> createdValues = new System.Collections.Generic.Dictionary<string, int>();
		values = createdValues;

		AddCode(names, values, 125, StringDecoder2.GetString(1580364097));
		AddCode(names, values, 145, StringDecoder2.GetString(1579525056));
		AddCode(names, values, 160, StringDecoder2.GetString(1580478816));
		AddCode(names, values, 200, StringDecoder2.GetString(1579525077));
		AddCode(names, values, 215, StringDecoder2.GetString(1580480166));
		AddCode(names, values, 220, StringDecoder2.GetString(1579525102));
		AddCode(names, values, 240, StringDecoder2.GetString(1579525091));
		AddCode(names, values, 285, StringDecoder2.GetString(1579525108));
		AddCode(names, values, 286, StringDecoder2.GetString(1579525001));
		AddCode(names, values, 310, StringDecoder2.GetString(1579524994));
		AddCode(names, values, 1310, StringDecoder2.GetString(1579525015));
		AddCode(names, values, 315, StringDecoder2.GetString(1580478796));
		AddCode(names, values, 1315, StringDecoder2.GetString(1580480187));
		AddCode(names, values, 320, StringDecoder2.GetString(1579525032));
		AddCode(names, values, 1320, StringDecoder2.GetString(1579525053));
		AddCode(names, values, 326, StringDecoder2.GetString(1579525046));
		AddCode(names, values, 1326, StringDecoder2.GetString(1579524683));
		AddCode(names, values, 327, StringDecoder2.GetString(1579524700));
		AddCode(names, values, 1327, StringDecoder2.GetString(1579524689));
		AddCode(names, values, 330, StringDecoder2.GetString(1579524714));
		AddCode(names, values, 340, StringDecoder2.GetString(1580478785));
		AddCode(names, values, 1340, StringDecoder2.GetString(1580478810));
		AddCode(names, values, 345, StringDecoder2.GetString(1579524735));
		AddCode(names, values, 1345, StringDecoder2.GetString(1579524720));
		AddCode(names, values, 346, StringDecoder2.GetString(1579524613));
		AddCode(names, values, 1346, StringDecoder2.GetString(1579524638));
		AddCode(names, values, 347, StringDecoder2.GetString(1579524627));
		AddCode(names, values, 1347, StringDecoder2.GetString(1579524644));
		AddCode(names, values, 348, StringDecoder2.GetString(1579524665));
		AddCode(names, values, 350, StringDecoder2.GetString(1579524658));
		AddCode(names, values, 352, StringDecoder2.GetString(1580478831));
		AddCode(names, values, 355, StringDecoder2.GetString(1579524807));
		AddCode(names, values, 356, StringDecoder2.GetString(1579524824));
		AddCode(names, values, 410, StringDecoder2.GetString(1579524845));
		AddCode(names, values, 430, StringDecoder2.GetString(1579524838));
		AddCode(names, values, 500, StringDecoder2.GetString(1579524859));
		// This is the second entry for 410. codeNames keeps the name from the earlier 410 line,
		// but codeValues also gains this name, so two names map back to 410 when the strings
		// differ.
		AddCode(names, values, 410, StringDecoder2.GetString(1579524748));
		// Codes 995, 996 and 999 get names even though ClassifyCode never returns them.
		AddCode(names, values, 995, StringDecoder2.GetString(1579524737));
		AddCode(names, values, 996, StringDecoder2.GetString(1579524762));
		AddCode(names, values, 998, StringDecoder2.GetString(1579524783));
		AddCode(names, values, 999, StringDecoder2.GetString(1579524768));
		codeNames = names;
		codeValues = values;
	}

	/// <summary>
	/// Each accessor checks only its own field, but InitializeCodes sets both fields, so one
	/// initialization serves both accessors.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, string> GetCodeNames()
	{
		if (codeNames == null)
		{
			InitializeCodes();
		}
		return codeNames;
	}

	private static System.Collections.Generic.Dictionary<string, int> GetCodeValues()
	{
		if (codeValues == null)
		{
			InitializeCodes();
		}
		return codeValues;
	}
}
