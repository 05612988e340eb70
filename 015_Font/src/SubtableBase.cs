/*
 * Base for glyph subtables that stores the end of a span as its offset and then reads itself, plus
 * a check of glyph pairs against a limit.
 */
using System.Collections.Generic;

internal abstract class SubtableBase : GlyphTableBase
{
	internal void InitializeOffset(long offset, long length, BinaryFontReader source)
	{
		if (length == 0)
			throw new FontException2(StringDecoder.GetString(1905190137));
		// Offset 100 and length 20 store 120 in version before ReadFrom runs.
		this.version = (uint) (offset + length);
		this.ReadFrom(source);
	}

	internal static void ValidateRanges(List<GlyphPair> segments, int maxGlyphId)
	{
		foreach (GlyphPair segment in segments)
		{
			// A pair passes when its first value is at most maxGlyphId - 1; with 5, a first value
			// of 4 passes and 5 throws.
			if (segment.GetFirst() > maxGlyphId - 1)
				throw new FontException2(StringDecoder.GetString(1905190878));
		}
	}
}
