/*
 * Returns the cached entry for a font name, size and style, creating the face and the entry on
 * first use, and records on the face which characters the text uses.
 */
using System.Drawing;

internal sealed class FontResolver
{
	internal static FontDescriptor ResolveFont(FontCache cache, string fontName, float size, FontStyle style, string text)
	{
		FontFace face = cache.FindFace(fontName, style);
		if (face != null)
		{
			// With an existing face, style shrinks to the bits requested but absent from the face:
			// each test below holds only when the bit is set in style and clear in the face.
			// Example: face Bold, request Bold|Italic gives Italic.
			FontStyle missing = FontStyle.Regular;
			if (((int)face.GetStyle() & 1) != ((int)style & 1))
			{
				if ((style & FontStyle.Bold) != 0)
				{
					missing |= FontStyle.Bold;
				}
			}
			if (((int)face.GetStyle() & 2) != ((int)style & 2) && (style & FontStyle.Italic) != 0)
			{
				missing |= FontStyle.Italic;
			}
			if (((int)face.GetStyle() & 4) != ((int)style & 4) && (style & FontStyle.Underline) != 0)
			{
				missing |= FontStyle.Underline;
			}
			if (((int)face.GetStyle() & 8) != ((int)style & 8) && (style & FontStyle.Strikeout) != 0)
			{
				missing |= FontStyle.Strikeout;
			}
			style = missing;
		}
		else
		{
			// A new face is built from the named font's regular style, and style keeps every
			// requested bit for the key.
			face = cache.AddFace(new FontDescriptor(size, style, FontManager.GetInstance().Lookup(fontName, FontStyle.Regular, StringTable.Get(1815061956))), fontName);
		}
		FontCache.FontCacheKey key = new FontCache.FontCacheKey(size, style, face.GetId());
		FontEntry entry;
		if (!cache.Entries.TryGetValue(key, out entry))
		{
			entry = new FontEntry(size, style, face.GetFamily(), face);
			cache.Entries[key] = entry;
		}
		// ASCII characters are counted per code; other characters are added once to the
		// used-character dictionary with value 0.
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			if (ch < 128)
			{
				face.GetAsciiCounts()[ch]++;
			}
			else if (!face.GetUsedChars().ContainsKey(ch))
			{
				face.GetUsedChars()[ch] = 0;
			}
		}
		return entry;
	}
}
