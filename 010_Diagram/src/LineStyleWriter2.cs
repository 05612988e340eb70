/*
 * Turns a LineStyle2 and fill objects into calls on context.sxt() and on the MaskEncoder.
 * WriteLine sets the stroke fill, width, cap, join and optional miter limit, and for non-solid
 * styles a dash pattern scaled to the line width. WriteFill handles solid fills, fully transparent
 * gradients and pattern fills. WriteImageFill places an image through a matrix mapped onto the
 * given bounds, taking the image from the resource manager.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class LineStyleWriter2
{
	private readonly BlockContext context;

	private readonly MaskEncoder encoder;

	private readonly PdfResourceManager resources;

	internal LineStyleWriter2(BlockContext context, PdfResourceManager resources, MaskEncoder encoder)
	{
		this.context = context;
		this.resources = resources;
		this.encoder = encoder;
	}

	/// <summary>
	/// Shared dash templates in line-width units. GetDashArray clones them before scaling, so these
	/// arrays are never changed.
	/// </summary>
	private static readonly float[] SolidPattern = new float[0];

	private static readonly float[] DashPattern = new float[] { 3f, 1f };

	private static readonly float[] DotPattern = new float[] { 1f, 1f };

	private static readonly float[] DashDotPattern = new float[] { 3f, 1f, 1f, 1f };

	private static readonly float[] DashDotDotPattern = new float[] { 3f, 1f, 1f, 1f, 1f, 1f };

	internal void WriteLine(LineStyle2 line)
	{
		WriteFill(line.GetBrush(), true);

		// The width is multiplied by 72, and for scales under 0.5 it is also divided by the scale.
		// For example, width 0.01 at scale 0.25 gives 0.72 / 0.25 = 2.88.
		if (line.GetScale() < 0.5)
		{
			context.sxt().wmj(line.GetWidth() * 72f / line.GetScale(), encoder);
		}
		else
		{
			context.sxt().wmj(line.GetWidth() * 72f, encoder);
		}

		int capStyle = GetCapStyle(line);
		context.sxt().wmi(capStyle, encoder);

		int joinStyle = GetJoinStyle(line);
		context.sxt().wmj(joinStyle, encoder);

		if (line.GetLineJoin() == LineJoin.MiterClipped)
		{
			context.sxt().wmk(line.GetMiterLimit(), encoder);
		}

		if (line.GetDashStyle() != DashStyle.Solid)
		{
			int dashCapStyle = 0;
			// The dash cap is looked up only when neither end cap is round. If either source is
			// round, the dash array is adjusted for caps.
			if (capStyle == 0)
			{
				dashCapStyle = GetDashCapStyle(line);
				context.sxt().wmi(dashCapStyle, encoder);
			}
			float[] array = GetDashArray(line, (capStyle != 0) || (dashCapStyle != 0));
			WriteDashPattern(array, line.GetDashOffset(), encoder);
		}
	}

	private void WriteDashPattern(float[] pattern, float offset, MaskEncoder output)
	{
		output.mbv(pattern);
		output.mbv(StringTable.GetString2(-231421870));
		output.mbv(NumberFormatter.jdt(offset));
		output.mbv(StringTable.GetString2(-231356176));
	}

	internal void WriteFill(MarkupNode fill, bool stroke)
	{
		if (fill.GetSource() == FillKind.Solid)
		{
			WriteSolidFill((SolidFillShape)fill, stroke);
			return;
		}

		if (fill.GetSource() == FillKind.LinearGradient)
		{
			UnitValue[] stops = ((GradientBrush)fill).gkc();
			bool hasVisibleStop = false;
			for (int i = 0; i < stops.Length; i++)
			{
				if (stops[i].Unit().Alpha() != 0)
				{
					hasVisibleStop = true;
					break;
				}
			}

			// When every stop has zero alpha, or there are no stops, a transparent white colour is
			// written instead of a pattern. That colour is blended with opaque white when
			// context.sxu() is true.
			if (!hasVisibleStop)
			{
				ArgbColor color = new ArgbColor(0, 255, 255, 255);
				if (context.sxu())
				{
					color = ArgbColor.Blend(color, new ArgbColor(255, 255, 255, 255));
				}
				context.sxt().wmh(color, stroke, encoder);
				return;
			}
		}

		// Every other fill, including a gradient with a visible stop, is written as an empty
		// colour followed by a reference to a pattern resource. One of two looked-up strings is
		// chosen depending on stroke.
		FillBrush pattern = resources.GetPattern(fill);
		context.sxt().wmh(ObjectKindInfo.GetEmpty(), stroke, encoder);
		encoder.mbw(StringTable.GetString2(-231356009), pattern.vxj(), stroke ? StringTable.GetString2(-231356196) : StringTable.GetString2(-231356214));
	}

	private void WriteSolidFill(SolidFillShape fill, bool stroke)
	{
		ArgbColor color = fill.GetShape();
		if (context.sxu())
		{
			// The colour is blended with opaque white only when it is partly transparent and
			// context.sxu() is true.
			if (fill.GetShape().Alpha() < 255)
			{
				color = ArgbColor.Blend(color, new ArgbColor(255, 255, 255, 255));
			}
		}
		context.sxt().wmh(color, stroke, encoder);
	}

	internal void WriteImageFill(byte[] data, ImageCrop crop, RectangleF bounds, ColorRange range, bool flipVertically)
	{
		// The parameterless wmh and wmi calls wrap the matrix and the image reference, and they
		// must stay paired.
		context.sxt().wmh(encoder);

		TransformMatrix matrix;
		// The matrix maps the unit square onto the bounds. Flipping negates the height and moves
		// the origin to the bottom edge; for example, bounds (10, 20, 100, 50) give (100, 0, 0,
		// -50, 10, 70).
		if (flipVertically)
		{
			matrix = new TransformMatrix(bounds.Width, 0, 0, -bounds.Height, bounds.X, bounds.Y + bounds.Height);
		}
		else
		{
			matrix = new TransformMatrix(bounds.Width, 0, 0, bounds.Height, bounds.X, bounds.Y);
		}
		context.sxt().wmh(matrix, encoder);

		ImageExportTask image = resources.GetXObject(data, crop, range);
		encoder.mbw(StringTable.GetString2(-231356202), image.vxj());

		context.sxt().wmi(encoder);
	}

	private static int GetCapStyle(LineStyle2 line)
	{
		// Returns 1 if either end cap is round, checking the end cap first; all other caps give 0.
		LineCap endCap = line.GetEndCap();
		if (endCap == LineCap.Round)
		{
			return 1;
		}

		LineCap startCap = line.GetStartCap();
		if (startCap == LineCap.Round)
		{
			return 1;
		}

		return 0;
	}

	private static int GetJoinStyle(LineStyle2 line)
	{
		switch (line.GetLineJoin())
		{
			case LineJoin.Round:
				{
					return 1;
				}

			case LineJoin.Bevel:
				{
					return 2;
				}

			default:
				{
					return 0;
				}
		}
	}

	private static int GetDashCapStyle(LineStyle2 line)
	{
		DashCap dashCap = line.GetDashCap();
		if (dashCap == DashCap.Round)
		{
			return 1;
		}
		return 0;
	}

	private static float[] GetDashArray(LineStyle2 line, bool adjustForCaps)
	{
		float[] pattern;
		switch (line.GetDashStyle())
		{
			case DashStyle.Solid:
				{
					pattern = SolidPattern;
					break;
				}

			case DashStyle.Dash:
				{
					pattern = DashPattern;
					break;
				}

			case DashStyle.Dot:
				{
					pattern = DotPattern;
					break;
				}

			case DashStyle.DashDot:
				{
					pattern = DashDotPattern;
					break;
				}
			case DashStyle.DashDotDot:
				{
					pattern = DashDotDotPattern;
					break;
				}

			case DashStyle.Custom:
				{
					pattern = line.GetDashPattern();
					break;
				}

			default:
				{
					throw new InvalidOperationException(StringTable.GetString2(-231427581));
				}
		}

		// Cloning leaves the shared templates and the line's own custom pattern untouched.
		// Alignment 2 leaves the copy unscaled.
		float[] result = (float[])pattern.Clone();
		if (line.GetAlignment() != 2)
		{
			ScaleDashArray(line, result, adjustForCaps);
		}
		return result;
	}

	private static void ScaleDashArray(LineStyle2 line, float[] pattern, bool adjustForCaps)
	{
		float unit = Math.Max(line.GetWidth(), 1f);
		// Above 5 points, each entry is multiplied by max(width, 1). When adjusting for caps, 1 is
		// first added to entries where IsOddValue is true and subtracted from the rest. For
		// example, width 0.1 gives unit 1, so an entry of 3 becomes 4 or 2.
		if (line.GetWidth() * 72f > 5f)
		{
			for (int i = 0; i < pattern.Length; i++)
			{
				if (DataConversionHelper.IsOddValue(i))
				{
					float dash = pattern[i];
					if (adjustForCaps)
					{
						dash += 1f;
					}
					pattern[i] = dash * unit;
					continue;
				}

				float gap = pattern[i];
				if (adjustForCaps)
				{
					gap -= 1f;
				}
				pattern[i] = gap * unit;
			}
			return;
		}

		// At 5 points or less, each entry is scaled by the width, shifted by half the width when
		// adjusting, then multiplied by 72. For example, an entry of 3 at width 0.05 gives (0.15 +
		// 0.025) × 72 = 12.6 or (0.15 − 0.025) × 72 = 9.
		for (int j = 0; j < pattern.Length; j++)
		{
			if (DataConversionHelper.IsOddValue(j))
			{
				float dash = pattern[j] * line.GetWidth();
				if (adjustForCaps)
				{
					dash += line.GetWidth() / 2f;
				}
				pattern[j] = dash * 72f;
				continue;
			}

			float gap = pattern[j] * line.GetWidth();
			if (adjustForCaps)
			{
				gap -= line.GetWidth() / 2f;
			}
			pattern[j] = gap * 72f;
		}
	}
}
