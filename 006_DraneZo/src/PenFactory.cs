/*
 * Builds a GDI+ Pen from a StrokeStyle5, copying its width, caps, join, miter limit, dash and
 * compound settings. On non-Windows platforms it also accounts for the transform's scale. There,
 * thin strokes are widened through a pen transform and dash gaps are rescaled.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal static class PenFactory
{
	public static Pen CreatePen(StrokeStyle5 style, Matrix transform)
	{
		Pen pen = new Pen(BrushFactory.easg(style.Brush(), true));
		// When a scaled width falls below 1, that axis's factor makes width times factor exactly
		// 1. For example, width 0.5 at 0.75 points per pixel and scale 1 gives 0.375, so the
		// factor is 1 / 0.375, about 2.67.
		if (Environment2.DetectPlatform() == RenderMode2.NonWindows && style.Width() > 0f)
		{
			float pointsPerPixel = (float)UnitConversion.PixelsToPoints(1d);
			float scaleX = transform == null ? 1f : transform.Elements[0];
			float scaleY = transform == null ? 1f : transform.Elements[3];
			float widthX = style.Width() * pointsPerPixel * scaleX;
			float widthY = style.Width() * pointsPerPixel * scaleY;
			float factorX = 1f;
			float factorY = 1f;
			if (widthX < 1f)
			{
				factorX = 1f / (pointsPerPixel * scaleX) / style.Width();
			}
			if (widthY < 1f)
			{
				factorY = 1f / (pointsPerPixel * scaleY) / style.Width();
			}
			// Replacing a zero factor with 1 keeps the pen transform from collapsing an axis.
			factorX = factorX == 0f ? 1f : factorX;
			factorY = factorY == 0f ? 1f : factorY;
			try
			{
				pen.Transform = new Matrix(factorX, 0f, 0f, factorY, 0f, 0f);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		pen.Width = style.Width();
		pen.StartCap = style.StartCap();
		pen.EndCap = style.EndCap();
		pen.LineJoin = style.LineJoin();
		pen.MiterLimit = style.MiterLimit() > 10000f ? 10000f : style.MiterLimit();
		pen.DashOffset = style.DashOffset();
		pen.DashCap = style.DashCap();
		pen.Alignment = style.Modifier();
		pen.DashStyle = style.DashStyle();
		if (style.DashStyle() != DashStyle.Solid)
		{
			if (Environment2.DetectPlatform() == RenderMode2.NonWindows)
			{
				if (style.DashPattern() != null)
				{
					float scaleX = transform == null ? 1f : transform.Elements[0];
					float dashScale = (float)UnitConversion.PointsToPixels(1d) / scaleX;
					pen.DashStyle = DashStyle.Custom;
					float[] pattern = new float[style.DashPattern().Length];
					for (int i = 0; i < style.DashPattern().Length; i++)
					{
						// Odd indices, the gaps, are scaled by points-to-pixels over the x scale
						// and rounded; even indices, the dashes, stay as given.
						if (i % 2 > 0)
						{
							pattern[i] = (float)Math.Round((double)(style.DashPattern()[i] * dashScale));
						}
						else
						{
							pattern[i] = style.DashPattern()[i];
						}
					}
					try
					{
						pen.DashPattern = pattern;
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex);
					}
				}
			}
			else if (style.DashStyle() == DashStyle.Custom)
			{
				// On Windows the pattern is copied only for the Custom dash style; preset styles
				// keep the pattern GDI+ assigns to them.
				pen.DashPattern = style.DashPattern();
			}
		}
		// With inset alignment the compound array is skipped, so the pen draws a single stripe.
		if (style.CompoundArray().Length != 0 && pen.Alignment != PenAlignment.Inset)
		{
			pen.CompoundArray = style.CompoundArray();
		}
		return pen;
	}
}
