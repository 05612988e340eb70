/*
 * Builds a text run's glyph list lazily, one ino per character, and computes and caches the run's
 * bounds from its visible glyphs; clones share both caches.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class TextRun : jur<TextNode>
{
	public override List<ino> GetGlyphs()
	{
		if (flmq == null)
		{
			char[] array = cugp().Text.ToCharArray();
			flmq = new List<ino>(array.Length);
			char[] array2 = array;
			foreach (char reference in array2)
			{
				flmq.Add(new ino(this, reference));
			}
		}
		return flmq;
	}

	public RectangleF? ComputeBounds()
	{
		// ComputeBounds reads the cache directly, so bounds stay empty until GetGlyphs has run.
		if (flmq == null || flmq.Count == 0)
		{
			return RectangleF.Empty;
		}
		RectangleF? result = null;
		ino glyph = default(ino);
		foreach (ino item in flmq)
		{
			if (!item.IsVisible)
			{
				continue;
			}
			glyph = item;
			// Each glyph's corner is its position rotated by its angle and moved up by the font
			// ascent; small-caps lowercase glyphs are also scaled by eakm() and measured in upper
			// case.
			Matrix matrix = new Matrix();
			matrix.Translate(glyph.X, glyph.Y);
			matrix.Rotate(glyph.Angle);
			string text;
			if (cugq().GetTextState().eakl() == FontCase.SmallCaps)
			{
				if (char.IsLower(glyph.Text))
				{
					matrix.Scale(cugq().GetTextState().eakm(), cugq().GetTextState().eakm());
				}
				text = glyph.Text.ToString().ToUpper();
			}
			else
			{
				text = glyph.Text.ToString();
			}
			SizeF sizeF = cugq().GetTextState().ealc(text);
			PointF pointF = new PointF(0f, 0f);
			pointF.Y -= cugq().GetTextState().eakh().GetAscent(cugq().GetTextState().eako());
			PointF[] array = new PointF[1] { pointF };
			matrix.TransformPoints(array);
			matrix.Dispose();
			if (!result.HasValue)
			{
				result = new RectangleF(array[0], sizeF);
				continue;
			}
			result = RectangleF.Union(result.Value, new RectangleF(array[0], sizeF));
		}
		// Stays null when no glyph is visible; GetBounds then stores Empty.
		if (result.HasValue)
		{
			result = eiq.bdia(result.Value);
		}
		return result;
	}

	public override RectangleF GetBounds()
	{
		if (!flmr.HasValue)
		{
			RectangleF? characterBounds = ComputeBounds();
			flmr = characterBounds ?? RectangleF.Empty;
		}
		return flmr.Value;
	}

	public override hjt Clone()
	{
		// The glyph list and bounds are shared by reference with the clone, not copied.
		return new TextRun(cugp(), cugq())
		{
			flmr = flmr,
			flmq = flmq
		};
	}
}
