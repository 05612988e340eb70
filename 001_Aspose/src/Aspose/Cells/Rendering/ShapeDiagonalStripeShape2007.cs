/*
 * Builds the outline of a diagonal stripe: a band between one diagonal of the box and a parallel
 * inner line whose edge intercepts come from the first adjust value. LineDrawType chooses which
 * diagonal and which side the band lies on. A non-positive depth gives a triangle, and a depth
 * equal to the height gives the whole rectangle. The static helper computes four connection points
 * from the shape adjust value.
 */
using Aspose.Cells.Internal.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 对角斜线
	/// </summary>
	internal class ShapeDiagonalStripeShape2007 : BaseShape
	{
		internal ShapeDiagonalStripeShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath NewGraph = new GraphicsPath();
			PointF[] points = new PointF[4];
			// width and height are the inner line's intercepts along the top/bottom and left/right
			// edges. Both use the same fraction (first adjust value over Proportion, default one
			// half), so the inner line stays parallel to the box diagonal.
			float height = 0;
			float width = 0;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					height = rectangle.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
					width = rectangle.Width * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				}
				else
				{
					height = rectangle.Height * 0.5f;
					width = rectangle.Width * 0.5f;
				}
			}
			else
			{
				height = rectangle.Height * 0.5f;
				width = rectangle.Width * 0.5f;
			}
			// A zero or negative depth leaves no inner line, so the outline is the triangle
			// top-left, top-right, bottom-left.
			if (height <= 0f)
			{
				points[0] = new PointF(_offsetX, _offsetY);
                points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);

                NewGraph.AddLine(points[0], points[1]);
                NewGraph.AddLine(points[1], points[2]);
                NewGraph.AddLine(points[2], points[0]);
				NewGraph.CloseFigure();
				return NewGraph;
			}
            // When the depth equals the full height (within 1e-5), the band covers the whole box
            // and the plain rectangle is returned.
            if (Math.Abs(height - rectangle.Height) < 1e-5)
            {
                NewGraph.AddRectangle(new RectangleF(_offsetX, _offsetY,rectangle.Width,rectangle.Height));
                return NewGraph;
            }
			
			// Each case is a quadrilateral between a box diagonal and the parallel inner line.
			// Example: 100×60 with fraction 0.5 gives width 50 and height 30, so case 1 yields
			// (0,30), (50,0), (100,0), (0,60) relative to the offsets.
			switch (_shape.LineDrawType)
			{
				case 1://正斜线为右上(如图)
					points[0] = new PointF(_offsetX, height + _offsetY);
                    points[1] = new PointF(width + _offsetX, _offsetY);
                    points[2] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[3] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				// This case follows the top-left to bottom-right diagonal and lies toward the
				// bottom-left corner.
				case 2://反斜线右下(或者：反斜线为左上)
					points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    points[2] = new PointF(width + _offsetX, rectangle.Height + _offsetY);
                    points[3] = new PointF(_offsetX, rectangle.Height - height + _offsetY);
					break;
				// This case follows the bottom-left to top-right diagonal and lies toward the
				// bottom-right corner.
				case 3://反斜线为右上(或者：正斜线为左下)
                    points[0] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height - height + _offsetY);
                    points[2] = new PointF(rectangle.Width - width + _offsetX, rectangle.Height + _offsetY);
                    points[3] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				// This case follows the top-left to bottom-right diagonal and lies toward the
				// top-right corner.
				case 4:
					points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width - width + _offsetX, _offsetY);
                    points[2] = new PointF(rectangle.Width + _offsetX, height + _offsetY);
                    points[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
					break;
			}
			NewGraph.AddLine(points[0], points[1]);
			NewGraph.AddLine(points[1], points[2]);
			NewGraph.AddLine(points[2], points[3]);
			NewGraph.AddLine(points[3], points[0]);

			NewGraph.CloseFigure();
			return NewGraph;
		}

		internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
		{

			float x = r.X;
			float y = r.Y;

            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;

            float cx = x + r.Width / 2;
			float cy = y + r.Height / 2;
			float width = r.Width;
			float height = r.Height;

			// divisor is ShapeAdjustValues[0].Value used directly as the fraction, with a default
			// of 0.5.
			float divisor = 0.5f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
				divisor = (float)geometry.ShapeAdjustValues[0].Value;

			PointF[] pts = new PointF[4];
			// The four points are the box centre, the midpoint of the band's left edge, the
			// midpoint of the inner cut line and the midpoint of the band's top edge. Example:
			// 100×60 at 0.5 gives (50,30), (0,45), (25,15), (75,0) relative to the box.
			pts[0] = new PointF(cx, cy);
			pts[1] = new PointF(x, bottom - height * (1 - divisor) / 2);
			pts[2] = new PointF(x + width * divisor / 2, y + height * divisor / 2);
			pts[3] = new PointF(right - width * (1 - divisor) / 2, y);

			return pts;
		}
	}
}
