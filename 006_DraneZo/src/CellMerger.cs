/// <summary>
/// Adjusts the positions of a pair of glyphs in a run. TryMatch requires the glyph at b to be in
/// the layout's anchor list, then skips the following glyphs for which ValueMath.IsFieldMatch
/// holds. It finds the first glyph in the start list, throwing if it is absent, and the next glyph
/// in the end list, and both indices must be below their limits. ApplyMerge applies the segment's
/// pair modifiers by width and height, moves b past the handled glyphs and returns whether any
/// modifier ran.
/// </summary>
internal sealed class CellMerger : IBoundsCheck
{
	private readonly RunLayout layout;

	private readonly MessageBase message;

	internal CellMerger(RunLayout a, MessageBase b)
	{
		layout = a;
		message = b;
	}

	public bool TryMatch(GlyphRunBuilder2 a, ref int b)
	{
		if (layout.GetAnchor().IndexOf(a.GetGlyph(b).GetCode()) == -1)
		{
			return false;
		}

		int c = b;
		do
		{
			c++;
			if (c == a.GetGlyphCount())
			{
				return false;
			}
		}
		while (ValueMath.IsFieldMatch(a.GetGlyph(c).GetCode(), ((IDocumentStyle)a.GetFontSource().GetFont()).Host().GetEncoding(), message, message.GetHeader()));

		int d = layout.GetStart().IndexOf(a.GetGlyph(b).GetCode());
		if (d == -1)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580479934), a.GetGlyph(b).GetCode()));
		}

		int e = layout.GetEnd().IndexOf(a.GetGlyph(c).GetCode());
		if (e == -1)
		{
			return false;
		}

		if (d >= layout.GetStartIndex() || e >= layout.GetEndIndex())
		{
			return false;
		}

		return ApplyMerge(a, ref b, d, e, c);
	}

	private bool ApplyMerge(GlyphRunBuilder2 a, ref int b, int c, int d, int e)
	{
		bool f = false;
		ObjectPair g = layout.GetSegments()[c].GetPairs()[d];
		if (layout.GetWidth() != 0)
		{
			ValueMath.ApplyModifiers(g.GetFirst(), a.GetGlyph(b).GetPosition(), a);
			f = true;
		}

		if (layout.GetHeight() != 0)
		{
			ValueMath.ApplyModifiers(g.GetSecond(), a.GetGlyph(e).GetPosition(), a);
			if (!f)
			{
				f = true;
			}

			e++;
		}

		b = e;
		return f;
	}
}
