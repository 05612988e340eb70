/*
 * Resolves a text state for a font name, size and style through a FontRepository, either reusing
 * stored font data or registering a system font. It caches the result per size, style and font
 * uid, and records the text's characters in the font storage's usage tables.
 */
using System.Drawing;

internal sealed class FontResolver
{
	internal static TextState ResolveFont(FontRepository repository, string fontName, float fontSize, FontStyle style, string text)
	{
		FontStorage fontStorage = repository.GetFontStorage(fontName, style);
		if (fontStorage != null)
		{
			// Keeps only the requested styles that the stored flags lack, using FontStyle bits 1,
			// 2, 4 and 8. For example, asking Bold|Italic of a font flagged Bold leaves Italic.
			FontStyle fontStyle = FontStyle.Regular;
			if (((int)fontStorage.GetStyleFlags() & 1) != ((int)style & 1) && (style & FontStyle.Bold) != 0)
			{
				fontStyle |= FontStyle.Bold;
			}
			if (((int)fontStorage.GetStyleFlags() & 2) != ((int)style & 2) && (style & FontStyle.Italic) != 0)
			{
				fontStyle |= FontStyle.Italic;
			}
			if (((int)fontStorage.GetStyleFlags() & 4) != ((int)style & 4) && (style & FontStyle.Underline) != 0)
			{
				fontStyle |= FontStyle.Underline;
			}
			if (((int)fontStorage.GetStyleFlags() & 8) != ((int)style & 8) && (style & FontStyle.Strikeout) != 0)
			{
				fontStyle |= FontStyle.Strikeout;
			}
			style = fontStyle;
		}
		else
		{
			// The system font is fetched as Regular, while the requested style stays unchanged for
			// the cache key.
			fontStorage = repository.AddFont(new TextState(fontSize, style, SystemFontSource.GetInstance().GetFont(fontName, FontStyle.Regular, StringDecoder.Decode(-1297754560))), fontName);
		}
		FontRepository.TextStateUidKey key = new FontRepository.TextStateUidKey(fontSize, style, fontStorage.GetUid());
		FontTextState textState;
		if (!repository.TextStateCollection.TryGetValue(key, out textState))
		{
			textState = new FontTextState(fontSize, style, fontStorage.GetFont(), fontStorage);
			repository.TextStateCollection[key] = textState;
		}
		foreach (char c in text)
		{
			// Characters below 0x80 increment a per-character counter; any other character is only
			// registered with 0 and never counted.
			if (c < '\u0080')
			{
				fontStorage.GetLatinCharUsage()[c]++;
			}
			else if (!fontStorage.GetUnicodeCharUsage().ContainsKey(c))
			{
				fontStorage.GetUnicodeCharUsage()[c] = 0;
			}
		}
		return textState;
	}
}
