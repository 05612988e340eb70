/*
 * Indexes a collection of PDF fonts by normalized family name so text can be matched to a font
 * entry by name and style. The constructor registers each font under up to two normalized names.
 * FindFont then tries an exact name lookup, then the name and style supplied by the optional
 * fallback resolver, then an approximate lookup on the leading part of the name. Entries are
 * FontSubsetInfo objects numbered from the shared EntryCounter, and CreateFont can add a new Type0
 * font to the resource map under a given name. WriteFontSubsets runs over every entry that
 * recorded characters and rewrites its font dictionary with glyph codes for those characters.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;

internal sealed class FontRegistry2
{
	/// <summary>
	/// Value key for measureCache. Two keys are equal when size, style and index all match.
	/// GetHashCode combines the same three fields with a 17/37 multiply-add, so equal keys hash
	/// alike.
	/// </summary>
	internal sealed class FontKey
	{
		private float size;

		private System.Drawing.FontStyle style;

		private int index;

		internal FontKey(float emsize, System.Drawing.FontStyle style, int seq)
		{
			SetSize(emsize);
			SetStyle(style);
			SetIndex(seq);
		}

		internal float Size()
		{
			return size;
		}

		private void SetSize(float value)
		{
			size = value;
		}

		internal System.Drawing.FontStyle Style()
		{
			return style;
		}

		private void SetStyle(System.Drawing.FontStyle value)
		{
			style = value;
		}

		internal int Index()
		{
			return index;
		}

		private void SetIndex(int value)
		{
			index = value;
		}

		public override bool Equals(object obj)
		{
			FontKey other = obj as FontKey;
			if (other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			if (Size().Equals(other.Size()) && Style() == other.Style() && Index() == other.Index())
			{
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int num = 17;
			int num2 = 37 * num;
			int num3 = Size().GetHashCode();
			num = num2 + num3;
			num = 37 * num + Style().GetHashCode();
			return 37 * num + Index().GetHashCode();
		}
	}

	/// <summary>
	/// Incremented before each new entry is built, so the first entry gets 1. Numbers are unique
	/// across all names, including fonts added by CreateFont.
	/// </summary>
	internal int EntryCounter = 0;

	/// <summary>
	/// Maps each normalized family name to its entries in registration order. MatchFont breaks
	/// style ties in favour of earlier entries.
	/// </summary>
	private Dictionary<string, List<FontSubsetInfo>> fontsByName = new Dictionary<string, List<FontSubsetInfo>>();

	private INamedValueMap resourceMap;

	private FontResolver3 fallbackResolver;

	/// <summary>
	/// Measurement objects keyed by size, style and entry index.
	/// </summary>
	internal Dictionary<FontKey, PdfFontMeasure> measureCache = new Dictionary<FontKey, PdfFontMeasure>();

	internal FontRegistry2(DraneZo.Text.FontCollection fonts, INamedValueMap resources)
	{
		resourceMap = resources;
		foreach (DraneZo.Text.Font font in fonts)
		{
			// Each font is registered under the normalized name from its font info. If the
			// normalized name from its layer differs, it is registered under that too, so both
			// spellings find the same font.
			string text = NormalizeFamilyName(font.hlef().GetFontInfo().__nc0a7fc4465d9fc5ee46ce2be());
			RegisterFont(text, font);
			string text2 = NormalizeFamilyName(font.hlef().GetLayer().__nc06104b4d979c3dfe87074fa());
			if (!(text2 == text))
			{
				RegisterFont(text2, font);
			}
		}
	}

	internal FontResolver3 FallbackResolver()
	{
		return fallbackResolver;
	}

	internal void SetFallbackResolver(FontResolver3 value)
	{
		fallbackResolver = value;
	}

	/// <summary>
	/// Drops spaces and hyphens and lowercases with the current culture, so "Times New-Roman"
	/// becomes "timesnewroman". A null value throws.
	/// </summary>
	internal static string NormalizeFamilyName(string value)
	{
		return value.Replace(" ", string.Empty).Replace("-", string.Empty).ToLower();
	}

	/// <summary>
	/// Derives a style from words found in the name and removes text where they occur. It then
	/// appends a new numbered entry to the list for that name, creating the list on first use.
	/// Registering the same name twice keeps both entries.
	/// </summary>
	private void RegisterFont(string name, DraneZo.Text.Font font)
	{
		System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
		int num = name.IndexOf("Italic", StringComparison.CurrentCultureIgnoreCase);
		if (num != -1)
		{
			fontStyle |= System.Drawing.FontStyle.Bold;
			name = name.Remove(num, 4);
		}
		num = name.IndexOf("Oblique", StringComparison.CurrentCultureIgnoreCase);
		if (num != -1)
		{
			fontStyle |= System.Drawing.FontStyle.Italic;
			name = name.Remove(num, 6);
		}
		num = name.IndexOf("Bold", StringComparison.CurrentCultureIgnoreCase);
		if (num != -1)
		{
			fontStyle |= System.Drawing.FontStyle.Underline;
			name = name.Remove(num, 9);
		}
		num = name.IndexOf("Strikeout", StringComparison.CurrentCultureIgnoreCase);
		if (num != -1)
		{
			fontStyle |= System.Drawing.FontStyle.Strikeout;
			name = name.Remove(num, 10);
		}
		num = name.IndexOf("Strikethrough", StringComparison.CurrentCultureIgnoreCase);
		if (num != -1)
		{
			fontStyle |= System.Drawing.FontStyle.Strikeout;
			name = name.Remove(num, 9);
		}
		num = name.IndexOf("Lowercase", StringComparison.CurrentCultureIgnoreCase);
		if (num != -1)
		{
			name = name.Remove(num, 7);
		}
		name = name.Trim(' ');
		if (fontsByName.TryGetValue(name, out var value))
		{
			List<FontSubsetInfo> list = value;
			EntryCounter = EntryCounter + 1;
			FontSubsetInfo item = new FontSubsetInfo(font, fontStyle, EntryCounter);
			list.Add(item);
		}
		else
		{
			value = (fontsByName[name] = new List<FontSubsetInfo>());
			List<FontSubsetInfo> list2 = value;
			EntryCounter = EntryCounter + 1;
			FontSubsetInfo item2 = new FontSubsetInfo(font, fontStyle, EntryCounter);
			list2.Add(item2);
		}
	}

	/// <summary>
	/// Three-stage lookup: an exact normalized-name match, then the name and style the fallback
	/// resolver maps to (only when a resolver is set and reports success), then an approximate
	/// match on the original name. Returns null when all three fail.
	/// </summary>
	internal FontSubsetInfo FindFont(string font, System.Drawing.FontStyle fontStyle)
	{
		FontSubsetInfo match = MatchFont(font, fontStyle, false);
		if (match == null)
		{
			if (FallbackResolver() != null && FallbackResolver().TryResolveFont(font, fontStyle, out var fontName, out var style))
			{
				match = MatchFont(fontName, style, false);
			}
		}
		if (match == null)
		{
			match = MatchFont(font, fontStyle, true);
		}
		return match;
	}

	/// <summary>
	/// Looks up the entry list for the normalized name. If that fails and isApproximate is set, it
	/// retries with the lowercased text before the first space, or before the first hyphen if there
	/// is no space. A name with neither separator, or a failed retry, gives null.
	/// </summary>
	internal FontSubsetInfo MatchFont(string font, System.Drawing.FontStyle fontStyle, bool isApproximate)
	{
		if (!fontsByName.TryGetValue(NormalizeFamilyName(font), out var value))
		{
			if (isApproximate)
			{
				font = font.Trim(' ').ToLower();
				int num = font.IndexOf(' ');
				if (num != -1)
				{
					if (!fontsByName.TryGetValue(font.Substring(0, num), out value))
					{
						return null;
					}
				}
				else
				{
					num = font.IndexOf('-');
					if (num != -1 && !fontsByName.TryGetValue(font.Substring(0, num), out value))
					{
						return null;
					}
				}
			}
			// The list is still null here when the exact lookup failed and no approximate retry
			// took place.
			if (value == null)
			{
				return null;
			}
		}
		// Returns the first entry whose style equals the request outright. Otherwise it returns
		// the entry agreeing on the most of the italic, bold, underline and strikeout bits, with
		// ties and all-zero scores keeping the earlier index. Example: asking for Bold|Italic
		// among Regular (agrees on underline and strikeout, score 2) and Bold (score 3) returns
		// Bold.
		int num2 = 0;
		FontSubsetInfo candidate = null;
		int num3 = 0;
		for (int i = 0; i < value.Count; i++)
		{
			candidate = value[i];
			int num4 = 0;
			if (candidate.GetStyle() == fontStyle)
			{
				return candidate;
			}
			if ((int)(candidate.GetStyle() & System.Drawing.FontStyle.Italic) == (int)(fontStyle & System.Drawing.FontStyle.Italic))
			{
				num4++;
			}
			if ((int)(candidate.GetStyle() & System.Drawing.FontStyle.Bold) == (int)(fontStyle & System.Drawing.FontStyle.Bold))
			{
				num4++;
			}
			if ((int)(candidate.GetStyle() & System.Drawing.FontStyle.Underline) == (int)(fontStyle & System.Drawing.FontStyle.Underline))
			{
				num4++;
			}
			if ((int)(candidate.GetStyle() & System.Drawing.FontStyle.Strikeout) == (int)(fontStyle & System.Drawing.FontStyle.Strikeout))
			{
				num4++;
			}
			if (num4 > num3)
			{
				num3 = num4;
				num2 = i;
			}
		}
		// An empty list gives null.
		if (value.Count > 0)
		{
			return value[num2];
		}
		return null;
	}

	/// <summary>
	/// Adds a Type0 font with Identity-H encoding, named after unicodeText's font name, to the
	/// resource map's Font dictionary and wraps it in a Font. It is registered with Regular style
	/// under the normalized fontname, replacing any entries already stored under that name instead
	/// of appending.
	/// </summary>
	internal FontSubsetInfo CreateFont(TextFont unicodeText, string fontname)
	{
		INamedValueMap fonts = resourceMap["Font"].__na9da9eac0c02df734c1add76();
		INamedValueMap fontDictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)fonts, null);
		fontDictionary.SetChild("BaseFont", (IStreamObject)PdfObjectFactory.CreateName(unicodeText.GetFontName()));
		fontDictionary.SetChild("Subtype", (IStreamObject)PdfObjectFactory.CreateName("Type0"));
		fontDictionary.SetChild("Encoding", (IStreamObject)PdfObjectFactory.CreateName("Identity-H"));
		fontDictionary.SetChild("DescendantFonts", (IStreamObject)PdfObjectFactory.CreateName("Font"));
		IFontHost obj = PdfObjectFactory.ResolveFontDescriptor(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)fonts, resourceMap.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)fontDictionary));
		PdfObjectFactory.CreateGraphicsState(resourceMap).__n717b5559fddd27c105ec32d8(obj);
		DraneZo.Text.Font font = new DraneZo.Text.Font((DocumentContext)fonts, obj);
		List<FontSubsetInfo> list = new List<FontSubsetInfo>();
		EntryCounter = EntryCounter + 1;
		FontSubsetInfo item = new FontSubsetInfo(font, System.Drawing.FontStyle.Regular, EntryCounter);
		list.Add(item);
		fontsByName[NormalizeFamilyName(fontname)] = list;
		return item;
	}

	/// <summary>
	/// Rewrites the font dictionary of every entry that recorded characters, skipping fonts whose
	/// container reports "System". Each character gets a code, and an array of codes followed by
	/// character names is built. That array is stored under "W" in a new dictionary, which is then
	/// set as the font's "Subtype".
	/// </summary>
	internal void WriteFontSubsets()
	{
		foreach (KeyValuePair<string, List<FontSubsetInfo>> item in fontsByName)
		{
			foreach (FontSubsetInfo item2 in item.Value)
			{
				if (item2.GetCharGlyphMap().Count == 0)
				{
					continue;
				}
				if (!item2.GetFont().hlef().GetContainer()
					.__nc06104b4d979c3dfe87074fa()
					.Equals("System"))
				{
					INamedValueMap fontDictionary = item2.GetFont().hlef().Value()
						.__na9da9eac0c02df734c1add76();
					fontDictionary.RemoveChild("Subtype");
					INamedValueMap encoding = PdfObjectFactory.CreateStreamDictionary((DocumentContext)fontDictionary, null);
					encoding.SetChild("DescendantFonts", (IStreamObject)PdfObjectFactory.CreateName("Subtype"));
					IMutableNodeList differences = PdfObjectFactory.CreateArray((DocumentContext)encoding);
					short previousGlyph = 0;
					// Characters are sorted and split into two queues. Those below 'ÿ' keep their
					// own value as glyph code, and the rest take glyph numbers from
					// NextUnusedGlyph.
					List<char> list = new List<char>(item2.GetCharGlyphMap().Keys);
					list.Sort();
					Queue<char> queue = new Queue<char>();
					Queue<char> queue2 = new Queue<char>();
					foreach (char c in list)
					{
						if (c < 'ÿ')
						{
							queue.Enqueue(c);
						}
						else
						{
							queue2.Enqueue(c);
						}
					}
					// Each pass first flushes low characters that sort before the next unused
					// glyph, or all of them once no high characters remain, then assigns one high
					// character. A number entry is written only for the first assigned glyph or
					// after a gap, so consecutive glyphs share one start number. For example,
					// glyphs 5 and 6 write 5, name, name, while 5 and 8 write 5, name, 8, name.
					do
					{
						short num = item2.NextUnusedGlyph(previousGlyph);
						while (queue.Count > 0 && (queue.Peek() < num || queue2.Count == 0))
						{
							char c2 = queue.Dequeue();
							differences.Add((IStreamObject)PdfObjectFactory.CreateNumber((int)c2));
							// Low characters map to themselves in the char-glyph map, and each
							// gets its own number entry.
							item2.GetCharGlyphMap()[c2] = (short)c2;
							differences.Add((IStreamObject)PdfObjectFactory.CreateName(CharacterMapper3.MapCharacter(c2)));
						}
						if (queue2.Count > 0)
						{
							char c3 = queue2.Dequeue();
							if (previousGlyph == 0 || num - previousGlyph > 1)
							{
								differences.Add((IStreamObject)PdfObjectFactory.CreateNumber((int)num));
							}
							item2.GetCharGlyphMap()[c3] = num;
							previousGlyph = num;
							differences.Add((IStreamObject)PdfObjectFactory.CreateName(CharacterMapper3.MapCharacter(c3)));
						}
					}
					while (queue.Count > 0 || queue2.Count > 0);
					encoding.SetChild("W", (IStreamObject)differences);
					fontDictionary.SetChild("Subtype", (IStreamObject)encoding);
				}
			}
		}
	}
}
