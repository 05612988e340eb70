/*
 * Draws a twelve-point star inside the given bounds and lays out its label in a central box. The
 * path alternates between points on the bounding ellipse and on a smaller inner ellipse sized from
 * the first frame adjustment. GetDodecagonPoints returns outer-ellipse points on their own.
 */
using System;

namespace Aspose.Cells;

internal sealed class StarBurstShape : ShapeBase
{
	internal StarBurstShape(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, (ShapeObject)options)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float num = 0f;
		// The first frame adjustment scales the inner size, with 38541 used when there is none.
		// For width 200 and height 100, the ternary picks 100, so num = 100 * adjustment / bucj.
		if (buci.GetFrame() != null && buci.GetFrame().buyr.Count > 0)
		{
			float adjustment = Convert.ToSingle(buci.GetFrame().buyr[0]);
			num = ((width > height) ? Math.Min(width, height) : Math.Max(width, height)) * adjustment / bucj;
		}
		else
		{
			num = ((width > height) ? Math.Min(width, height) : Math.Max(width, height)) * 38541f / bucj;
		}
		// innerHeight works out to 2 * num, and innerWidth keeps the aspect ratio of the bounds.
		// With height 100 and num 30, innerOffset is 20 and innerHeight is 60; a width of 200 then
		// gives an innerWidth of 120.
		float innerOffset = bounds.Height / 2f - num;
		float innerHeight = height - 2f * innerOffset;
		float innerWidth = innerHeight * width / height;
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] array = new System.Drawing.PointF[3];
		// Each of the 12 steps adds two segments: from the outer point at i*30 to the inner point
		// at 15+i*30, then on to the outer point at (i+1)*30. The sine is negated so angles run
		// upward on screen, and coordinates are truncated to whole numbers.
		for (int i = 0; i < 12; i++)
		{
			array[0] = new System.Drawing.PointF((int)(left + width / 2f + Math.Cos(AngleConverter2.avmr(i * 30)) * (double)width / 2.0), (int)(top + height / 2f + (0.0 - Math.Sin(AngleConverter2.avmr(i * 30))) * (double)height / 2.0));
			array[2] = new System.Drawing.PointF((int)(left + width / 2f + Math.Cos(AngleConverter2.avmr((i + 1) * 30)) * (double)width / 2.0), (int)(top + height / 2f + (0.0 - Math.Sin(AngleConverter2.avmr((i + 1) * 30))) * (double)height / 2.0));
			array[1] = new System.Drawing.PointF((int)(left + width / 2f + Math.Cos(AngleConverter2.avmr(15 + i * 30)) * innerWidth / 2.0), (int)(top + height / 2f + (0.0 - Math.Sin(AngleConverter2.avmr(15 + i * 30))) * innerHeight / 2.0));
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
		}
		return graphicsPath;
	}

	internal override void LayoutLabel()
	{
		// The label box starts 26% across and 27% down the shape and spans 48% of each dimension.
		// When bera() is false it then shrinks by half of berj() on every side.
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(buci.GetBounds().X + buci.GetBounds().Width * 0.26f, buci.GetBounds().Y + buci.GetBounds().Height * 0.27f, buci.GetBounds().Width * 0.48f, buci.GetBounds().Height * 0.48f);
		if (!buci.GetRightHandle().bera())
		{
			rectangleF.Inflate(0f - buci.GetRightHandle().berj() / 2f, 0f - buci.GetRightHandle().berj() / 2f);
		}
		float num = ShapeGeometry.GetFontMarginUnit(buci.GetFont());
		if (buci.GetHorizontalAlignment() == TextAlignmentType.Left || buci.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			rectangleF.X += num;
		}
		else if (buci.GetHorizontalAlignment() == TextAlignmentType.Bottom || buci.GetHorizontalAlignment() == TextAlignmentType.Right)
		{
			rectangleF.Width -= num;
		}
		rectangleF.X += buci.GetTextBody().bnpw();
		rectangleF.Y += buci.GetTextBody().bnpx();
		// When the text equals that StringTable entry, the box is computed but nothing is drawn.
		if (buci.GetText().Equals(StringTable.xjd(-301373166)))
		{
			return;
		}
		ShapeGeometry.DrawTextBox(buce, buci, rectangleF, buci.GetText(), buci.GetOrientation(), buci.GetFont(), buci.GetFontColor(), buci.GetHorizontalAlignment(), buci.GetVerticalAlignment(), buci.GetTextDirection());
	}

	internal static System.Drawing.PointF[] GetDodecagonPoints(System.Drawing.RectangleF bounds)
	{
		float width = bounds.Width;
		float height = bounds.Height;
		float x = bounds.X;
		float y = bounds.Y;
		System.Drawing.PointF[] array = new System.Drawing.PointF[12];
		for (int i = 0; i < array.Length; i++)
		{
			// Unlike CreatePath, the angles start at -30, the sine is not negated, and the values
			// stay fractional.
			array[i] = new System.Drawing.PointF((float)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.avmr(-30 + i * 30)) * (double)width / 2.0), (float)((double)y + (double)height / 2.0 + Math.Sin(AngleConverter2.avmr(-30 + i * 30)) * (double)height / 2.0));
		}
		return array;
	}
}
