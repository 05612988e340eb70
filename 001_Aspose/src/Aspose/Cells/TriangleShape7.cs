/*
 * Builds the outline, text area and reference points of a triangle whose top vertex sits at a
 * horizontal offset set by the first adjust value, or at half the width when there is none.
 * GetPath and GetTextRectangle derive the same three vertices from the frame in RenderContext2.
 * ApplyBounds narrows bounds to the text rectangle and then applies the flip transform to
 * GraphicsCanvas. GetPolygonPoints is static and reads its offset from a Geometry instead.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells
{
	internal sealed class TriangleShape7 : ShapeBase
	{
		internal TriangleShape7(RenderContext context, float x, float y, ShapeOptions2 options)
			: base(context, x, y, options)
		{
		}

		/// <summary>
		/// Draws apex, then bottom-right, then bottom-left, and closes the figure. The apex x is
		/// the frame's first adjust value times the width divided by ShapeScale.
		/// </summary>
		internal override GraphicsPath GetPath(RectangleF bounds)
		{
			GraphicsPath path = new GraphicsPath();
			PointF[] points = new PointF[3];
			float apex;
			if (RenderContext2.GetFrame() != null)
			{
				if (RenderContext2.GetFrame().AdjustValues.Count > 0)
				{
					apex = bounds.Width * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
				}
				else
				{
					apex = bounds.Width / 2f;
				}
			}
			else
			{
				apex = bounds.Width / 2f;
			}
			points[0] = new PointF(apex + bounds.X, bounds.Y);
			points[1] = new PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
			points[2] = new PointF(bounds.X, bounds.Height + bounds.Y);
			path.AddLine(points[0], points[1]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[0]);
			path.CloseFigure();
			return path;
		}

		internal override RectangleF ApplyBounds(RectangleF bounds)
		{
			// bounds is replaced by the text rectangle first, so the flip transform is applied
			// with the text rectangle, not the shape bounds.
			bounds = GetTextRectangle(bounds);
			ShapeGeometryHelper.ApplyFlipTransform(GraphicsCanvas, bounds, RenderContext2);
			return bounds;
		}

		/// <summary>
		/// Spans between the midpoints of the two slanted edges, down to the bottom. For bounds
		/// (0,0,100,80) with the default apex at 50: x = (0+50)/2 = 25, y = 40, width = (100+50)/2
		/// - 25 = 50, height 40.
		/// </summary>
		private RectangleF GetTextRectangle(RectangleF bounds)
		{
			PointF[] points = new PointF[3];
			float apex;
			if (RenderContext2.GetFrame() != null)
			{
				if (RenderContext2.GetFrame().AdjustValues.Count > 0)
				{
					apex = bounds.Width * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
				}
				else
				{
					apex = bounds.Width / 2f;
				}
			}
			else
			{
				apex = bounds.Width / 2f;
			}
			points[0] = new PointF(apex + bounds.X, bounds.Y);
			points[1] = new PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
			points[2] = new PointF(bounds.X, bounds.Height + bounds.Y);
			float x = (points[2].X + points[0].X) / 2f;
			float y = (points[2].Y + points[0].Y) / 2f;
			float width = (points[1].X + points[0].X) / 2f - x;
			float height = bounds.Height / 2f;
			return new RectangleF(x, y, width, height);
		}

		/// <summary>
		/// Returns the apex, the midpoint of the left edge, the bottom-left corner, the bottom
		/// point under the apex, the bottom-right corner and the midpoint of the right edge. The
		/// adjust value is used directly as a fraction of the width, without ShapeScale: width 100
		/// and value 0.25 give x positions 25, 12.5, 0, 25, 100 and 62.5.
		/// </summary>
		internal static PointF[] GetPolygonPoints(RectangleF bounds, Geometry geometry)
		{
			PointF[] points;
			float x = bounds.X;
			float offset;
			float y = bounds.Y;
			float right = bounds.X + bounds.Width;
			float bottom = bounds.Y + bounds.Height;
			float middleY = y + bounds.Height / 2f;
			points = new PointF[6];
			offset = bounds.Width / 2f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
			{
				offset = (float)((double)bounds.Width * geometry.ShapeAdjustValues[0].Value);
			}
			points[0] = new PointF(x + offset, y);
			points[1] = new PointF(x + offset / 2f, middleY);
			points[2] = new PointF(x, bottom);
			points[3] = new PointF(points[0].X, points[2].Y);
			points[4] = new PointF(right, points[2].Y);
			points[5] = new PointF(x + (bounds.Width + offset) / 2f, points[1].Y);
			return points;
		}
	}
}
