/// <summary>
/// Classifies strings into script kinds by code-point ranges, compares two strings by character
/// rank, and finds a font file that can encode a given text. Script classification counts each
/// UTF-16 unit's kind and weighs the two most common kinds. String comparison can add its totals to
/// a static cache keyed by the caller, so later calls with that key build on earlier ones. Font
/// lookup walks the text code point by code point, maps each one to a block through a glyph list
/// built on first use, and tries the block names against FontCatalog. It also searches font sources
/// in a fixed order that puts system sources last. One lazily created instance holds the range
/// lists, while the score cache is static and shared.
/// </summary>
internal sealed class FontMatcher3
{
	/// <summary>
	/// Keyed by the caller's cache key. Each entry holds a running character count and a running
	/// sum of rank differences, so comparisons under one key add up across calls.
	/// </summary>
	private static System.Collections.Concurrent.ConcurrentDictionary<string, FontMatcher3.ScoreEntry> scoreCache;
	/// <summary>
	/// Created once by GetInstance under syncRoot.
	/// </summary>
	private static FontMatcher3 instance;
	private readonly static object syncRoot = new object();
	/// <summary>
	/// A character's rank is its index in this list, and a character not in the list ranks at
	/// Count, after every listed one.
	/// </summary>
	private System.Collections.Generic.List<int> charFrequencyOrder;
	/// <summary>
	/// Each range list is a flat run of inclusive lower/upper code-point pairs read two at a time
	/// by IsInRanges, so every list must have an even count.
	/// </summary>
	private System.Collections.Generic.List<int> commonRanges;
	private System.Collections.Generic.List<int> latinRanges;
	private System.Collections.Generic.List<int> cyrillicRanges;
	private System.Collections.Generic.List<int> hebrewRanges;
	private System.Collections.Generic.List<int> arabicRanges;
	private System.Collections.Generic.List<int> cjkRanges;
	private System.Collections.Generic.List<int> indicRanges;
	private System.Collections.Generic.List<int> otherScriptRanges;
	private System.Collections.Generic.List<int> controlRanges;
	/// <summary>
	/// Stays null until GetGlyphs first builds it.
	/// </summary>
	private System.Collections.Generic.List<TextSpan> glyphs;
	private FontMatcher3()
	{
		this.InitializeRanges();
	}
	/// <summary>
	/// Double-checked locking: the outer check skips the lock once the instance exists, and the
	/// inner check stops two threads that both saw null from each running the constructor.
	/// </summary>
	public static FontMatcher3 GetInstance()
	{
		if (FontMatcher3.instance == null)
		{
			lock (FontMatcher3.syncRoot)
			{
				if (FontMatcher3.instance == null)
				{
					FontMatcher3.instance = new FontMatcher3();
				}
			}
		}
		return FontMatcher3.instance;
	}
	internal System.Collections.Generic.List<TextSpan> GetGlyphs()
	{
		if (this.glyphs == null)
		{
			this.BuildGlyphs();
		}
		return this.glyphs;
	}
	private void InitializeRanges()
	{
		// IndexOf gives the rank, so a code point listed twice would keep its first position; 'a'
		// (97) sits at index 4 and 'e' (101) at index 1.
		this.charFrequencyOrder = new System.Collections.Generic.List<int>
		{
			32,
			101,
			116,
			111,
			97,
			105,
			110,
			114,
			115,
			46,
			108,
			
			99,
			100,
			117,
			104,
			109,
			112,
			102,
			49,
			48,
			
			121,
			160,
			103,
			50,
			95,
			44,
			83,
			65,
			69,
			84,
			
			98,
			73,
			67,
			56,
			78,
			51,
			119,
			82,
			118,
			55,
			
			79,
			53,
			80,
			52,
			68,
			57,
			45,
			54,
			77,
			47,
			
			76,
			58,
			70,
			41,
			40,
			107,
			66,
			120,
			85,
			72,
			
			65533,
			71,
			86,
			89,
			87,
			113,
			37,
			36,
			74,
			0,
			
			88,
			106,
			122,
			75,
			9,
			34,
			39,
			8226,
			42,
			8217,
			
			59,
			38,
			8211,
			90,
			81,
			63,
			91,
			43,
			93,
			8208,
			
			35,
			8220,
			8221,
			8195,
			233,
			8194,
			61,
			64,
			64257,
			8805,
			
			62,
			169,
			126,
			124,
			174,
			33,
			8804,
			232,
			8212,
			8722,
			
			60,
			92,
			64258,
			177,
			8482,
			192,
			183,
			201,
			8364,
			9744,
			
			64256,
			186,
			200,
			224,
			252,
			8216,
			8594,
			64259,
			94,
			167,
			
			176,
			916,
			163,
			168,
			173,
			182,
			189,
			206,
			231,
			234,
			
			894,
			8230,
			9746
		};
		// ClassifyChar tests Common before the others, so a code point in both a Common pair and
		// another list is classed Common; '@' (64) falls in 32–64 here.
		this.commonRanges = new System.Collections.Generic.List<int> { 9, 12, 32, 64, 123, 126, 160, 191, 697, 1023, 7376, 7679, 8192, 9215, 9312, 10239, 10496, 11263, 11776, 11858, 42192, 42239, 42752, 42783, 65056, 65071, 65104, 65131, 65280, 65380, 65504, 65533 };
		this.latinRanges = new System.Collections.Generic.List<int> { 65, 122, 192, 696, 7680, 7935, 11360, 11391, 42784, 43007, 43824, 43883, 64256, 64262 };
		this.cyrillicRanges = new System.Collections.Generic.List<int> { 1024, 1327, 7296, 7304, 11264, 11358, 11744, 11775, 42560, 42655 };
		this.hebrewRanges = new System.Collections.Generic.List<int> { 1424, 1524, 64288, 64335 };
		this.arabicRanges = new System.Collections.Generic.List<int> { 1536, 1919, 2144, 2154, 2208, 2303, 64336, 65021, 65136, 65279 };
		this.cjkRanges = new System.Collections.Generic.List<int>
		{
			4352, 4607, 11904, 12271, 12288, 19893, 19968, 40959, 43360, 43388,
			44032, 55291, 63744, 64217, 65040, 65049, 65072, 65103, 65381, 65500
		};
		this.indicRanges = new System.Collections.Generic.List<int> { 2304, 4255, 6016, 6137, 6400, 6829, 7168, 7295, 7360, 7367, 43008, 43311, 43968, 44025 };
		this.otherScriptRanges = new System.Collections.Generic.List<int>
		{
			1328, 1423, 1920, 1969, 1984, 2042, 2048, 2142, 4256, 4351,
			4608, 6003, 6144, 6389, 6912, 7167, 7312, 7359, 7936, 8190,
			11392, 11632, 11648, 11742, 19904, 19967, 40960, 42182, 42240, 42539,
			42656, 42743, 43312, 43359, 43392, 43822, 43888, 43967, 64275, 64279
		};
		this.controlRanges = new System.Collections.Generic.List<int> { 0, 8, 13, 31, 127, 159, 65024, 65039 };
		// The cache is created only if absent, so totals left by earlier use survive a new
		// instance.
		if (FontMatcher3.scoreCache == null)
		{
			FontMatcher3.scoreCache = new System.Collections.Concurrent.ConcurrentDictionary<string, FontMatcher3.ScoreEntry>();
		}
	}
	/// <summary>
	/// A second text classed Cyrillic through OtherScript is rejected under any policy. Otherwise
	/// the result is true if the policy allows either text's kind. Example: LatinOnly with second
	/// "123" (Common) gives true, whatever the first text is.
	/// </summary>
	public bool IsCompatibleScript(string firstText, string secondText, FontMatcher3.ScriptPolicy policy)
	{
		FontMatcher3.ScriptKind kind = this.ClassifyText(secondText);
		// Relies on the enum order Cyrillic (3) through OtherScript (8).
		if (kind >= FontMatcher3.ScriptKind.Cyrillic && kind <= FontMatcher3.ScriptKind.OtherScript)
		{
			return false;
		}
		return this.IsAllowedFor(policy, kind) || this.IsAllowedFor(policy, this.ClassifyText(firstText));
	}
	/// <summary>
	/// Passes no key, so the comparison neither reads nor writes the cache.
	/// </summary>
	public string ChooseCandidate(string first, string second)
	{
		return this.ChooseCandidateCached(first, second, null);
	}
	public string ChooseCandidateCached(string first, string second, string cacheKey)
	{
		return this.ChooseByFrequency(first, second, cacheKey, this.charFrequencyOrder);
	}
	/// <summary>
	/// Sums first-rank minus second-rank at each position up to the shorter length, then averages.
	/// A positive average means the first string's characters rank later, so the second is
	/// returned. Example: "a" against "e" gives 4 − 1 = 3 &gt; 0, so "e" is returned.
	/// </summary>
	private string ChooseByFrequency(string first, string second, string cacheKey, System.Collections.Generic.List<int> ranks)
	{
		bool useCache = !string.IsNullOrEmpty(cacheKey);
		ulong count = 0uL;
		long totalCost = 0L;
		int length = System.Math.Min(first.Length, second.Length);
		// An empty input returns first before the cache is read or written.
		if (length == 0)
		{
			return first;
		}
		// Cached totals seed count and totalCost, so the decision covers every earlier comparison
		// made under this key plus this one.
		if (useCache && FontMatcher3.scoreCache.ContainsKey(cacheKey))
		{
			FontMatcher3.ScoreEntry cached;
			FontMatcher3.scoreCache.TryGetValue(cacheKey, out cached);
			count = cached.GetCount();
			totalCost = cached.GetTotalCost();
		}
		int index = 0;
		while (index < length)
		{
			// The char converts to int for the lookup, and an unlisted character takes the worst
			// rank, Count.
			int firstRank = (ranks.Contains(first[index]) ? ranks.IndexOf(first[index]) : ranks.Count);
			int secondRank;
			if (!ranks.Contains(second[index]))
			{
				secondRank = ranks.Count;
			}
			else
			{
				secondRank = ranks.IndexOf(second[index]);
			}
			count += 1uL;
			int difference = firstRank - secondRank;
			totalCost += difference;
			index++;
		}
		// ScoreEntry is a struct, so a fresh entry is built and stored back in place of the old
		// one.
		if (useCache)
		{
			FontMatcher3.ScoreEntry entry = default(FontMatcher3.ScoreEntry);
			entry.SetCount(count);
			entry.SetTotalCost(totalCost);
			FontMatcher3.scoreCache[cacheKey] = entry;
		}
		// Count is at least 1 here because length is nonzero. An average of zero or below keeps
		// first, so ties favour first.
		if ((count > 0 ? ((double)totalCost / (double)count) : (-1.0)) <= 0.0)
		{
			return first;
		}
		return second;
	}
	/// <summary>
	/// Counts a kind for each UTF-16 unit, then takes the most and second-most common kinds. If
	/// these two cover under half the length the text is Unknown. Example: five units each of a
	/// different kind gives 1 + 1 = 2 &lt; 2.5, so Unknown.
	/// </summary>
	public FontMatcher3.ScriptKind ClassifyText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return FontMatcher3.ScriptKind.Unknown;
		}
		System.Collections.Generic.Dictionary<FontMatcher3.ScriptKind, int> counts = new System.Collections.Generic.Dictionary<FontMatcher3.ScriptKind, int>();
		foreach (char ch in text)
		{
			FontMatcher3.ScriptKind key = this.ClassifyChar(ch);
			if (counts.ContainsKey(key))
			{
				counts[key]++;
			}
			else
			{
				counts.Add(key, 1);
			}
		}
		// FindMostFrequent needs a strictly larger count to replace its pick, so on equal counts
		// the kind met first in enumeration wins. When only one kind occurs, second falls back to
		// Unknown.
		FontMatcher3.ScriptKind first = this.FindMostFrequent(counts, new System.Collections.Generic.List<FontMatcher3.ScriptKind>());
		FontMatcher3.ScriptKind second = this.FindMostFrequent(counts, new System.Collections.Generic.List<FontMatcher3.ScriptKind> { first });
		int secondCount = (counts.ContainsKey(second) ? counts[second] : 0);
		if ((double)(counts[first] + secondCount) < (double)text.Length / 2.0)
		{
			return FontMatcher3.ScriptKind.Unknown;
		}
		// Non-Latin majorities are returned as they are. A Common/Latin majority defers to the
		// runner-up: a non-Latin runner-up wins outright, and a Common/Latin pair yields the
		// runner-up. Example: "Hello 2" has Latin 5 and Common 2, so it returns Common.
		switch (first)
		{
		case FontMatcher3.ScriptKind.Unknown:
		case FontMatcher3.ScriptKind.Cyrillic:
		case FontMatcher3.ScriptKind.Hebrew:
		case FontMatcher3.ScriptKind.Arabic:
		case FontMatcher3.ScriptKind.Cjk:
		case FontMatcher3.ScriptKind.Indic:
		case FontMatcher3.ScriptKind.OtherScript:
			return first;
		case FontMatcher3.ScriptKind.Common:
		case FontMatcher3.ScriptKind.Latin:
			switch (second)
			{
			case FontMatcher3.ScriptKind.Cyrillic:
			case FontMatcher3.ScriptKind.Hebrew:
			case FontMatcher3.ScriptKind.Arabic:
			case FontMatcher3.ScriptKind.Cjk:
			case FontMatcher3.ScriptKind.Indic:
			case FontMatcher3.ScriptKind.OtherScript:
				return second;
			case FontMatcher3.ScriptKind.Common:
				return FontMatcher3.ScriptKind.Latin;
			case FontMatcher3.ScriptKind.Latin:
				return FontMatcher3.ScriptKind.Common;
			// Reached also when only one kind occurs, since second then defaults to Unknown.
			// "hello" has no Unknown count and stays Latin.
			case FontMatcher3.ScriptKind.Unknown:
				if (counts.ContainsKey(FontMatcher3.ScriptKind.Unknown) && counts[FontMatcher3.ScriptKind.Unknown] > 1)
				{
					return FontMatcher3.ScriptKind.Unknown;
				}
				return first;
			}
			break;
		}
		return FontMatcher3.ScriptKind.Unknown;
	}
	/// <summary>
	/// Digits and whitespace are Common before any range is checked. Surrogate halves (55296–57343)
	/// fall in no list and come back Unknown.
	/// </summary>
	public FontMatcher3.ScriptKind ClassifyChar(char ch)
	{
		if (char.IsDigit(ch) || char.IsWhiteSpace(ch))
		{
			return FontMatcher3.ScriptKind.Common;
		}
		// Walks the kinds Common (1) through OtherScript (8) in enum order, so the first list that
		// matches decides. controlRanges is never consulted here.
		for (int i = 1; i <= 8; i++)
		{
			if (this.IsInRanges(ch, this.GetRanges((FontMatcher3.ScriptKind)i)))
			{
				return (FontMatcher3.ScriptKind)i;
			}
		}
		return FontMatcher3.ScriptKind.Unknown;
	}
	/// <summary>
	/// Unknown and any other unmapped value get a new empty list, which matches no character.
	/// </summary>
	private System.Collections.Generic.List<int> GetRanges(FontMatcher3.ScriptKind kind)
	{
		System.Collections.Generic.List<int> result;
		switch (kind)
		{
		case FontMatcher3.ScriptKind.Common:
			result = this.commonRanges;
			break;
		case FontMatcher3.ScriptKind.Latin:
			result = this.latinRanges;
			break;
		case FontMatcher3.ScriptKind.Cyrillic:
			result = this.cyrillicRanges;
			break;
		case FontMatcher3.ScriptKind.Hebrew:
			result = this.hebrewRanges;
			break;
		case FontMatcher3.ScriptKind.Arabic:
			result = this.arabicRanges;
			break;
		case FontMatcher3.ScriptKind.Cjk:
			result = this.cjkRanges;
			break;
		case FontMatcher3.ScriptKind.Indic:
			result = this.indicRanges;
			break;
		case FontMatcher3.ScriptKind.OtherScript:
			result = this.otherScriptRanges;
			break;
		default:
			return new System.Collections.Generic.List<int>();
		}
		return result;
	}
	/// <summary>
	/// Linear scan over inclusive pairs. Example: 'a' (97) matches latinRanges' first pair 65–122.
	/// </summary>
	private bool IsInRanges(char ch, System.Collections.Generic.List<int> ranges)
	{
		int code = ch;
		for (int i = 0; i < ranges.Count; i += 2)
		{
			if (code >= ranges[i] && code <= ranges[i + 1])
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns Unknown when no count beats zero, which happens when the dictionary is empty or
	/// every kind is excluded.
	/// </summary>
	private FontMatcher3.ScriptKind FindMostFrequent(System.Collections.Generic.Dictionary<FontMatcher3.ScriptKind, int> counts, System.Collections.Generic.List<FontMatcher3.ScriptKind> excluded)
	{
		FontMatcher3.ScriptKind result = FontMatcher3.ScriptKind.Unknown;
		int best = 0;
		foreach (System.Collections.Generic.KeyValuePair<FontMatcher3.ScriptKind, int> pair in counts)
		{
			if (pair.Value > best && !excluded.Contains(pair.Key))
			{
				best = pair.Value;
				result = pair.Key;
			}
		}
		return result;
	}
	/// <summary>
	/// Any allows every kind, and LatinOnly allows only Latin and Common. Any other policy value
	/// allows nothing.
	/// </summary>
	public bool IsAllowedFor(FontMatcher3.ScriptPolicy policy, FontMatcher3.ScriptKind kind)
	{
		if (policy != FontMatcher3.ScriptPolicy.Any)
		{
			if (policy == FontMatcher3.ScriptPolicy.LatinOnly)
			{
				if (kind == FontMatcher3.ScriptKind.Latin)
				{
					return true;
				}
				return kind == FontMatcher3.ScriptKind.Common;
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// Swaps in a new dictionary, dropping every key's totals at once.
	/// </summary>
	public static void ResetCache()
	{
		FontMatcher3.scoreCache = new System.Collections.Concurrent.ConcurrentDictionary<string, FontMatcher3.ScoreEntry>();
	}
	public static void RemoveCache(string cacheKey)
	{
		if (FontMatcher3.scoreCache.ContainsKey(cacheKey))
		{
			FontMatcher3.scoreCache.TryRemove(cacheKey, out _);
		}
	}
	/// <summary>
	/// Fills one span for each GlyphClass value from 0 through 307, in that order. FindGlyph
	/// depends on this order for its first match and its fallback.
	/// </summary>
	private void BuildGlyphs()
	{
		this.glyphs = new System.Collections.Generic.List<TextSpan>();
		for (int i = 0; i < 308; i++)
		{
			this.glyphs.Add(UnicodeBlocks.GetBlock((GlyphClass)i));
		}
	}
	/// <summary>
	/// Returns the first span whose ckss accepts the code point. If none does, it returns the last
	/// span built.
	/// </summary>
	internal TextSpan FindGlyph(int codePoint)
	{
		foreach (TextSpan item in this.GetGlyphs())
		{
			if (item.ckss(codePoint))
			{
				return item;
			}
		}
		return this.glyphs[this.glyphs.Count - 1];
	}
	/// <summary>
	/// Walks the text one code point at a time and collects block names. In firstOnly mode names
	/// gets one entry per UTF-16 unit, two for a surrogate pair. Otherwise it gets distinct names
	/// in first-seen order. Returns true if any step added a non-empty first name or a new name.
	/// </summary>
	internal bool SplitText(string text, out System.Collections.Generic.List<string> names, bool firstOnly)
	{
		names = new System.Collections.Generic.List<string>();
		bool result = false;
		for (int i = 0; i < text.Length; i++)
		{
			bool isPair;
			int codePoint = this.ReadCodePoint(text, ref i, out isPair);
			System.Collections.Generic.List<string> blockNames = LookupTable2.GetNames(this.FindGlyph(codePoint));
			result |= this.AddNames(blockNames, names, firstOnly, isPair);
		}
		return result;
	}
	/// <summary>
	/// Advances the caller's loop index when the unit's block is a high-surrogate block and a unit
	/// follows. A following low surrogate is combined with it through
	/// FontResolver8.CombineSurrogates. Any other following unit is returned alone, and the high
	/// surrogate gets no lookup of its own.
	/// </summary>
	private int ReadCodePoint(string text, ref int index, out bool isPair)
	{
		int codePoint = text[index];
		TextSpan block = this.FindGlyph(codePoint);
		isPair = this.IsHighSurrogateBlock(block);
		if (isPair && index + 1 < text.Length)
		{
			index++;
			char next = text[index];
			codePoint = ((!this.IsLowSurrogate(next)) ? ((int)next) : this.ToCodePoint(codePoint, next));
		}
		return codePoint;
	}
	private bool IsHighSurrogateBlock(TextSpan block)
	{
		if (block.GetOwner() == GlyphClass.HighSurrogates)
		{
			return true;
		}
		return block.GetOwner() == GlyphClass.HighPrivateUseSurrogates;
	}
	private bool IsLowSurrogate(char ch)
	{
		if (ch >= '\udc00')
		{
			return ch <= '\udfff';
		}
		return false;
	}
	private int ToCodePoint(int high, char low)
	{
		return (int)FontResolver8.CombineSurrogates((uint)high, (uint)low);
	}
	private bool AddNames(System.Collections.Generic.List<string> source, System.Collections.Generic.List<string> target, bool firstOnly, bool isPair)
	{
		if (firstOnly)
		{
			return this.AddFirstName(source, target, isPair);
		}
		return this.AddNewNames(source, target);
	}
	/// <summary>
	/// Adds an empty string when the block has no names, so positions in target still line up with
	/// the text.
	/// </summary>
	private bool AddFirstName(System.Collections.Generic.List<string> source, System.Collections.Generic.List<string> target, bool isPair)
	{
		string text = ((source.Count > 0) ? source[0] : string.Empty);
		target.Add(text);
		if (isPair)
		{
			target.Add(text);
		}
		return !string.IsNullOrEmpty(text);
	}
	/// <summary>
	/// Skips names already present, so target holds each name once. Returns true only if something
	/// was added.
	/// </summary>
	private bool AddNewNames(System.Collections.Generic.List<string> source, System.Collections.Generic.List<string> target)
	{
		bool result = false;
		foreach (string item in source)
		{
			if (target.Contains(item))
			{
				continue;
			}
			target.Add(item);
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Unless skipCatalog is set, a catalog font that encodes the whole text wins first. If
	/// FindFont settles on the node's own font it reports false, so this method then returns false
	/// with font null.
	/// </summary>
	internal bool TryGetFont(string text, IDocumentNode3 node, bool skipCatalog, out DraneZo.Text.Font font)
	{
		font = null;
		FontFile2 psourceFont;
		if (!skipCatalog)
		{
			bool found = this.TryFindCatalogFont(text, out psourceFont);
			if (found)
			{
				font = new DraneZo.Text.Font(PdfElement.FromSource(psourceFont), fIsEmbedded: true);
				return true;
			}
		}
		bool result = this.FindFont(text, node, out psourceFont, out INamedValue pborders);
		if (result)
		{
			font = this.CreateFont(psourceFont);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Tries the text's distinct block names in order against FontCatalog.aldb().aldj. The first
	/// font found that can encode the entire text is chosen.
	/// </summary>
	private bool TryFindCatalogFont(string text, out FontFile2 font)
	{
		font = null;
		bool result;
		if (!this.SplitText(text, out var names, firstOnly: false) || names == null)
		{
			result = false;
		}
		else
		{
			foreach (string item in names)
			{
				FontFile2 pfont = FontCatalog.aldb().aldj(item);
				if (pfont != null && this.CanEncode(pfont, text))
				{
					font = pfont;
					return true;
				}
			}
			result = false;
		}
		return result;
	}
	/// <summary>
	/// Checks UTF-16 units one by one; surrogate halves have category Surrogate, not
	/// OtherNotAssigned.
	/// </summary>
	private bool HasUnassigned(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (char.GetUnicodeCategory(text[i]) == System.Globalization.UnicodeCategory.OtherNotAssigned)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Text containing any unassigned unit fails at once with both outputs null, and no search is
	/// made.
	/// </summary>
	internal bool TryGetFontInfo(string text, IDocumentNode3 node, out FontFile2 psourceFont, out INamedValue pborders)
	{
		if (this.HasUnassigned(text))
		{
			psourceFont = null;
			pborders = null;
			return false;
		}
		return this.FindFont(text, node, out psourceFont, out pborders);
	}
	/// <summary>
	/// Search order: the node's own font, then each non-system source in FontRepository.Sources
	/// order, then the catalog, then the deferred system sources. The node's-own-font case fills
	/// both outputs yet returns false.
	/// </summary>
	private bool FindFont(string text, IDocumentNode3 node, out FontFile2 psourceFont, out INamedValue pborders)
	{
		DraneZo.Text.FontSource current;
		if (this.CanEncode(node.Context(), text))
		{
			psourceFont = node.Context();
			pborders = PdfObjectFactory.CreateName(node.Author());
			return false;
		}
		System.Collections.Generic.List<DraneZo.Text.FontSource> list = new System.Collections.Generic.List<DraneZo.Text.FontSource>();
		// System sources are set aside so that every other source and the catalog are tried before
		// them.
		foreach (DraneZo.Text.FontSource item in DraneZo.Text.FontRepository.Sources)
		{
			current = item;
			if (this.IsSystemSource(current))
			{
				list.Add(current);
				continue;
			}
			if (this.FindInSource(current, text, out psourceFont, out pborders))
			{
				return true;
			}
		}
		if (this.TryFindCatalogFont(text, out psourceFont))
		{
			pborders = PdfObjectFactory.CreateName(PdfElement.FromSource(psourceFont).Author());
			return true;
		}
		foreach (DraneZo.Text.FontSource item2 in list)
		{
			if (this.FindInSource(item2, text, out psourceFont, out pborders))
			{
				return true;
			}
		}
		psourceFont = null;
		pborders = null;
		return false;
	}
	/// <summary>
	/// Takes the first font file, in source order, that can encode the entire text. Both outputs
	/// stay null if none can.
	/// </summary>
	private bool FindInSource(DraneZo.Text.FontSource source, string text, out FontFile2 psourceFont, out INamedValue pborders)
	{
		psourceFont = null;
		pborders = null;
		foreach (FontFile2 item in source.GetFontFiles())
		{
			if (this.CanEncode(item, text))
			{
				psourceFont = item;
				pborders = PdfObjectFactory.CreateName(PdfElement.FromSource(item).Author());
				return true;
			}
		}
		return false;
	}
	private bool CanEncode(FontFile2 font, string text)
	{
		return FontResolver8.CanEncodeText(PdfElement.FromSource(font), text);
	}
	/// <summary>
	/// A folder source counts as system only when its FolderPath equals the combined path exactly.
	/// String == is ordinal, so a different case or a trailing separator does not match.
	/// </summary>
	private bool IsSystemSource(DraneZo.Text.FontSource source)
	{
		if (source is DraneZo.Text.SystemFontSource)
		{
			return true;
		}
		if (source is DraneZo.Text.FolderFontSource folderFontSource)
		{
			string b = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), StringDecoder2.GetString(1581146942), StringDecoder2.GetString(1581147086), StringDecoder2.GetString(1580464254));
			return folderFontSource.FolderPath == b;
		}
		return false;
	}
	private DraneZo.Text.Font CreateFont(FontFile2 font)
	{
		return new DraneZo.Text.Font(PdfElement.FromSource(font), fIsEmbedded: true);
	}
	/// <summary>
	/// Accepts '+' (43) through 'z' (122), which covers digits, letters, '[' and '_', plus space.
	/// It rejects '!', '"', '#' and '{'.
	/// </summary>
	public static bool IsSimpleLatin(char ch)
	{
		if (ch >= '+' && ch <= 'z')
		{
			return true;
		}
		if (ch == ' ')
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// An empty string returns true.
	/// </summary>
	public static bool IsSimpleLatinText(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (!FontMatcher3.IsSimpleLatin(text[i]))
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// True for U+0E31, U+0E34–U+0E37 and U+0E47.
	/// </summary>
	public static bool IsThaiMark(char ch)
	{
		if (ch >= '\u0e34' && ch <= '\u0e37')
		{
			return true;
		}
		if (ch == '\u0e31')
		{
			return true;
		}
		if (ch == '\u0e47')
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// True for U+0E48–U+0E4C inclusive.
	/// </summary>
	public static bool IsThaiTone(char ch)
	{
		if (ch >= '\u0e48')
		{
			return ch <= '\u0e4c';
		}
		return false;
	}
	/// <summary>
	/// Uses its own inclusive ranges, separate from arabicRanges. For example 1800 lies in
	/// arabicRanges' 1536–1919 but not here.
	/// </summary>
	internal static bool IsArabicBlock(char ch)
	{
		uint code = ch;
		if (code >= 1536 && code <= 1791)
		{
			return true;
		}
		if (code >= 1872 && code <= 1919)
		{
			return true;
		}
		if (code >= 2208 && code <= 2303)
		{
			return true;
		}
		if (code >= 64336 && code <= 65023)
		{
			return true;
		}
		if (code >= 65136 && code <= 65279)
		{
			return true;
		}
		if (code >= 69216 && code <= 69247)
		{
			return true;
		}
		if (code >= 126464 && code <= 126719)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// ClassifyChar's loop and IsCompatibleScript's range test both depend on these numeric values,
	/// so reordering them changes both results.
	/// </summary>
	public enum ScriptKind
	{
		Unknown,
		Common,
		Latin,
		Cyrillic,
		Hebrew,
		Arabic,
		Cjk,
		Indic,
		OtherScript
	}
	public enum ScriptPolicy
	{
		Any,
		LatinOnly
	}
	/// <summary>
	/// Stored by value in the cache, so a changed copy has effect only once it is written back
	/// under its key.
	/// </summary>
	internal struct ScoreEntry
	{
		private ulong count;
		private long totalCost;
		internal readonly ulong GetCount()
		{
			return this.count;
		}
		internal void SetCount(ulong value)
		{
			this.count = value;
		}
		internal readonly long GetTotalCost()
		{
			return this.totalCost;
		}
		internal void SetTotalCost(long value)
		{
			this.totalCost = value;
		}
		/// <summary>
		/// Two entries are equal when both count and totalCost match.
		/// </summary>
		public static bool operator ==(FontMatcher3.ScoreEntry left, FontMatcher3.ScoreEntry right)
		{
			return left.GetCount() == right.GetCount() && left.GetTotalCost() == right.GetTotalCost();
		}
		public static bool operator !=(FontMatcher3.ScoreEntry left, FontMatcher3.ScoreEntry right)
		{
			return !(left == right);
		}
	}
}
