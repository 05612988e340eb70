/*
 * Renders an ellipse filling the shape bounds and draws its text inside the rectangle from
 * ShapeHelperShape2007.GetInnerRectOfEllipse, mirroring that text horizontally when LineDrawType
 * is 2 or 4. The static GetConnectionPoints returns eight points on the ellipse at 45-degree
 * steps. FindEllipseSegmentIntersections solves where a line or segment crosses an ellipse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using System.Collections;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// OvalShape shape.
	/// </summary>
	internal class ShapeOvalShape2007 : BaseShape
	{
		internal ShapeOvalShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddEllipse(rectangle);
			return gp;
		}

		internal override void DrawText()
		{
			RectangleF rectF = _shape.OriginalRect;

			RectangleF innerRect = ShapeHelperShape2007.GetInnerRectOfEllipse(rectF);

			switch (_shape.LineDrawType)
			{
				case 2:
				case 4:
					float mirrorCenter = innerRect.X + innerRect.Width/2;
					
					// Matrix(-1, 0, 0, 1, 2c, 0) maps x to 2c - x, reflecting about the vertical
					// line through the inner rectangle's centre; with c = 50, x = 30 lands on 70.
					Matrix mirrorMatrix = new Matrix(-1, 0, 0, 1f, mirrorCenter*2, 0);

					_graphics.MultiplyTransform(mirrorMatrix);
					mirrorMatrix.Dispose();
					break;
			}

			base.DrawText(innerRect);
		}

		internal static PointF[] GetConnectionPoints(RectangleF rect)
		{
			float x = rect.X;
			float y = rect.Y;

			float right = rect.X + rect.Width;
			float bottom = rect.Y + rect.Height;

			float centerX = x + rect.Width/2;
			float centerY = y + rect.Height/2;
			
			PointF[] points = new PointF[8];

			// Points go counterclockwise on screen from the top centre: top, upper-left, left,
			// lower-left, bottom, lower-right, right, upper-right.
			points[0] = new PointF(centerX, y);

			// 0.5 - sqrt(2)/4 (about 0.146) puts a point on the ellipse at a 45-degree angle,
			// since centre minus half the width times cos 45 equals x + width*factor; for width
			// 100 that is x + 14.6.
			float factor = (float)(0.5 - Math.Sqrt(2)/4);

			points[1] = new PointF(x + rect.Width*factor, y + rect.Height*factor);
			points[2] = new PointF(x, centerY);

			points[3] = new PointF(points[1].X, y + rect.Height*(1-factor));

			points[4] = new PointF(centerX, bottom);
			points[5] = new PointF(x + rect.Width*(1-factor), points[3].Y);
			points[6] = new PointF(right, centerY);
															  
			points[7] = new PointF(points[5].X, points[1].Y);

			return points;
		}

        /// <summary>
        /// Substitutes the line pt1 + t*(pt2 - pt1) into x²/a² + y²/b² = 1 around the ellipse
        /// centre and solves the quadratic in t, returning zero, one or two points; segment_only
        /// keeps only t in [0, 1]. Example: rect (0,0,4,2) and line (0,1)-(4,1) give a=2, b=1, A=4,
        /// B=-4, C=0, so t is 1 and 0 and the points are (4,1) and (0,1).
        /// </summary>
        PointF[] FindEllipseSegmentIntersections(RectangleF rect, PointF pt1,
            PointF pt2, bool segment_only)
        {
            // Look for trivial rectangles.
            if ((rect.Width == 0) || (rect.Height == 0) ||
                (pt1.X == pt2.X && pt1.Y == pt2.Y))
                return new PointF[0];

            // Sort the rectangle.
            if (rect.Width < 0)
            {
                // A negative width means X is the right side; Right is then the smaller x, so it
                // becomes the new left edge and the width turns positive.
                rect.X = rect.Right;
                rect.Width = -rect.Width;
            }
            if (rect.Height < 0)
            {
                rect.Y = rect.Bottom;
                rect.Height = -rect.Height;
            }

            // Find the ellipse's center.
            float cx = rect.Left + (rect.Width / 2);
            float cy = rect.Top + (rect.Height / 2);

            // Translate so the ellipse is centered at the origin.
            rect.X -= cx;
            rect.Y -= cy;
            pt1.X -= cx;
            pt1.Y -= cy;
            pt2.X -= cx;
            pt2.Y -= cy;

            // Get the a and b values.
            float a = rect.Width / 2;
            float b = rect.Height / 2;

            // Calculate the quadratic parameters.
            float A, B, C;
            A = (pt2.X - pt1.X) * (pt2.X - pt1.X) / a / a +
                (pt2.Y - pt1.Y) * (pt2.Y - pt1.Y) / b / b;
            B = 2 * pt1.X * (pt2.X - pt1.X) / a / a +
                2 * pt1.Y * (pt2.Y - pt1.Y) / b / b;
            C = pt1.X * pt1.X / a / a + pt1.Y * pt1.Y / b / b - 1;

            // Calculate the discriminant.
            float discriminant = B * B - 4 * A * C;

            // Create a list of the solutions.
            ArrayList solutions = new ArrayList();

            // A negative discriminant means the line misses the ellipse, so no solution is added
            // and an empty array is returned.
            if (discriminant == 0)
            {
                // Find the single solution.
                solutions.Add(-B / 2 / A);  // t = -b / 2a.
            }
            else if (discriminant > 0)
            {
                // Find the two solutions.
                solutions.Add((float)((-B + Math.Sqrt(discriminant)) / 2 / A));
                solutions.Add((float)((-B - Math.Sqrt(discriminant)) / 2 / A));
            }

            // Convert the solutions into points.
            ArrayList point_list = new ArrayList();
            foreach (float t in solutions)
            {
                // See if this point is on the segment, if necessary.
                if ((!segment_only) || ((t >= 0) && (t <= 1)))
                {
                    // Find this solution point.
                    float x = pt1.X + (pt2.X - pt1.X) * t + cx;
                    float y = pt1.Y + (pt2.Y - pt1.Y) * t + cy;

                    // Add the point to our list.
                    point_list.Add(new PointF(x, y));
                }
            }

            // Return the points as an array.
            PointF[] result = new PointF[point_list.Count];
            point_list.CopyTo(result);
            return result;
        }
	}
}
