/*
 * Records which glyph ids a font uses, keeping them in first-use order in a list. A 65536-byte
 * flag table makes duplicate checks fast for small ids.
 */
using System;
using System.Collections.Generic;

internal sealed class GlyphUsageTracker
{
	private IFontHost font;

	private bool isSubset;

	private ChartHost encodingMap;

	private byte[] usedMask;

	private List<uint> usedGlyphs;

	public GlyphUsageTracker(IFontHost fontHost, bool subset)
	{
		font = fontHost;
		isSubset = subset;
	}

	public IFontHost GetFont()
	{
		return font;
	}

	public bool GetIsSubset()
	{
		return isSubset;
	}

	public ChartHost GetEncodingMap()
	{
		return encodingMap;
	}

	public void SetEncodingMap(ChartHost map)
	{
		encodingMap = map;
	}

	public uint[] GetUsedGlyphs()
	{
		return usedGlyphs == null ? new uint[0] : usedGlyphs.ToArray();
	}

	public void Initialize()
	{
		usedMask = new byte[65536];
		usedGlyphs = new List<uint>();
	}

	public void Reset()
	{
		usedMask = null;
		if (usedGlyphs != null)
		{
			usedGlyphs.Clear();
		}
		usedGlyphs = null;
	}

	public void MarkUsed(uint glyph)
	{
		if (usedMask == null)
		{
			// Storage is created on the first mark, and Reset drops it so the next mark starts
			// again from empty.
			Initialize();
		}
		// Ids of 65535 and above skip the flag table and are deduplicated by a linear search of
		// the list instead.
		if (glyph < 65535)
		{
			if (usedMask[glyph] != 1)
			{
				usedMask[glyph] = 1;
				usedGlyphs.Add(glyph);
			}
		}
		else if (!usedGlyphs.Contains(glyph))
		{
			usedGlyphs.Add(glyph);
		}
	}
}
