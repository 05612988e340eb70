/*
 * Builds a five-point arrow outline and draws the shape's text. GetOutline sizes the slanted head
 * from the first IndexPair2 in the current frame's buyr list, or from a fixed ratio when that list
 * is empty, and points the arrow right or left according to RenderContext2.xau. AdjustLayout
 * restores the canvas, trims and indents the text rectangle, and then draws the text with
 * BrushFactory2.DrawOrientedText.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class ArrowShape7 : ShapeBase
{
	internal ArrowShape7(RenderContext context, float left, float top, ShapeRenderer2 renderer)
		: base(context, left, top, renderer)
	{
	}

	internal override GraphicsPath GetOutline(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float headLength = 0f;
		// headLength is width * (1 - row / ShapeScale), which is the horizontal run of the slanted
		// head, so the flat top and bottom edges keep width * row / ShapeScale. With width 200 and
		// row equal to a quarter of ShapeScale, headLength is 150 and the flat edges are 50 long.
		headLength = ((RenderContext2.GetFrame().buyr.Count <= 0) ? (width - width * (15894f / ShapeScale)) : (width - width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale)));
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] points = new PointF[5];
		// An xau value outside 1 to 4 returns an empty path.
		switch (RenderContext2.xau)
		{
		case 1:
		case 2:
			points[0] = new PointF(x, y);
			points[1] = new PointF(x + width - headLength, y);
			points[2] = new PointF(x + width, y + height / 2f);
			points[3] = new PointF(x + width - headLength, y + height);
			points[4] = new PointF(x, y + height);
			graphicsPath.AddPolygon(points);
			break;
		case 3:
		case 4:
			points[0] = new PointF(x + width, y);
			points[1] = new PointF(x + headLength, y);
			points[2] = new PointF(x, y + height / 2f);
			points[3] = new PointF(x + headLength, y + height);
			points[4] = new PointF(x + width, y + height);
			// The right-pointing outline above is one polygon, while this one is five separate
			// lines, and the last line returns to the starting corner.
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
			graphicsPath.AddLine(points[2], points[3]);
			graphicsPath.AddLine(points[3], points[4]);
			graphicsPath.AddLine(points[4], points[0]);
			break;
		}
		return graphicsPath;
	}

	internal override void AdjustLayout()
	{
		GraphicsCanvas.Restore();
		RectangleF textBounds = RenderContext2.GetRectangle();
		// Inflate with negative amounts shrinks every side by half of berj(), so a berj() of 4
		// takes 2 from each edge and 4 from both the width and the height.
		if (!RenderContext2.GetRightHandle().bera())
		{
			textBounds.Inflate((0f - RenderContext2.GetRightHandle().berj()) / 2f, (0f - RenderContext2.GetRightHandle().berj()) / 2f);
		}
		float offset = 0f;
		float indent = BrushFactory2.QuarterValue(RenderContext2.GetFont().Size);
		if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			if ((int)RenderContext2.GetTextBody().bnpw() == 0)
			{
				textBounds.X += indent;
			}
			textBounds.X += offset;
		}
		else if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
		{
			if ((int)RenderContext2.GetTextBody().bnpy() == 0)
			{
				textBounds.Width -= indent;
			}
			textBounds.Width -= offset;
		}
		if (RenderContext2.GetRotation() == 270)
		{
			textBounds.Y += 11f;
		}
		// Text equal to the fixed StringTable string is not drawn.
		if (!RenderContext2.GetText().Equals(StringTable.xjd(-301373166)))
		{
			BrushFactory2.DrawOrientedText(GraphicsCanvas, RenderContext2, textBounds, RenderContext2.GetText(), RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment());
		}
	}
}
