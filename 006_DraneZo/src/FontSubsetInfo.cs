/*
 * Tracks one font subset: its font, its style, an integer ID and a character-to-glyph map. It also
 * keeps a 255-slot table of used glyph slots. The getters return the live map and table, so
 * callers fill them in.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontSubsetInfo
{
	private DraneZo.Text.Font font;

	private FontStyle style;

	private int size;

	private readonly Dictionary<char, short> charGlyphMap = new Dictionary<char, short>();

	private readonly int[] usedGlyphs = new int[255];

	internal FontSubsetInfo(DraneZo.Text.Font fnt, FontStyle fs, int subsetID)
	{
		SetFont(fnt);
		SetStyle(fs);
		SetSize(subsetID);
		// Slots 0, 10 and 13 start out taken, so NextUnusedGlyph skips them.
		usedGlyphs[0] = 1;
		usedGlyphs[13] = 1;
		usedGlyphs[10] = 1;
	}

	internal DraneZo.Text.Font GetFont()
	{
		return font;
	}

	private void SetFont(DraneZo.Text.Font value)
	{
		font = value;
	}

	internal FontStyle GetStyle()
	{
		return style;
	}

	private void SetStyle(FontStyle value)
	{
		style = value;
	}

	internal int GetSize()
	{
		return size;
	}

	private void SetSize(int value)
	{
		size = value;
	}

	internal Dictionary<char, short> GetCharGlyphMap()
	{
		return charGlyphMap;
	}

	internal int[] GetUsedGlyphs()
	{
		return usedGlyphs;
	}

	/// <summary>
	/// The search starts at start + 1. Example: start 9 returns 11, because slot 10 is taken. If no
	/// slot is free, it returns 254 whatever that slot's state.
	/// </summary>
	internal short NextUnusedGlyph(short start)
	{
		start++;
		for (; start < 255; start++)
		{
			if (usedGlyphs[start] == 0)
			{
				return start;
			}
		}
		return 254;
	}
}
