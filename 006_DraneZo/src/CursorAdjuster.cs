/*
 * Moves a glyph onto a preceding glyph by rewriting its adjustment. TryMatch looks up the current
 * glyph in the first brush, walks back past glyphs the skip test accepts, and looks up the glyph
 * it stops on in the second brush. When both lookups succeed, Adjust positions the glyph and
 * advances the caller's index by one; any failure returns false and leaves the index as it was.
 * Message code 6 switches to a variant that filters with the message header and also requires a
 * Combining glyph.
 */
using System;

internal sealed class CursorAdjuster : IBoundsCheck
{
	private readonly RenderState5 renderState;

	private readonly MessageBase message;

	internal CursorAdjuster(RenderState5 a, MessageBase b)
	{
		renderState = a;
		message = b;
	}

	public bool TryMatch(GlyphRunBuilder2 a, ref int b)
	{
		if (message.GetCode() == 6)
		{
			return TryMatchByClass(a, ref b);
		}
		int num = renderState.GetFirstBrush().IndexOf(a.GetGlyph(b).GetCharCode());
		if (num == -1)
		{
			return false;
		}
		// The loop tests for index 0 before stepping back. So b = 0, or a run whose earlier glyphs
		// all pass the skip test, gives false.
		int i = b;
		do
		{
			if (i == 0)
			{
				return false;
			}
			i--;
		}
		while (ValueMath.IsFieldMatch(a.GetGlyph(i).GetCharCode(), ((IDocumentStyle)a.GetFontSource().GetFont()).Host().GetConnector(), message, new FlagWord(8)));
		int num2 = renderState.GetSecondBrush().IndexOf(a.GetGlyph(i).GetCharCode());
		if (num2 == -1)
		{
			return false;
		}
		return Adjust(a, num, num2, ref b, i);
	}

	private bool Adjust(GlyphRunBuilder2 a, int b, int c, ref int d, int e)
	{
		Priority4 entry = renderState.GetPen().GetEntry(b);
		ValueMath.ComputeOffsets(entry.GetTarget(), a, out var startX, out var startY);
		ValueMath.ComputeOffsets(renderState.GetTransform().GetMatrix(c).Apply(entry.GetPriority()), a, out var endX, out var endY);
		// Example: start (100, 50), end (500, 300) and a preceding-glyph width of 600 give offsets
		// (-200, 250), and both advances are zeroed.
		a.GetGlyph(d).GetAdjustment().SetOffsetX(endX - startX - (int)((IDocumentStyle)a.GetFontSource().GetFont()).GetWidth(a.GetGlyph(e).GetCharCode()));
		a.GetGlyph(d).GetAdjustment().SetOffsetY(endY - startY);
		a.GetGlyph(d).GetAdjustment().SetAdvanceX(0);
		a.GetGlyph(d).GetAdjustment().SetAdvanceY(0);
		d++;
		return true;
	}

	private bool TryMatchByClass(GlyphRunBuilder2 a, ref int b)
	{
		int num = renderState.GetFirstBrush().IndexOf(a.GetGlyph(b).GetCharCode());
		if (num == -1)
		{
			return false;
		}
		int i = b;
		do
		{
			if (i == 0)
			{
				return false;
			}
			i--;
		}
		while (ValueMath.IsFieldMatch(a.GetGlyph(i).GetCharCode(), ((IDocumentStyle)a.GetFontSource().GetFont()).Host().GetConnector(), message, message.GetHeader()));
		if (Connector.ParseKind(((IDocumentStyle)a.GetFontSource().GetFont()).Host().GetConnector().GetStartPoint().Lookup(a.GetGlyph(i).GetCharCode())) != Connector.CharacterClass.Combining)
		{
			return false;
		}
		int num2 = renderState.GetSecondBrush().IndexOf(a.GetGlyph(i).GetCharCode());
		if (num2 == -1)
		{
			return false;
		}
		return Adjust(a, num, num2, ref b, i);
	}
}
