/*
 * Builds the outline path of a parallelogram-shaped shape and draws its text inside it. CreatePath
 * turns an adjustment value into a horizontal slant and picks the lean from xau, falling back to a
 * plain rectangle when the slant is not positive. DrawOutline narrows the text area by a quarter
 * of the shape's width on the aligned side before drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using Aspose.Cells;

#nullable disable

internal sealed class SlantedTextBox : ShapeBase
{		
	internal SlantedTextBox(RenderContext cd, float offsetHorizontial, float offsetVertical, ShapeRenderer2 binaryData) : base(cd, offsetHorizontial, offsetVertical, binaryData)
	{
	}
	
	internal override GraphicsPath CreatePath(RectangleF rect)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		float num;
		// The slant is the first adjustment row scaled against ScaleLimit: with a width of 200 and
		// a row equal to half of ScaleLimit, num is 100. Without adjustments, a fixed default
		// ratio is used.
		if (buci.GetFrame().buyr.Count > 0)
			num = rect.Width * Convert.ToSingle(((IndexPair2) buci.GetFrame().buyr[0]).GetRow()) / (float) ScaleLimit;
		else
			num = rect.Width * (5496f / (float) ScaleLimit);
		if ((double) num <= 0.0)
		{
			graphicsPath.AddRectangle(rect);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
		PointF[] corners = new PointF[4];
		switch (buci.xau)
		{
			// Kinds 1 and 3 shift the top edge right and the bottom edge left by num, and kinds 2
			// and 4 mirror this. Any other xau leaves all four corners at (0,0). Corners are
			// offset by bucl and bucm, not by rect.X and rect.Y.
			case 1:
			case 3:
				corners[0] = new PointF(num + bucl, bucm);
				corners[1] = new PointF(rect.Width + bucl, bucm);
				corners[2] = new PointF(rect.Width - num + bucl, rect.Height + bucm);
				corners[3] = new PointF(bucl, rect.Height + bucm);
				break;
			case 2:
			case 4:
				corners[0] = new PointF(bucl, bucm);
				corners[1] = new PointF(rect.Width - num + bucl, bucm);
				corners[2] = new PointF(rect.Width + bucl, rect.Height + bucm);
				corners[3] = new PointF(num + bucl, rect.Height + bucm);
				break;
		}
		graphicsPath.AddLine(corners[0], corners[1]);
		graphicsPath.AddLine(corners[1], corners[2]);
		graphicsPath.AddLine(corners[2], corners[3]);
		graphicsPath.AddLine(corners[3], corners[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}
	
	internal override void DrawOutline()
	{
		buce.Restore();
		RectangleF rectangleF = buci.GetRectangle();
		// Unless bera() holds, the text rectangle shrinks on every side by half of berj().
		if (!buci.GetRightHandle().bera())
			rectangleF.Inflate(-(buci.GetRightHandle().berj() / 2f), -(buci.GetRightHandle().berj() / 2f));
		RectangleF position = buci.GetRectangle();
		// The quarter width is taken from the unshrunk rectangle.
		float num = position.Width / 4f;
		float num3 = BrushFactory2.QuarterValue(buci.GetFont().Size);
		if (buci.GetHorizontalAlignment() == TextAlignmentType.Left || buci.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			if ((int) buci.GetTextBody().bnpw() == 0)
				rectangleF.X = rectangleF.X + num3;
			rectangleF.X = rectangleF.X + num;
		}
		else if (buci.GetHorizontalAlignment() == TextAlignmentType.Bottom || buci.GetHorizontalAlignment() == TextAlignmentType.Right)
		{
			if ((int) buci.GetTextBody().bnpy() == 0)
				rectangleF.Width = rectangleF.Width - num3;
			rectangleF.Width = rectangleF.Width - num;
		}
		rectangleF.X = rectangleF.X + (float) buci.GetTextBody().bnpw();
		rectangleF.Y = rectangleF.Y + (float) buci.GetTextBody().bnpx();
		// Text equal to the fixed string from the string table is not drawn.
		if (buci.GetText().Equals(StringTable.xjd(-301373166)))
			return;
		BrushFactory2.DrawOrientedText(buce, buci, rectangleF, buci.GetText(), buci.GetOrientation(), buci.GetFont(), buci.GetFontColor(), buci.GetHorizontalAlignment(), buci.GetVerticalAlignment());
	}
}
