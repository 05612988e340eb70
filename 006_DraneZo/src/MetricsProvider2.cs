/*
 * Supplies glyph metrics and transforms for the script session's current cell, taking its bounds
 * and matrix from that cell's renderer. Per-glyph calls resolve an index from a SymbolKey's raw
 * value or from a LabelValue2's text looked up in the session. They then fetch the matching
 * sub-table by that index.
 */
using System.Text;
internal sealed class MetricsProvider2 : SeriesModel
{
	private ScriptSession session;

	private uint zOrder;

	private object zOrderLock = new object();

	internal MetricsProvider2(ScriptSession session)
	{
		this.session = session;
	}

	public override double GetWidth()
	{
		return GetFill().GetMinY();
	}

	public override double GetX()
	{
		return GetFill().GetMaxY();
	}

	public override BoundingBox2 GetFill()
	{
		return session.GetCurrentCell().GetRenderer().GetBounds();
	}

	public override AffineMatrix6 GetStroke()
	{
		if (session.GetCurrentCell().GetRenderer().GetMatrix() != null)
		{
			return session.GetCurrentCell().GetRenderer().GetMatrix();
		}
		return SharedDefaults.DefaultMatrix;
	}

	public AffineMatrix6 ResolveOwner(GlyphInfo glyph)
	{
		int index;
		if (glyph is SymbolKey)
		{
			index = (int)((SymbolKey)glyph).GetRawValue();
		}
		else
		{
			index = session.FindIndex(((LabelValue2)glyph).GetText());
		}
		ContextBase3 context = PdfUtils.GetSubTableByIndex(session, (uint)index);
		// A glyph in another cell with a base matrix uses that cell's matrix, multiplied by the
		// current cell's only when the current cell also has a base matrix. Otherwise the current
		// cell's matrix is used.
		if (context != session.GetCurrentCell() && context.GetRenderer().GetBaseMatrix() != null)
		{
			if (session.GetCurrentCell().GetRenderer().GetBaseMatrix() != null)
			{
				return context.GetRenderer().GetMatrix().Multiply(session.GetCurrentCell().GetRenderer().GetMatrix());
			}
			return context.GetRenderer().GetMatrix();
		}
		return session.GetCurrentCell().GetRenderer().GetMatrix();
	}

	public override uint GetZOrder()
	{
		// Double-checked lazy init that truncates the reciprocal of the stroke's A coefficient,
		// e.g. A = 0.001 gives 1000. Because 0 means "unset", an A above 1 truncates to 0 and is
		// recomputed on every call.
		if (zOrder == 0)
		{
			lock (zOrderLock)
			{
				if (zOrder == 0)
				{
					zOrder = (uint)(1.0 / GetStroke().GetA());
				}
			}
		}
		return zOrder;
	}

	public override double MeasureAngle(GlyphInfo glyph)
	{
		double angle = base.MeasureAngle(glyph);
		// A zero base angle falls back to the X offset of the glyph's shape, when the session has
		// one.
		if (angle == 0.0)
		{
			ShapeContainer shape = session.FindShape(glyph);
			if (shape != null)
			{
				return shape.GetOffsetX();
			}
		}
		return angle;
	}

	public override void SetAngle(GlyphInfo glyph, double angle)
	{
		int index;
		if (glyph as SymbolKey != null)
		{
			index = (int)(glyph as SymbolKey).GetRawValue();
		}
		else
		{
			index = session.FindIndex((glyph as LabelValue2).GetText());
		}
		PdfUtils.ValidateResourceIndex(session, index);
		ContextBase3 context = PdfUtils.GetSubTableByIndex(session, (uint)index);
		// Creates default codec settings on first use, so the height read below always has a
		// handler.
		if (context.GetHandler() == null)
		{
			context.SetHandler(new CodecSettings());
		}
		int height = context.GetHandler().GetHeight();
		// Writes only the difference from the stored height, truncated to int, e.g. angle 520 over
		// height 500 writes 20.
		double delta = angle - (double)height;
		ByteStreamPatcher.Write(session, glyph, (int)delta);
	}

	public override double GetNamedValue(string text, double size)
	{
		double total = 0.0;
		for (int i = 0; i < text.Length; i++)
		{
			GlyphInfo glyph = session.Encoding().GetGlyph(text[i]);
			ShapeContainer shape = session.FindShape(glyph);
			if (shape != null)
			{
				total += shape.GetOffsetX();
			}
		}
		// Sums the X offsets of each character's glyph shape, skipping glyphs without a shape,
		// then scales per 1000 units: a total of 1500 at size 12 gives 18.
		return total * size / 1000.0;
	}

	internal override int GetKey(GlyphInfo glyph)
	{
		SymbolKey key;
		// SymbolKeys hash by raw value, so keys with equal raw values share a hash; other glyphs
		// use their own hash.
		if ((key = glyph as SymbolKey) != null)
		{
			return key.GetRawValue().GetHashCode();
		}
		return glyph.GetHashCode();
	}
}
