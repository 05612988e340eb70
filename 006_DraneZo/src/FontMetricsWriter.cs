/*
 * Fills the character-range, average-width and default fields of the os2Table object from its
 * OnDispose hook, using the font's character map and per-glyph widths. OnDispose gets both tables
 * from fontContext and calls FillOs2Metrics only when both are present. That method sets the first
 * and last codes, then the average width, then fills fields that are still zero. Separate helpers
 * average widths over sample characters and reverse the point order of contours that fail a
 * direction check, splitting glyphs into unchanged and changed sets.
 */
using DraneZo.Facades;
using DraneZo.Text.Segmentation;
using DraneZo.Text.Segmentation.Layout;

internal sealed class FontMetricsWriter : IDisposeHook
{
	private vzq fontContext;

	public FontMetricsWriter(vzq context)
	{
		fontContext = context;
	}

	public void OnDispose()
	{
		ikq charMap = fontContext.__nb2a31a5aa592ae4ba2ee4183().fwaa().dgde();
		owg os2Table = fontContext.__nb2a31a5aa592ae4ba2ee4183().fwas();
		if (charMap != null && os2Table != null)
		{
			FillOs2Metrics(os2Table, charMap, fontContext.__nb2a31a5aa592ae4ba2ee4183().fvzu());
		}
	}

	public void FillOs2Metrics(owg os2Table, ikq charMap, aapv horizontalMetrics)
	{
		os2Table.ghcq(true);
		IStateValue glyph;
		System.Collections.Generic.List<uint> charCodes = charMap.__nef72b0aaa350983891b06bc2();
		// Both bounds start at the opposite extremes, so the first code replaces each of them.
		// With no codes, first stays U+FFFF and last stays U+0000. Codes above U+FFFF count as
		// U+FFFF.
		char firstChar = '\uffff';
		char lastChar = '\0';
		foreach (uint code in charCodes)
		{
			char current = (char)System.Math.Min(code, 0xFFFFu);
			if (firstChar > current)
			{
				firstChar = current;
			}
			if (lastChar < current)
			{
				lastChar = current;
			}
		}
		os2Table.egem(firstChar);
		os2Table.egen(lastChar);
		// This runs before the zero checks below, and it leaves the width unchanged when no glyph
		// has a nonzero width.
		SetAverageWidthFromGlyphs(os2Table, horizontalMetrics);
		if (os2Table.egee() == 0)
		{
			glyph = new IStateNumber(charMap.__n5d910b69cd0085537a9e9912(72u));
			if (!opr.eejw(glyph))
			{
				os2Table.egeo((short)fontContext.__n741d541446a77ae46af92e2b().__n185312f8f0f8671d149f1674(glyph).gkhf());
			}
		}
		if (os2Table.egeh() == 0)
		{
			glyph = new IStateNumber(charMap.__n5d910b69cd0085537a9e9912(32u));
			if (!opr.eejw(glyph))
			{
				// Writes the constant 32 itself, not a value taken from the glyph, and only when
				// opr.eejw returns false for the glyph found for code 32.
				os2Table.egep(32);
			}
		}
		// The value is 2 when fwai() returns an object and 0 when it returns null.
		int selection = fontContext.__nb2a31a5aa592ae4ba2ee4183().fwai() == null ? 0 : 2;
		os2Table.eger((ushort)selection);
	}

	private void SetAverageWidth(char[] sampleChars, owg os2Table, aapv horizontalMetrics)
	{
		if (horizontalMetrics == null)
		{
			return;
		}
		double totalWidth = 0.0;
		int count = 0;
		foreach (char charCode in sampleChars)
		{
			IStateValue glyph = fontContext.__nd2669173daa6fd069d529c57().__ncaef145764405f7e2338fc34(charCode);
			if (!opr.eejw(glyph))
			{
				totalWidth += fontContext.__n741d541446a77ae46af92e2b().__n6aa08fedc00f1f92875a89b1(glyph);
				count++;
			}
		}
		if (count != 0)
		{
			// The cast truncates toward zero: widths 500, 600 and 650 give 1750 / 3 = 583.33,
			// which is stored as 583.
			os2Table.egeq((short)(totalWidth / (double)count));
		}
	}

	private void SetAverageWidthFromGlyphs(owg os2Table, aapv horizontalMetrics)
	{
		if (horizontalMetrics == null)
		{
			return;
		}
		aya glyphSource = fontContext.__nb2a31a5aa592ae4ba2ee4183().fwae();
		if (glyphSource == null)
		{
			return;
		}
		int totalWidth = 0;
		int count = 0;
		for (int i = 0; i < fontContext.__n5c59d8359edc72fa3ffe5505(); i++)
		{
			int width = swj.fcqc(fontContext, i);
			if (width != 0)
			{
				totalWidth += width;
				count++;
			}
		}
		if (count != 0)
		{
			// Integer division truncates, and zero widths are left out: widths 500, 0 and 601 give
			// 1101 / 2 = 550.
			int average = totalWidth / count;
			os2Table.egeq((short)average);
		}
	}

	private void SeparateReversedGlyphs(owa glyphTable)
	{
		System.Collections.Generic.SortedDictionary<int, zwd> keptGlyphs = new System.Collections.Generic.SortedDictionary<int, zwd>();
		System.Collections.Generic.SortedDictionary<int, zwd> fixedGlyphs = new System.Collections.Generic.SortedDictionary<int, zwd>();
		// Glyph 0 is always kept as is, with no direction check.
		zwd glyph = glyphTable.__nd64ef6c78e44a56cfd3487bd(0u);
		if (glyph != null)
		{
			keptGlyphs.Add(0, glyph);
		}
		for (int i = 1; i < fontContext.__n5c59d8359edc72fa3ffe5505(); i++)
		{
			glyph = glyphTable.__nd64ef6c78e44a56cfd3487bd((uint)i);
			if (glyph != null)
			{
				if (!FixContourDirection(glyph))
				{
					keptGlyphs.Add(i, glyph);
				}
				else
				{
					fixedGlyphs.Add(i, glyph);
				}
			}
		}
		if (fixedGlyphs.Count != 0)
		{
			// The table is rewritten only when at least one glyph changed.
			glyphTable.egar(keptGlyphs, fixedGlyphs);
		}
	}

	private bool FixContourDirection(zwd glyph)
	{
		bool result = false;
		luj outline = glyph.__n6b2acd6220d6f208e2eeb500() as luj;
		if (outline == null)
		{
			return result;
		}
		// Outlines with any dkmy entries are left unchanged.
		if (outline.dkmy.Length != 0)
		{
			return result;
		}
		for (int i = 0; i < outline.dkmq; i++)
		{
			zvf contour = new zvf(outline, i);
			if (!contour.gpfn())
			{
				// Starting at gpfl + 1 keeps each contour's first point in place while the rest of
				// its points run backwards.
				ReversePoints(outline, contour.gpfl + 1, contour.gpfm);
				glyph.__nc47c948f82c350734e017e2d(outline);
				result = true;
			}
		}
		return result;
	}

	private void ReversePoints(luj outline, int start, int end)
	{
		// Swaps x and y pairs from both ends inward: start 1 and end 4 swap 1 with 4 and 2 with 3.
		// With an odd count, the middle point stays put.
		for (int i = start; i < end; i++)
		{
			double x = outline.dkmu[i];
			double y = outline.dkmv[i];
			outline.dkmu[i] = outline.dkmu[end];
			outline.dkmv[i] = outline.dkmv[end];
			outline.dkmu[end] = x;
			outline.dkmv[end] = y;
			end--;
		}
	}
}
