/*
 * Builds a closed outline from two Bezier curves, one along the top and one along the bottom of
 * the render context's frame. Up to two adjustment values shape the curve height and the
 * horizontal shift. BuildPath ignores its bounds argument and reads position and size from
 * RenderContext2.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class WaveShapeGeometry : ShapeBase
{
	internal WaveShapeGeometry(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, renderer)
	{
	}

	internal override GraphicsPath BuildPath(RectangleF bounds)
	{
		float left = base.RenderContext2.GetLeft();
		float top = base.RenderContext2.GetTop();
		float width = base.RenderContext2.GetWidth();
		float height = base.RenderContext2.GetHeight();
		return this.BuildWavePath(left, top, width, height);
	}

	private GraphicsPath BuildWavePath(float left, float top, float width, float height)
	{
		GraphicsPath path = new GraphicsPath();
		float amplitude = 0f;
		float shift = 0f;
		// With no adjustments or more than two, defaults apply: 2880 for height and no shift. Two
		// adjustments give height and shift. One counts as height if its column is 327 and as
		// shift otherwise. Shift is measured from 10800, and raw values are scaled by height or
		// width over ShapeScale.
		int count = base.RenderContext2.GetFrame().Adjustments.Count;
		if (count != 1)
		{
			if (count != 2)
			{
				amplitude = 2880f * height / base.ShapeScale;
				shift = 0f * width / base.ShapeScale;
			}
			else
			{
				amplitude = Convert.ToSingle(((IndexPair2)base.RenderContext2.GetFrame().Adjustments[0]).GetRow()) * height / base.ShapeScale;
				// For example, with ShapeScale 21600 and width 200, a value of 16200 gives (16200
				// - 10800) × 200 / 21600 = 50.
				shift = (Convert.ToSingle(((IndexPair2)base.RenderContext2.GetFrame().Adjustments[1]).GetRow()) - 10800f) * width / base.ShapeScale;
			}
		}
		else if (((IndexPair2)base.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327)
		{
			amplitude = Convert.ToSingle(((IndexPair2)base.RenderContext2.GetFrame().Adjustments[0]).GetRow()) * height / base.ShapeScale;
			shift = 0f * width / base.ShapeScale;
		}
		else
		{
			amplitude = 2880f * height / base.ShapeScale;
			shift = (Convert.ToSingle(((IndexPair2)base.RenderContext2.GetFrame().Adjustments[0]).GetRow()) - 10800f) * width / base.ShapeScale;
		}
		// The wave spans the width minus twice the shift; width 200 with shift 50 gives 100.
		float waveLength = width - 2f * Math.Abs(shift);
		// The figure is added only when IsPrinted and IsLocked2 agree; otherwise the path comes
		// back empty.
		if (base.RenderContext2.IsPrinted() == base.RenderContext2.IsLocked2())
		{
			// A shift of zero or more starts the top curve at the left edge and ends the bottom
			// curve 2 × |shift| in from the left. A negative shift mirrors this, and CloseFigure
			// joins the curve ends with straight edges.
			if (shift >= 0f)
			{
				path.AddBezier(left, top + amplitude, left + waveLength / 2f, top - 2f * amplitude, left + waveLength / 2f, top + 4f * amplitude, left + waveLength, top + amplitude);
				path.AddBezier(left + width, top + height - amplitude, left + 2f * Math.Abs(shift) + waveLength / 2f, top + height + 2f * amplitude, left + 2f * Math.Abs(shift) + waveLength / 2f, top + height - 4f * amplitude, left + 2f * Math.Abs(shift), top + height - amplitude);
				path.CloseFigure();
			}
			else
			{
				path.AddBezier(left + 2f * Math.Abs(shift), top + amplitude, left + 2f * Math.Abs(shift) + waveLength / 2f, top - 2f * amplitude, left + 2f * Math.Abs(shift) + waveLength / 2f, top + 4f * amplitude, left + width, top + amplitude);
				path.AddBezier(left + waveLength, top + height - amplitude, left + waveLength / 2f, top + height + 2f * amplitude, left + waveLength / 2f, top + height - 4f * amplitude, left, top + height - amplitude);
				path.CloseFigure();
			}
		}
		return path;
	}
}
