/// <summary>
/// Builds and draws a straight line for a shape whose geometry comes from buci. No line is produced
/// when buci.GetRightHandle().bera() is true. A width no larger than that handle's berj() gives a
/// vertical line at mid-x, a height no larger gives a horizontal line at mid-y, and otherwise a
/// diagonal across the bounds; buci.xau picks which end the line starts from.
/// </summary>
internal sealed class ConnectorLine : ShapeBase
{
	internal ConnectorLine(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath BuildPath(System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		if (!buci.GetRightHandle().bera())
		{
			if (buci.GetWidth() <= buci.GetRightHandle().berj())
			{
				// x is buci.GetLeft() plus half of bounds.Right, e.g. left 10 and Right 40 give x
				// = 30; xau 1 or 4 runs top to bottom, any other value bottom to top.
				System.Drawing.PointF top = new System.Drawing.PointF(buci.GetLeft() + bounds.Right / 2f, buci.GetTop());
				System.Drawing.PointF bottom = new System.Drawing.PointF(buci.GetLeft() + bounds.Right / 2f, buci.GetTop() + buci.GetHeight());
				if (buci.xau == 1 || buci.xau == 4)
				{
					graphicsPath.AddLine(top, bottom);
				}
				else
				{
					graphicsPath.AddLine(bottom, top);
				}
			}
			else if (buci.GetHeight() <= buci.GetRightHandle().berj())
			{
				System.Drawing.PointF left = new System.Drawing.PointF(buci.GetLeft(), buci.GetTop() + bounds.Bottom / 2f);
				System.Drawing.PointF right = new System.Drawing.PointF(buci.GetLeft() + buci.GetWidth(), buci.GetTop() + bounds.Bottom / 2f);
				// xau 1 or 2 runs left to right, any other value right to left.
				if (buci.xau == 1 || buci.xau == 2)
				{
					graphicsPath.AddLine(left, right);
				}
				else
				{
					graphicsPath.AddLine(right, left);
				}
			}
			else
			{
				System.Drawing.PointF topLeft = new System.Drawing.PointF(bounds.X, bounds.Y);
				System.Drawing.PointF bottomLeft = new System.Drawing.PointF(bounds.X, bounds.Height);
				System.Drawing.PointF bottomRight = new System.Drawing.PointF(bounds.Width, bounds.Height);
				System.Drawing.PointF topRight = new System.Drawing.PointF(bounds.Width, bounds.Y);
				// xau 1 runs top-left to bottom-right, 2 bottom-left to top-right, 3 and 4 the
				// reverse directions; any other value leaves the path empty.
				switch (buci.xau)
				{
				case 1:
					graphicsPath.AddLine(topLeft, bottomRight);
					break;
				case 2:
					graphicsPath.AddLine(bottomLeft, topRight);
					break;
				case 3:
					graphicsPath.AddLine(bottomRight, topLeft);
					break;
				case 4:
					graphicsPath.AddLine(topRight, bottomLeft);
					break;
				}
			}
		}
		return graphicsPath;
	}

	internal override void Draw()
	{
		if (!buci.GetRightHandle().bera())
		{
			lee(buce, bucg, buch + 18f, buci.GetBounds().Width, buci.GetBounds().Height);
		}
	}
}
