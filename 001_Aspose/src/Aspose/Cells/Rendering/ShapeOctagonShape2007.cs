/*
 * Builds an octagon outline whose corners are cut off by a distance sp, and uses the same distance
 * to pull the text area in from the cut corners. GenerateRoundedGraph and TextRect both get sp
 * from CalcSp. The static GetConnectionPoints works out its own distance and returns the eight
 * vertices in absolute coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// OctagonShape shape.
	/// </summary>
	internal class ShapeOctagonShape2007 : BaseShape
	{
		internal ShapeOctagonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Corner cut length is the shorter side times adjust value 0 divided by Proportion when
		/// the geometry has one, else 30% of the shorter side; for a 100x60 rectangle with no
		/// adjust values, 60*0.3 gives 18.
		/// </summary>
		private float CalcSp(RectangleF rectangle)
		{
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					return (Math.Min(rectangle.Width, rectangle.Height)*(Convert.ToSingle(_shape.Geometry.AdjustValues[0])/Proportion));
				}
			}
			return Math.Min(rectangle.Width, rectangle.Height)*0.3f;
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath gp = new GraphicsPath();
			float sp = CalcSp(rectangle);
			// A zero or negative cut leaves no corners to trim, so a plain rectangle is returned
			// instead of a degenerate octagon.
			if (sp <= 0)
			{
				gp.AddRectangle(rectangle);
				gp.CloseFigure();
				return gp;
			}

			// Vertices run clockwise from the left end of the top edge and are placed from
			// _offsetX/_offsetY, using the rectangle only for its size; with 100x60 and sp 18 the
			// top edge spans x 18 to 82.
			PointF[] octagonPointFs = new PointF[8];
			octagonPointFs[0] = new PointF(sp + _offsetX, _offsetY);
			octagonPointFs[1] = new PointF(rectangle.Width - sp + _offsetX, _offsetY);
			octagonPointFs[2] = new PointF(rectangle.Width + _offsetX,
				sp + _offsetY);
			octagonPointFs[3] = new PointF(rectangle.Width + _offsetX,
				rectangle.Height - sp + _offsetY);
			octagonPointFs[4] = new PointF(rectangle.Width - sp + _offsetX,
				rectangle.Height + _offsetY);
			octagonPointFs[5] = new PointF(sp + _offsetX,
				rectangle.Height + _offsetY);
			octagonPointFs[6] = new PointF(_offsetX,
				rectangle.Height - sp + _offsetY);
			octagonPointFs[7] = new PointF(_offsetX, sp + _offsetY);
			gp.AddLine(octagonPointFs[0], octagonPointFs[1]);
			gp.AddLine(octagonPointFs[1], octagonPointFs[2]);
			gp.AddLine(octagonPointFs[2], octagonPointFs[3]);
			gp.AddLine(octagonPointFs[3], octagonPointFs[4]);
			gp.AddLine(octagonPointFs[4], octagonPointFs[5]);
			gp.AddLine(octagonPointFs[5], octagonPointFs[6]);
			gp.AddLine(octagonPointFs[6], octagonPointFs[7]);
			gp.AddLine(octagonPointFs[7], octagonPointFs[0]);
			gp.CloseFigure();
			return gp;
		}

		internal override RectangleF TextRect(RectangleF rectText)
		{
			// Each side moves in by sp/2, so 100x60 becomes 82x42 shifted 9 right and 9 down; sp
			// here is computed from the text rectangle, not the outline.
			float sp = CalcSp(rectText);
			rectText.X += sp / 2;
			rectText.Y += sp / 2;
			rectText.Width -= sp;
			rectText.Height -= sp;
			return base.TextRect(rectText);
		}

		internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
		{
			float x = r.X;
			float y = r.Y;

			float right = r.X + r.Width;
			float bottom = r.Y + r.Height;

			float centerX = x + r.Width/2;
			float centerY = y + r.Height/2;

			float width = r.Width;
			float height = r.Height;
			float sp = Math.Min(width, height) * 0.3f;
            // The adjust value scales the shorter side directly here, and the default is 30% of
            // the shorter side.
            if (geometry != null && geometry.ShapeAdjustValues.Count > 0) {
                sp = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
            }

			PointF[] points = new PointF[8];

			// Order starts at the upper point of the right edge and goes clockwise on screen:
			// right edge, bottom, left edge, top.
			points[0] = new PointF(right, y + sp);
			points[1] = new PointF(right, bottom - sp);
			points[2] = new PointF(right - sp, bottom);
			points[3] = new PointF(x + sp, bottom);
			points[4] = new PointF(x, points[1].Y);
			points[5] = new PointF(x, points[0].Y);
			points[6] = new PointF(points[3].X, y);
			points[7] = new PointF(points[2].X, y);

            return points;
        }
	}
}
