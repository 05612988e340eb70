/*
 * Builds the outline of an ellipse shape in which 300 degrees are drawn as an arc and the
 * remaining part is squared off by straight lines through one corner of the bounding rectangle.
 * The shared RenderContext2.FlipType picks the corner: 1 bottom-right, 2 top-right, 3 top-left and
 * 4 bottom-left; any other value leaves the path empty. DrawBounds swaps the rectangle before the
 * base class draws it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcShape5 : ShapeBase
{
	internal ArcShape5(RenderContext A_0, float A_1, float A_2, ShapeOptions2 A_3)
		: base(A_0, A_1, A_2, A_3)
	{
	}

	internal override GraphicsPath BuildArcPath(RectangleF A_0)
	{
		float x = A_0.X;
		float y = A_0.Y;
		float width = A_0.Width;
		float height = A_0.Height;
		GraphicsPath graphicsPath = new GraphicsPath();
		double num;
		double num2;
		switch (RenderContext2.FlipType)
		{
		case 1:
			// Subtracting the sine of 315 degrees puts the point at the lower right in y-down
			// coordinates. For a 100 by 100 box at the origin it is about (85.36, 85.36), the
			// point where the 45-degree arc starts.
			num = (double)x + (double)(width / 2f) + (double)(width / 2f) * Math.Cos(AngleConverter2.ToRadians(315.0));
			num2 = (double)y + (double)(height / 2f) - (double)(height / 2f) * Math.Sin(AngleConverter2.ToRadians(315.0));
			graphicsPath.AddArc(x, y, width, height, 45f, -300f);
			// From the bottom centre the lines run to the corner, then up to the arc point's
			// height, then in to the arc point, closing the gap the 300-degree sweep leaves.
			graphicsPath.AddLine(x + width / 2f, y + height, x + width, y + height);
			graphicsPath.AddLine(x + width, y + height, x + width, (float)num2);
			graphicsPath.AddLine(x + width, (float)num2, (float)num, (float)num2);
			break;
		case 2:
			graphicsPath.AddArc(x, y, width, height, -45f, 300f);
			num = (double)x + (double)(width / 2f) + (double)(width / 2f) * Math.Cos(AngleConverter2.ToRadians(315.0));
			num2 = (double)y + (double)(height / 2f) + (double)(height / 2f) * Math.Sin(AngleConverter2.ToRadians(315.0));
			graphicsPath.AddLine(x + width / 2f, y, x + width, y);
			graphicsPath.AddLine(x + width, y, x + width, (float)num2);
			graphicsPath.AddLine(x + width, (float)num2, (float)num, (float)num2);
			break;
		case 3:
			graphicsPath.AddArc(x, y, width, height, 270f, 300f);
			num = (double)x + (double)(width / 2f) - (double)(width / 2f) * Math.Cos(AngleConverter2.ToRadians(315.0));
			num2 = (double)y + (double)(height / 2f) + (double)(height / 2f) * Math.Sin(AngleConverter2.ToRadians(315.0));
			graphicsPath.AddLine((float)num, (float)num2, x, (float)num2);
			graphicsPath.AddLine(x, (float)num2, x, y);
			graphicsPath.AddLine(x, y, x + width / 2f, y);
			break;
		case 4:
			graphicsPath.AddArc(x, y, width, height, 90f, -300f);
			num = (double)x + (double)(width / 2f) - (double)(width / 2f) * Math.Cos(AngleConverter2.ToRadians(315.0));
			num2 = (double)y + (double)(height / 2f) - (double)(height / 2f) * Math.Sin(AngleConverter2.ToRadians(315.0));
			graphicsPath.AddLine((float)num, (float)num2, x, (float)num2);
			graphicsPath.AddLine(x, (float)num2, x, y + height);
			graphicsPath.AddLine(x, y + height, x + width / 2f, y + height);
			break;
		}
		return graphicsPath;
	}

	internal override void DrawBounds(RectangleF A_0)
	{
		// The base class draws the rectangle returned by CellShapeRenderer.GetInscribedRect
		// instead of the one passed in.
		A_0 = CellShapeRenderer.GetInscribedRect(A_0);
		base.DrawBounds(A_0);
	}
}
