/*
 * Builds a six-point chevron outline inside a bounding rectangle and draws the shape's text within
 * it. CreateOutline picks the direction from buci.xau and cuts a notch whose depth comes from a
 * ratio against bucj. DrawContent restores buce, shrinks and indents the text rectangle by the
 * alignment, then hands the text to BrushFactory2.DrawOrientedText.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class ChevronShape : ShapeBase
{
	internal ChevronShape(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override GraphicsPath CreateOutline(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float inset = 0f;
		// The inset is the width left after scaling by a ratio over bucj. The ratio is the first
		// buyr entry's row when the frame has any, else a fixed constant. For example, width 100
		// with a ratio of 0.75 gives an inset of 25.
		inset = ((buci.GetFrame().buyr.Count <= 0) ? (width - width * (15863f / bucj)) : (width - width * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj)));
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] pts = new PointF[6];
		switch (buci.xau)
		{
		// Values 1 and 2 point the tip right with the notch on the left, and 3 and 4 mirror it.
		// Any other value returns an empty path.
		case 1:
		case 2:
			pts[0] = new PointF(x, y);
			pts[1] = new PointF(x + width - inset, y);
			pts[2] = new PointF(x + width, y + height / 2f);
			pts[3] = new PointF(x + width - inset, y + height);
			pts[4] = new PointF(x, y + height);
			pts[5] = new PointF(x + inset, y + height / 2f);
			graphicsPath.AddPolygon(pts);
			break;
		case 3:
		case 4:
			pts[0] = new PointF(x + width, y);
			pts[1] = new PointF(x + inset, y);
			pts[2] = new PointF(x, y + height / 2f);
			pts[3] = new PointF(x + inset, y + height);
			pts[4] = new PointF(x + width, y + height);
			pts[5] = new PointF(x + width - inset, y + height / 2f);
			graphicsPath.AddLine(pts[0], pts[1]);
			graphicsPath.AddLine(pts[1], pts[2]);
			graphicsPath.AddLine(pts[2], pts[3]);
			graphicsPath.AddLine(pts[3], pts[4]);
			graphicsPath.AddLine(pts[4], pts[5]);
			graphicsPath.AddLine(pts[5], pts[0]);
			break;
		}
		return graphicsPath;
	}

	internal override void DrawContent()
	{
		buce.Restore();
		RectangleF rect = buci.GetRectangle();
		// Unless bera() is true, each edge moves inward by half of berj().
		if (!buci.GetRightHandle().bera())
		{
			rect.Inflate(0f - buci.GetRightHandle().berj() / 2f, 0f - buci.GetRightHandle().berj() / 2f);
		}
		RectangleF rect2 = buci.GetRectangle();
		// The indent is taken from the un-shrunk rectangle, so a 90-wide shape indents by 10
		// whatever the shrink.
		float indent = rect2.Width / 9f;
		float margin = BrushFactory2.QuarterValue(buci.GetFont().Size);
		// Left and Top alignment push X right, while Bottom and Right narrow the width. The
		// quarter-font-size margin is added only when the matching bnpw or bnpy value is 0.
		if (buci.GetHorizontalAlignment() == TextAlignmentType.Left || buci.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			if ((int)buci.GetTextBody().bnpw() == 0)
			{
				rect.X += margin;
			}
			rect.X += indent;
		}
		else if (buci.GetHorizontalAlignment() == TextAlignmentType.Bottom || buci.GetHorizontalAlignment() == TextAlignmentType.Right)
		{
			if ((int)buci.GetTextBody().bnpy() == 0)
			{
				rect.Width -= margin;
			}
			rect.Width -= indent;
		}
		// Text equal to this StringTable entry is not drawn.
		if (!buci.GetText().Equals(StringTable.xjd(-301373166)))
		{
			BrushFactory2.DrawOrientedText(buce, buci, rect, buci.GetText(), buci.GetOrientation(), buci.GetFont(), buci.GetFontColor(), buci.GetHorizontalAlignment(), buci.GetVerticalAlignment());
		}
	}
}
