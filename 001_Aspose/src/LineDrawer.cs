/*
 * Draws lines with pens built from a LineStyle and tests points against rectangles. The DrawLine
 * overloads convert their points to floats and end in one method, which draws only when bgxr() is
 * true. That method gets its pen from CreatePen and disposes it after drawing. CreatePen picks a
 * dash pattern or a hatch brush from the style's dash code and width.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal struct LineDrawer
{
	public static void DrawLine(RenderContext graphic, float x1, float y1, float x2, float y2, LineStyle penStyle)
	{
		if (penStyle.bgxr())
		{
			using LinePen pen = CreatePen(penStyle);
			graphic.DrawLine(pen, x1, y1, x2, y2);
		}
	}

	public static void DrawLine(RenderContext graphic, PointF beginPoint, PointF endPoint, LineStyle penStyle)
	{
		DrawLine(graphic, beginPoint.X, beginPoint.Y, endPoint.X, endPoint.Y, penStyle);
	}

	/// <summary>
	/// Edges count as inside, so a point lying exactly on Right or Bottom returns false.
	/// </summary>
	public static bool IsOutside(PointF point, RectangleF rect)
	{
		if (point.X < rect.X || point.X > rect.Right || point.Y < rect.Y || point.Y > rect.Bottom)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The caller owns the returned pen and must dispose it, as DrawLine does with using. Code 6
	/// and any unlisted dash code give a solid pen.
	/// </summary>
	public static LinePen CreatePen(LineStyle penStyle)
	{
		float width = (float)penStyle.bgxh().aeqd();
		double dashRatio = penStyle.bgxh().aeqe();
		LinePen result = new LinePen(penStyle.bgxp(), width);
		switch (penStyle.bgxh().aeqg())
		{
		case (DashStyleCode)6:
			result.SetDashStyle(DashStyle.Solid);
			break;
		case (DashStyleCode)0:
			result.SetDashStyle(DashStyle.Custom);
			// A ratio strictly between 0 and 1 sets the gap: a ratio of 0.5 gives gap 2 and the
			// pattern {3, 2}. Any other ratio gets a fixed pattern chosen by width.
			if (dashRatio > 0.0 && dashRatio < 1.0)
			{
				double gap = penStyle.bgxh().aeqe() / 0.25;
				int start = 0;
				result.SetDashPattern(new float[2]
				{
					(float)((double)(start + 1) + gap),
					(float)((double)start + gap)
				});
			}
			else if (width < 2f)
			{
				result.SetDashPattern(new float[2] { 19f, 5f });
			}
			else
			{
				result.SetDashPattern(new float[2] { 7f, 4f });
			}
			break;
		case (DashStyleCode)10:
			result.SetDashStyle(DashStyle.Custom);
			if (width < 2f)
			{
				// Thin enabled styles scale with width, so width 1 gives {3, 1.2}; other widths
				// below 2 use {3, 1}.
				if (penStyle.bgxf().IsEnabled() && width < 1.25f)
				{
					result.SetDashPattern(new float[2]
					{
						3f * width,
						1.2f * width
					});
				}
				else
				{
					result.SetDashPattern(new float[2] { 3f, 1f });
				}
			}
			else
			{
				result.SetDashPattern(new float[2] { 2f, 4f });
			}
			break;
		case (DashStyleCode)1:
			result.SetDashStyle(DashStyle.Custom);
			if (width < 2f)
			{
				result.SetDashPattern(new float[4] { 9f, 6f, 3f, 6f });
			}
			else
			{
				result.SetDashPattern(new float[4] { 7f, 4f, 2f, 4f });
			}
			break;
		case (DashStyleCode)9:
			result.SetDashStyle(DashStyle.Custom);
			if (width < 2f)
			{
				result.SetDashPattern(new float[6] { 9f, 3f, 3f, 3f, 3f, 3f });
			}
			else
			{
				result.SetDashPattern(new float[6] { 7f, 4f, 2f, 4f, 2f, 4f });
			}
			break;
		case (DashStyleCode)8:
		{
			Color foreColor = Color.Black;
			Color backColor = Color.White;
			// The hatch cases discard the first pen, so the color from bgxp() is not used and the
			// line is drawn black on white at the hatch's density.
			result.Dispose();
			result = new LinePen(new HatchBrushWrapper(HatchStyle.Percent70, foreColor, backColor), width);
			break;
		}
		case (DashStyleCode)12:
		{
			Color foreColor = Color.Black;
			Color backColor = Color.White;
			result.Dispose();
			result = new LinePen(new HatchBrushWrapper(HatchStyle.Percent50, foreColor, backColor), width);
			break;
		}
		case (DashStyleCode)11:
		{
			Color foreColor = Color.Black;
			Color backColor = Color.White;
			result.Dispose();
			result = new LinePen(new HatchBrushWrapper(HatchStyle.Percent25, foreColor, backColor), width);
			break;
		}
		default:
			result.SetDashStyle(DashStyle.Solid);
			break;
		}
		return result;
	}

	public static void DrawLine(RenderContext graphic, Point beginPoint, Point endPoint, LineStyle penStyle)
	{
		PointF beginPointF = new PointF(beginPoint.X, beginPoint.Y);
		PointF endPointF = new PointF(endPoint.X, endPoint.Y);
		DrawLine(graphic, beginPointF, endPointF, penStyle);
	}

	/// <summary>
	/// The Rectangle overloads convert to RectangleF and defer to the float test, keeping the same
	/// inclusive edges.
	/// </summary>
	public static bool IsOutside(Point point, Rectangle rect)
	{
		PointF pointF = new PointF(point.X, point.Y);
		RectangleF rectF = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
		return IsOutside(pointF, rectF);
	}

	public static bool IsOutside(PointF point, Rectangle rect)
	{
		RectangleF rectF = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
		return IsOutside(point, rectF);
	}

	public static bool IsOutside(Point point, RectangleF rect)
	{
		return IsOutside(new PointF(point.X, point.Y), rect);
	}
}
