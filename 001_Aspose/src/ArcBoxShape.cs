/// <summary>
/// Outlines a box with one rounded end and one pointed end, and picks which side gets which from
/// RenderContext2.xau. For 1 or 2 the half-ellipse is on the right and the point is on the left;
/// for 3 or 4 they swap. Any other value adds no segments, so CloseFigure leaves an empty path.
/// Draw narrows the rectangle through GetTextBounds before calling base.Draw.
/// </summary>
internal sealed class ArcBoxShape : ShapeBase
{
	internal ArcBoxShape(RenderContext context, float lineWidth, float lineHeight, ShapeOptions2 options) : base(context, lineWidth, lineHeight, (ShapeObject)options)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF rect)
	{
		float left = rect.Left;
		float top = rect.Top;
		float width = rect.Width;
		float height = rect.Height;
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		int direction = RenderContext2.xau;
		switch (direction)
		{
			case 1:
			case 2:
				// The ellipse box spans the right third: with width 60 at left 0 it covers x
				// 40-60. Sweeping 180 degrees from 270 traces its right half from the top at x 50
				// down to the bottom, where the bottom line begins.
				graphicsPath.AddArc(left + (2.0f * width / 3.0f), top, width / 3.0f, height, 270f, 180f);
				graphicsPath.AddLine(left + (5.0f * width / 6.0f), top + height, left + (width / 6.0f), top + height);
				graphicsPath.AddLine(left + (width / 6.0f), top + height, left, top + (height / 2.0f));
				graphicsPath.AddLine(left, top + (height / 2.0f), left + (width / 6.0f), top);
				graphicsPath.AddLine(left + (width / 6.0f), top, left + (5.0f * width / 6.0f), top);
				break;
			case 3:
			case 4:
				// Sweeping 180 degrees from 90 traces the left half of the left-third ellipse from
				// bottom to top, ending at left + width/6 where the top edge starts.
				graphicsPath.AddArc(left, top, width / 3.0f, height, 90f, 180f);
				graphicsPath.AddLine(left + (width / 6.0f), top, left + (5.0f * width / 6.0f), top);
				graphicsPath.AddLine(left + (5.0f * width / 6.0f), top, left + width, top + (height / 2.0f));
				graphicsPath.AddLine(left + width, top + (height / 2.0f), left + (5.0f * width / 6.0f), top + height);
				graphicsPath.AddLine(left + (5.0f * width / 6.0f), top + height, left + (width / 6.0f), top + height);
				break;
		}
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override void Draw(System.Drawing.RectangleF rect)
	{
		rect = GetTextBounds(rect);
		base.Draw(rect);
	}

	/// <summary>
	/// Keeps the full height and the span from width/6 to 5*width/6, where the arc centre and the
	/// point's base sit; width 60 at x 0 gives x 10 and width 40.
	/// </summary>
	private System.Drawing.RectangleF GetTextBounds(System.Drawing.RectangleF rect)
	{
		float x = rect.X + (rect.Width / 6.0f);
		float y = rect.Y;
		float width = 2.0f * rect.Width / 3.0f;
		float height = rect.Height;
		return new System.Drawing.RectangleF(x, y, width, height);
	}
}
