/*
 * Answers whether a code, or a character standing for it, belongs to a set, and keeps a scale
 * value alongside. There are two independent lookups: a primary one over the unicode values and
 * code-point ranges, and a glyph one over the glyph values and glyph ranges. The constructor sorts
 * the value arrays so that both lookups can first try an exact binary search on the code. If that
 * misses, the lookup tests the given character, or the first character of a string, against each
 * range.
 */
using System;

internal sealed class CharacterSet3
{
	private HexRangeFilter[] codePointRanges;

	private HexRangeFilter[] glyphRanges;

	private int[] unicodeValues;

	private int[] glyphValues;

	private float relativeAdvance;

	internal CharacterSet3(int[] unicode, int[] glyphs, HexRangeFilter[] codePoints, HexRangeFilter[] gidPoints, float relativeAdvance)
	{
		unicodeValues = unicode;
		glyphValues = glyphs;
		codePointRanges = codePoints;
		glyphRanges = gidPoints;
		this.relativeAdvance = relativeAdvance;
		// The arrays are sorted in place, so the caller's arrays are reordered too, because only
		// their references are stored. A null array stays null, and the exact-match checks below
		// skip it.
		if (unicode != null)
		{
			Array.Sort(unicodeValues);
		}
		if (glyphs != null)
		{
			Array.Sort(glyphValues);
		}
	}

	internal float GetScale()
	{
		return relativeAdvance;
	}

	internal bool IncludesPrimary(int code, char character)
	{
		// BinarySearch gives a non-negative index only on a hit, and it is valid only because the
		// constructor sorted this array.
		if (unicodeValues != null && Array.BinarySearch(unicodeValues, code) >= 0)
		{
			return true;
		}
		// When the exact code misses, the character rather than the code is tested against each
		// range in turn, and the first match returns true.
		for (int i = 0; i < codePointRanges.Length; i++)
		{
			if (codePointRanges[i].Matches((int)character))
			{
				return true;
			}
		}
		return false;
	}

	internal bool IncludesPrimary(int code, string text)
	{
		if (unicodeValues != null && Array.BinarySearch(unicodeValues, code) >= 0)
		{
			return true;
		}
		// An empty string has no first character to test, so it misses unless the exact code
		// already matched.
		if (text.Length < 1)
		{
			return false;
		}
		char first = text[0];
		for (int i = 0; i < codePointRanges.Length; i++)
		{
			if (codePointRanges[i].Matches((int)first))
			{
				return true;
			}
		}
		return false;
	}

	internal bool IncludesGlyph(int code, char character)
	{
		if (glyphValues != null && Array.BinarySearch(glyphValues, code) >= 0)
		{
			return true;
		}
		for (int i = 0; i < glyphRanges.Length; i++)
		{
			if (glyphRanges[i].Matches((int)character))
			{
				return true;
			}
		}
		return false;
	}

	internal bool IncludesGlyph(int code, string text)
	{
		if (glyphValues != null && Array.BinarySearch(glyphValues, code) >= 0)
		{
			return true;
		}
		if (text.Length < 1)
		{
			return false;
		}
		char first = text[0];
		for (int i = 0; i < glyphRanges.Length; i++)
		{
			if (glyphRanges[i].Matches((int)first))
			{
				return true;
			}
		}
		return false;
	}
}
