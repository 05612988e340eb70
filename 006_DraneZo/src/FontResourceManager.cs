/*
 * Gives fonts used by text a stable index in a font table, reusing existing entries where it can
 * and embedding font data when it must. GetFontIndex tries, in order: the previous lookup, fonts
 * already mapped, an indexed font with matching glyphs and widths, a Times New Roman fallback once
 * 64 fonts are embedded, a matching system font, and finally embedding the font stream. EmbedFont
 * adds both a table entry and a media record to the resource list. WriteFontData loads the table
 * and resource list from a saver's stream, and ExportFontResources writes them back. All lookups
 * share the caches held in the fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class FontResourceManager
{
	/// <summary>
	/// lastStyle, lastFontName and lastFontIndex are a one-entry cache of the last lookup;
	/// AddFontEntry also writes the name and index, so both methods share it.
	/// </summary>
	private FontStyleFlags lastStyle;

	/// <summary>
	/// The position of an entry in this table's item list is the font index returned to callers.
	/// </summary>
	internal ItemList9 fontTable = new ItemList9();

	private ItemListRecord resourceList = new ItemListRecord();

	private string lastFontName = string.Empty;

	private int lastFontIndex = -1;

	private IList<string> embeddedStyleNames = new List<string>();

	/// <summary>
	/// fontMap maps a source font to the ItemSettings that stands for it, and fontIndices maps that
	/// ItemSettings to its table index; lookups always pass through both.
	/// </summary>
	private Dictionary<TextFont, ItemSettings> fontMap = new Dictionary<TextFont, ItemSettings>();

	private Dictionary<ItemSettings, int> fontIndices = new Dictionary<ItemSettings, int>();

	/// <summary>
	/// Keyed by content hash plus style key; its count is what caps embedding at 64 fonts.
	/// </summary>
	private Dictionary<string, int> hashIndices = new Dictionary<string, int>();

	/// <summary>
	/// Keyed by a table index joined to a style key string, such as "3" + author + style name.
	/// </summary>
	private Dictionary<string, FontStyleFlags> styleCache = new Dictionary<string, FontStyleFlags>();

	private Dictionary<string, Dictionary<float, float>> spaceWidths = new Dictionary<string, Dictionary<float, float>>();

	private Dictionary<float, TextFont> fallbackFonts = new Dictionary<float, TextFont>();

	public ItemListRecord GetFontObjects()
	{
		return resourceList;
	}

	/// <summary>
	/// Reads rather than writes: the font table sits at HeaderSize, and the resource list is read
	/// from ResourceOffset only when ResourceSize is non-zero; otherwise the list keeps its current
	/// items.
	/// </summary>
	internal void WriteFontData(DocumentSaver2 source)
	{
		Stream baseStream = source.GetContentReader().BaseStream;
		baseStream.Seek(source.GetDocumentIndex().HeaderSize, SeekOrigin.Begin);
		fontTable.ReadFrom(source.GetContentReader());
		if (source.GetDocumentIndex().ResourceSize == 0L)
		{
			return;
		}
		source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().ResourceOffset, SeekOrigin.Begin);
		resourceList.ReadFrom(source.GetContentReader());
	}

	/// <summary>
	/// Returns the index of the entry whose key is fontName, adding a default entry with the given
	/// ranges when none exists.
	/// </summary>
	public int AddFontEntry(string fontName, string unicodeRanges)
	{
		if (lastFontName == fontName)
		{
			return lastFontIndex;
		}
		int num = fontTable.FindIndexByKey(fontName);
		if (num == -1)
		{
			FontEntry2 item = FontEntry2.CreateDefault();
			item.UpdateUnicodeRanges(unicodeRanges);
			item.SetPrimaryName(fontName);
			// The count before Add is the new item's index; with 3 items the new one gets 3. New
			// entries are not stored in the last-name cache.
			int count = fontTable.GetItems().Count;
			fontTable.GetItems().Add(item);
			return count;
		}
		lastFontName = fontName;
		lastFontIndex = num;
		return num;
	}

	/// <summary>
	/// Gives the hash as two uppercase hex digits per byte, then rewinds the stream so the next
	/// reader starts at its beginning.
	/// </summary>
	protected static string ComputeMd5Hex(Stream stream)
	{
		byte[] array = MD5.Create("hgfnfvlaknmnm1mn.,.loi").ComputeHash(stream);
		stream.Seek(0L, SeekOrigin.Begin);
		StringBuilder stringBuilder = new StringBuilder();
		byte[] array2 = array;
		foreach (byte b in array2)
		{
			stringBuilder.Append(b.ToString("X2"));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Splits a font name into a family name and bold/italic flags.
	/// </summary>
	private static string ParseFontName(ItemSettings font, out FontStyleFlags style)
	{
		string text = font.GetAuthor();
		style = FontStyleFlags.Regular;
		// A name with '+' at index 6 loses its first seven characters, e.g.
		// "ABCDEF+Arial-BoldItalic" becomes "Arial-BoldItalic", then "Arial-Italic" with Bold,
		// "Arial-" with Italic, and "Arial" after trimming.
		if (text.Length > 7 && text[6] == '+')
		{
			text = text.Substring(7);
			int num = text.ToLower().IndexOf("bold");
			if (num != -1)
			{
				style |= FontStyleFlags.Bold;
				text = text.Remove(num, 4);
			}
			num = text.ToLower().IndexOf("italic");
			if (num != -1)
			{
				style |= FontStyleFlags.Italic;
				text = text.Remove(num, 6);
			}
			// Oblique, condensed, light and thin only shorten the name; they add no style flag.
			num = text.ToLower().IndexOf("oblique");
			if (num != -1)
			{
				text = text.Remove(num, 9);
			}
			num = text.ToLower().IndexOf("condensed");
			if (num != -1)
			{
				text = text.Remove(num, 10);
			}
			num = text.ToLower().IndexOf("light");
			if (num != -1)
			{
				text = text.Remove(num, 9);
			}
			num = text.ToLower().IndexOf("thin");
			if (num != -1)
			{
				text = text.Remove(num, 5);
			}
			return text.Trim(' ', '+', '-', ':', ';', ',');
		}
		// Without that prefix only bold and italic are handled, so "Arial Bold" gives "Arial" with
		// Bold.
		int num2 = text.ToLower().IndexOf("bold");
		if (num2 != -1)
		{
			style |= FontStyleFlags.Bold;
			text = text.Remove(num2, 4).Trim();
		}
		num2 = text.ToLower().IndexOf("italic");
		if (num2 != -1)
		{
			style |= FontStyleFlags.Italic;
			text = text.Remove(num2, 6).Trim();
		}
		return text;
	}

	/// <summary>
	/// Two-level cache of space widths, by key then size; a miss measures ' ' with the given font.
	/// </summary>
	private float GetSpaceWidth(string key, float size, TextFont font)
	{
		bool num = spaceWidths.TryGetValue(key, out var value);
		if (!num)
		{
			spaceWidths.Add(key, value = new Dictionary<float, float>());
		}
		if (!num || !value.ContainsKey(size))
		{
			value[size] = font.GetFont().MeasureChar(' ', size);
		}
		return value[size];
	}

	private void EnsureFallbackFont(float size)
	{
		if (!fallbackFonts.ContainsKey(size))
		{
			fallbackFonts[size] = FontConfiguration.GetInstance().CreateFormat("Times New Roman", size, FontStyle.Regular);
		}
	}

	/// <summary>
	/// With convert the stream is converted into memory; otherwise the parsed header is written
	/// first and the whole source is copied after it. The memory stream is handed to the new record
	/// and is not disposed here.
	/// </summary>
	private int EmbedFont(Stream source, bool convert)
	{
		Stream stream = new MemoryStream();
		SerializedHeader output;
		if (convert)
		{
			StreamConverter.ConvertStream(source, stream, true, out output);
		}
		else
		{
			output = TableParser.ReadFileInfo(source, (uint)source.Length);
			BinaryWriter writer = new BinaryWriter(stream);
			output.WriteTo(writer);
			source.Seek(0L, SeekOrigin.Begin);
			UtilityHelpers.CopyStream(source, stream);
		}
		int index = fontTable.AddItem(output);
		MediaRecord record = new MediaRecord();
		record.SetLocked(output.FormatType == 1);
		record.SetHidden(output.Offset > 500u);
		record.SetLength(4294967295L);
		// The record stores the table index so it can be tied back to its entry.
		record.SetFlags((short)index);
		stream.Seek(0L, SeekOrigin.Begin);
		record.ContentStream = stream;
		resourceList.GetItems().Add(record);
		return index;
	}

	/// <summary>
	/// True when every mapped glyph of target except the missing glyph exists in source with the
	/// same symbol and exactly equal width at this size; an empty map gives true.
	/// </summary>
	private static bool HasMatchingGlyphs(ItemSettings source, ItemSettings target, float size)
	{
		foreach (KeyValuePair<char, CodeRange> pair in target.GetGlyphs().GetCharMap())
		{
			CodeRange value = pair.Value;
			if (ReferenceEquals(value, target.GetGlyphs().GetMissingGlyph()))
			{
				continue;
			}
			char c = value.GetSymbol();
			CodeRange codeRange = source.GetGlyphs().FindGlyph(c);
			if (codeRange == null || codeRange.GetSymbol() != c)
			{
				return false;
			}
			float num = source.MeasureChar(c, size);
			float num2 = target.MeasureChar(c, size);
			if (!num.Equals(num2))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the first indexed font with the same parsed family whose style matches exactly or in
	/// the low four bits, that has at least as many glyphs as the source font, and whose glyphs
	/// match.
	/// </summary>
	private ItemSettings FindCompatibleFont(TextFont font, string familyName, FontStyleFlags style)
	{
		foreach (ItemSettings candidate in fontIndices.Keys)
		{
			if (ParseFontName(candidate, out var candidateStyle) != familyName)
			{
				continue;
			}
			if (candidateStyle == style || (int)candidate.GetStyle() == ((int)style & 0xF))
			{
				if (candidate.GetGlyphs().GetGlyphCount() >= font.GetFont().GetGlyphs().GetGlyphCount() && HasMatchingGlyphs(candidate, font.GetFont(), font.GetSize()))
				{
					return candidate;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the table index for font, sets style to the style to draw with, and lowers width.
	/// For a single space, width drops by the space width (10 with a width of 2.5 leaves 7.5); for
	/// other text it becomes 0.
	/// </summary>
	public int GetFontIndex(TextFont font, bool convert, ref FontStyleFlags style, string text, ref float width, float size)
	{
		FontStyleFlags fontStyle = (FontStyleFlags)(font.GetFlags() | (int)font.GetStyle());
		string familyName = ParseFontName(font.GetFont(), out var parsedStyle);
		parsedStyle |= style;
		string styleKey = font.GetFont().GetAuthor() + fontStyle;
		string fontStyleName = font.GetFont().GetAuthor() + font.GetStyle();
		TextFont systemFont = null;
		// A system font is built early only for a single space, because only then is a space width
		// measured.
		if (text == " ")
		{
			systemFont = FontConfiguration.GetInstance().CreateFormat(familyName, font.GetSize(), (FontStyle)((int)parsedStyle & 0xF));
		}
		// Same font name and parsed style as the previous call reuse the previous index.
		if (lastFontName == font.GetFont().GetAuthor() && parsedStyle == lastStyle)
		{
			// The parsed style is added only for fonts registered on the system-font path.
			style = (FontStyleFlags)((int)fontStyle | (embeddedStyleNames.Contains(fontStyleName) ? (int)parsedStyle : 0));
			width -= ((text == " " && systemFont != null && systemFont.GetFont().GetName() == familyName) ? GetSpaceWidth(lastFontIndex + styleKey, font.GetSize(), systemFont) : width);
			return lastFontIndex;
		}
		// The style for an index and style key is computed once and then read from styleCache.
		if (fontMap.ContainsKey(font))
		{
			int num = fontIndices[fontMap[font]];
			if (styleCache.ContainsKey(num + styleKey))
			{
				style = styleCache[num + styleKey];
			}
			else
			{
				FontStyleFlags resolved = (FontStyleFlags)((int)fontStyle | (embeddedStyleNames.Contains(fontStyleName) ? (int)parsedStyle : 0));
				style = resolved;
				styleCache[num + styleKey] = resolved;
			}
			width -= ((text == " ") ? GetSpaceWidth(num + styleKey, font.GetSize(), systemFont) : width);
			lastFontName = font.GetFont().GetAuthor();
			lastFontIndex = num;
			lastStyle = parsedStyle;
			return num;
		}
		ItemSettings compatible = FindCompatibleFont(font, familyName, parsedStyle);
		if (compatible != null)
		{
			int num3 = fontIndices[compatible];
			style = (FontStyleFlags)((int)fontStyle | (embeddedStyleNames.Contains(fontStyleName) ? (int)parsedStyle : 0));
			width -= ((text == " ") ? GetSpaceWidth(num3 + styleKey, font.GetSize(), systemFont) : width);
			// Mapping the font here lets later calls take the quicker fontMap path.
			fontMap[font] = compatible;
			styleCache[num3 + styleKey] = style;
			lastFontName = font.GetFont().GetAuthor();
			lastFontIndex = num3;
			lastStyle = parsedStyle;
			return num3;
		}
		// Once 64 hash keys are recorded, unmatched fonts share a Times New Roman entry and text
		// is measured with it; null text gives a width of 0.
		if (hashIndices.Count >= 64)
		{
			int num4 = AddFontEntry("Times New Roman", string.Empty);
			EnsureFallbackFont(size);
			if (text == " ")
			{
				width -= GetSpaceWidth(num4 + "Times New Roman" + parsedStyle, size, fallbackFonts[size]);
			}
			else
			{
				width -= ((text != null) ? fallbackFonts[size].GetFont().MeasureText(text, size) : width);
			}
			return num4;
		}
		if (systemFont == null)
		{
			systemFont = FontConfiguration.GetInstance().CreateFormat(familyName, size, (FontStyle)((int)parsedStyle & 0xF));
		}
		// A system font is used instead of embedding when the family is not Symbol, the names
		// match, it has at least as many glyphs, and every glyph matches in width.
		if (!familyName.ToLower().Equals("symbol") && IsSameFamily(systemFont.GetFont().GetName(), familyName) && systemFont.GetFont().GetGlyphs().GetGlyphCount() >= font.GetFont().GetGlyphs().GetGlyphCount() && HasMatchingGlyphs(systemFont.GetFont(), font.GetFont(), size))
		{
			int num5 = AddFontEntry(systemFont.GetFont().GetName(), string.Empty);
			style = fontStyle | parsedStyle;
			width -= ((text == " ") ? GetSpaceWidth(num5 + styleKey, size, systemFont) : width);
			fontIndices[font.GetFont()] = num5;
			fontMap[font] = font.GetFont();
			styleCache[num5 + styleKey] = fontStyle | parsedStyle;
			// Registering the name makes later lookups add the parsed style to the returned style.
			embeddedStyleNames.Add(fontStyleName);
			lastFontName = font.GetFont().GetAuthor();
			lastFontIndex = num5;
			lastStyle = parsedStyle;
			return num5;
		}
		int num6;
		// Last resort: the font's data is hashed and embedded; the session stream is disposed
		// here, while EmbedFont keeps its own copy.
		Stream stream = font.GetFont().GetSession().SaveMemStream();
		try
		{
			string key = ComputeMd5Hex(stream) + styleKey;
			num6 = EmbedFont(stream, convert);
			style = fontStyle;
			width = 0f;
			hashIndices[key] = num6;
			fontIndices[font.GetFont()] = num6;
			fontMap[font] = font.GetFont();
			styleCache[num6 + styleKey] = fontStyle;
		}
		finally
		{
			if (stream != null)
			{
				stream.Dispose();
			}
		}
		lastFontName = font.GetFont().GetAuthor();
		lastFontIndex = num6;
		lastStyle = parsedStyle;
		return num6;
	}

	/// <summary>
	/// Exact equality passes; otherwise spaces are taken out of fontName and each part of
	/// familyName, split on '-' if present else on ' ', must occur in it ignoring case. "Times New
	/// Roman" and "Times-Roman" match.
	/// </summary>
	private bool IsSameFamily(string fontName, string familyName)
	{
		if (fontName.Equals(familyName))
		{
			return true;
		}
		if (fontName.Contains(" "))
		{
			fontName = fontName.Replace(" ", string.Empty);
		}
		string[] array = (familyName.Contains("-") ? familyName.Split(new char[1] { '-' }) : familyName.Split(new char[1] { ' ' }));
		for (int i = 0; i < array.Length; i++)
		{
			if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(fontName, array[i], CompareOptions.OrdinalIgnoreCase) < 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The resource items are written through the metadata writer before the list itself is
	/// recorded.
	/// </summary>
	internal void ExportFontResources(DocumentSaver2 saver)
	{
		saver.RecordObject(fontTable);
		resourceList.WriteItems(saver.GetMetadataWriter());
		saver.RecordObject(resourceList);
	}
}
