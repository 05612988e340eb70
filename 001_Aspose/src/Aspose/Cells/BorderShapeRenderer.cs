/*
 * Computes the geometry of a shape made of two mirrored Bezier curves. GetInnerBounds shrinks a
 * rectangle by a vertical offset and a horizontal shift. GetOutlinePath builds the closed outline
 * from the shape's own left, top, width and height. Both methods derive their offsets the same
 * way: the first two entries of the frame's buyr list are scaled by height and width and divided
 * by bucj. When the frame is missing or holds fewer than two entries, they fall back to 12500 and
 * 0. GetDiamondPoints is a static helper that works from a Geometry's adjust values instead.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells
{
	internal sealed class BorderShapeRenderer : ShapeBase
	{
		internal BorderShapeRenderer(RenderContext shape, float offsetX, float offsetY, ShapeOptions2 scaleRectangle)
			: base(shape, offsetX, offsetY, (ShapeObject)scaleRectangle)
		{
		}

		/// <summary>
		/// Moves each side inward by twice the offset plus the right handle's berj, so width and
		/// height each lose four times the offset plus twice berj. Example: with bucj 100000,
		/// height 200 and the default 12500, the vertical offset is 25, so Y grows by 50 plus berj
		/// and Height drops by 100 plus twice berj. The horizontal shift is taken as an absolute
		/// value, so a negative shift shrinks the bounds as much as a positive one.
		/// </summary>
		internal override RectangleF GetInnerBounds(RectangleF bounds)
		{
			float num = buci.GetRectangle().Width;
			float num2 = buci.GetRectangle().Height;
			float num3 = 0f;
			float num4 = 0f;
			if (buci.GetFrame() != null)
			{
				if (buci.GetFrame().buyr.Count > 1)
				{
					num3 = Convert.ToSingle(buci.GetFrame().buyr[0]) * num2 / bucj;
					num4 = Convert.ToSingle(buci.GetFrame().buyr[1]) * num / bucj;
				}
				else
				{
					num3 = 12500f * num2 / bucj;
					num4 = 0f * num / bucj;
				}
			}
			else
			{
				num3 = 12500f * num2 / bucj;
				num4 = 0f * num / bucj;
			}
			bounds.X += 2f * Math.Abs(num4) + buci.GetRightHandle().berj();
			bounds.Width -= 4f * Math.Abs(num4) + 2f * buci.GetRightHandle().berj();
			bounds.Y += 2f * num3 + buci.GetRightHandle().berj();
			bounds.Height -= 4f * num3 + 2f * buci.GetRightHandle().berj();
			return bounds;
		}

		internal override GraphicsPath GetOutlinePath(RectangleF bounds)
		{
			float num = buci.GetLeft();
			float num2 = buci.GetTop();
			float num3 = buci.GetWidth();
			float num4 = buci.GetHeight();
			return BuildPath(num, num3, num4, num2);
		}

		/// <summary>
		/// Joins two cubic Beziers with CloseFigure: one runs along the top at the vertical offset
		/// and one runs back along the bottom. num3 is the width left after removing twice the
		/// absolute shift. A non-negative shift starts the top curve at left and ends the bottom
		/// curve at left plus twice the shift. A negative shift mirrors this, so the sign picks
		/// which way the figure slants.
		/// </summary>
		private GraphicsPath BuildPath(float left, float width, float height, float top)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			float num = 0f;
			float num2 = 0f;
			if (buci.GetFrame() != null)
			{
				if (buci.GetFrame().buyr.Count > 1)
				{
					num = Convert.ToSingle(buci.GetFrame().buyr[0]) * height / bucj;
					num2 = Convert.ToSingle(buci.GetFrame().buyr[1]) * width / bucj;
				}
				else
				{
					num = 12500f * height / bucj;
					num2 = 0f * width / bucj;
				}
			}
			else
			{
				num = 12500f * height / bucj;
				num2 = 0f * width / bucj;
			}
			float num3 = width - 2f * Math.Abs(num2);
			// An empty GraphicsPath, not null, is returned in this case, so callers still receive
			// a path they can draw or measure.
			if (buci.IsPrinted() != buci.IsLocked2())
			{
				return graphicsPath;
			}
			if (num2 >= 0f)
			{
				graphicsPath.AddBezier(left, top + num, left + num3 / 2f, top - 2f * num, left + num3 / 2f, top + 4f * num, left + num3, top + num);
				graphicsPath.AddBezier(left + width, top + height - num, left + 2f * Math.Abs(num2) + num3 / 2f, top + height + 2f * num, left + 2f * Math.Abs(num2) + num3 / 2f, top + height - 4f * num, left + 2f * Math.Abs(num2), top + height - num);
				graphicsPath.CloseFigure();
			}
			else
			{
				graphicsPath.AddBezier(left + 2f * Math.Abs(num2), top + num, left + 2f * Math.Abs(num2) + num3 / 2f, top - 2f * num, left + 2f * Math.Abs(num2) + num3 / 2f, top + 4f * num, left + width, top + num);
				graphicsPath.AddBezier(left + num3, top + height - num, left + num3 / 2f, top + height + 2f * num, left + num3 / 2f, top + height - 4f * num, left, top + height - num);
				graphicsPath.CloseFigure();
			}
			return graphicsPath;
		}

		/// <summary>
		/// Returns four points. The top and bottom points sit in from their edges by the first
		/// adjust value times height. The second adjust value times width moves the top and right
		/// points left and the bottom and left points right. Without usable adjust values, the
		/// inset is an eighth of the height and the shift is zero. Example: a 100 by 80 rectangle
		/// at the origin gives (50,10), (0,40), (50,70) and (100,40).
		/// </summary>
		internal static PointF[] GetDiamondPoints(RectangleF bounds, Geometry geometry)
		{
			float width = bounds.Width;
			float height = bounds.Height;
			float x = bounds.X;
			float y = bounds.Y;
			float num2 = bounds.X + width;
			float num3 = bounds.Y + height;
			float num4 = x + width / 2f;
			float num5 = y + height / 2f;
			float num6 = height * 0.125f;
			float num7 = 0f;
			// The adjust values are used only when a second one is also present.
			if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
			{
				num6 = height * (float)geometry.ShapeAdjustValues[0].Value;
				num7 = width * (float)geometry.ShapeAdjustValues[1].Value;
			}
			return new PointF[4]
			{
				new PointF(num4 - num7, y + num6),
				new PointF(x + num7, num5),
				new PointF(num4 + num7, num3 - num6),
				new PointF(num2 - num7, num5)
			};
		}
	}
}
