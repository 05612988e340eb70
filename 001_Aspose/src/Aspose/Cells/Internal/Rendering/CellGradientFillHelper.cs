/*
 * Builds the list of filled shapes that paint a two-colour gradient cell fill inside a rectangle.
 * The single static method picks a layout from the gradient style and a variant number, then adds
 * GarmenixPath objects in draw order, each with its own linear GarmenixGradientBrush or, for one
 * diagonal edge, a pen. FromCenter ignores the variant. For the other styles a variant without a
 * case yields an empty list, as does a rectangle with zero width or height, so callers must handle
 * having nothing to draw.
 */
using System;
using System.Drawing;

using Aspose.Cells;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
	internal class CellGradientFillHelper
	{
		/// <summary>
		/// Variants 1 and 2 run the same gradient in opposite directions; for Horizontal, Vertical
		/// and the two diagonal styles, variant 3 mirrors the gradient about the middle of the
		/// cell; FromCorner accepts 1 to 4.
		/// </summary>
		internal static System.Collections.ArrayList CreateGraidnetPath(Color color1, Color color2, RectangleF bound, GradientStyleType direction, int variant)
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();

			// A zero width or height leaves nothing to paint, so the method returns before any
			// brush is built.
			if(bound.Width == 0 || bound.Height == 0)
				return result;

			GarmenixGradientBrush brush = null;
			GarmenixPath path = null;

			switch(direction)
			{
				// Horizontal brushes run along the vertical axis, from the top edge to the bottom
				// edge, so each colour band lies horizontally across the cell.
				case GradientStyleType.Horizontal:
					switch (variant)
					{
						case 1:
							// Variant 1 puts color1 at the top and color2 at the bottom.
							brush = new GarmenixGradientBrush(bound.Location, new PointF(bound.Left, bound.Bottom), color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 2:
							// Variant 2 swaps the brush end points, so color1 is at the bottom.
							brush = new GarmenixGradientBrush(new PointF(bound.Left, bound.Bottom), bound.Location, color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 3:
							// Variant 3 splits the cell into two half-height strips, each fading
							// from color1 at its outer edge to color2 at the middle line; with Top
							// 0 and Height 10, the upper strip covers y 0 to 5 and its brush runs
							// from y 0 to y 5.
							brush = new GarmenixGradientBrush(bound.Location, new PointF(bound.Left, bound.Top + bound.Height / 2), color1, color2);
							path = GarmenixPath.CreateRectanglePath(new RectangleF(bound.Location, new SizeF(bound.Width, bound.Height/2)));
							path.Brush = brush;
							result.Add(path);

							// The lower strip's brush starts at the bottom edge and ends on the
							// same middle line, so both strips meet in color2.
							brush = new GarmenixGradientBrush(new PointF(bound.Left, bound.Bottom), new PointF(bound.Left, bound.Top + bound.Height / 2), color1, color2);
							path = GarmenixPath.CreateRectanglePath(new RectangleF(bound.Left, bound.Top + bound.Height / 2, bound.Width, bound.Height/2));
							path.Brush = brush;
							result.Add(path);
							break;
					}
					break;
				// Vertical brushes run left to right, so the colour bands stand vertically; the
				// cases mirror Horizontal with x and y swapped.
				case GradientStyleType.Vertical:
					switch (variant)
					{
						case 1:
							brush = new GarmenixGradientBrush(bound.Location, new PointF(bound.Right,bound.Top), color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 2:
							brush = new GarmenixGradientBrush(new PointF(bound.Right,bound.Top), bound.Location, color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 3:
							// With Left 0 and Width 8, the left strip covers x 0 to 4 and its
							// brush ends at Right - 4 = 4, the shared middle line.
							brush = new GarmenixGradientBrush(bound.Location, new PointF(bound.Right - bound.Width / 2, bound.Top), color1, color2);
							path = GarmenixPath.CreateRectanglePath(new RectangleF(bound.Left, bound.Top, bound.Width/2, bound.Height));
							path.Brush = brush;
							result.Add(path);

							brush = new GarmenixGradientBrush(new PointF(bound.Right, bound.Top), new PointF(bound.Right - bound.Width / 2, bound.Top), color1, color2);
							path = GarmenixPath.CreateRectanglePath(new RectangleF(bound.Left + bound.Width / 2, bound.Top, bound.Width/2, bound.Height));
							path.Brush = brush;
							result.Add(path);
							break;
					}
					break;
				// DiagonalUp variants 1 and 2 run the brush between the upper-left and lower-right
				// corners, in opposite directions.
				case GradientStyleType.DiagonalUp:
					switch (variant)
					{
						case 1:
							brush = new GarmenixGradientBrush(bound.Location, new PointF(bound.Right,bound.Bottom), color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 2:
							brush = new GarmenixGradientBrush(new PointF(bound.Right,bound.Bottom), bound.Location, color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 3:
							// offsetX = Width·sin²(angle) and offsetY = offsetX·tan(angle) give
							// the foot of the perpendicular from a corner onto the diagonal that
							// splits the cell. With Width 4 and Height 3, sin² is 0.36, offsetX is
							// 1.44 and offsetY is 1.08, so the brush from (0,0) ends at (1.44,
							// 1.92), which lies on the line from (0,3) to (4,0).
							double angle = Math.Atan2(bound.Height,bound.Width);

							float offsetX = (float)(bound.Width * Math.Sin(angle) * Math.Sin(angle));
							float offsetY = (float)(offsetX * Math.Tan(angle));

							//upper left
							brush = new GarmenixGradientBrush(bound.Location, new PointF(bound.Left+offsetX, bound.Bottom-offsetY), color1, color2);
							// This triangle's long edge is that lower-left to upper-right
							// diagonal, so its gradient reaches color2 exactly along the edge.
							path = GarmenixPath.CreateTrianglePath(bound.Location, new PointF(bound.Right, bound.Top), new PointF(bound.Left,bound.Bottom));
							path.Brush = brush;
							result.Add(path);

							// Strokes the shared diagonal in color2, the colour both triangles
							// reach there; it is drawn after the first triangle and before the
							// second.
							path = GarmenixPath.FromLine(new PointF(bound.Left,bound.Bottom),new PointF(bound.Right, bound.Top));
							path.Pen = new AsposePen(color2);
							result.Add(path);
							
							//lower right
							brush = new GarmenixGradientBrush(new PointF(bound.Right, bound.Bottom), new PointF(bound.Right - offsetX, bound.Top + offsetY), color1, color2);
							path = GarmenixPath.CreateTrianglePath(new PointF(bound.Right, bound.Bottom), new PointF(bound.Right, bound.Top), new PointF(bound.Left,bound.Bottom));
							path.Brush = brush;
							result.Add(path);
							break;
					}
					break;
				// DiagonalDown variant 1 runs from the upper-right to the lower-left corner, and
				// variant 2 runs the other way.
				case GradientStyleType.DiagonalDown:
					switch (variant)
					{
						case 1:
							brush = new GarmenixGradientBrush(new PointF(bound.Right, bound.Top), new PointF(bound.Left, bound.Bottom), color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 2:
							brush = new GarmenixGradientBrush(new PointF(bound.Left, bound.Bottom), new PointF(bound.Right, bound.Top), color1, color2);
							path = GarmenixPath.CreateRectanglePath(bound);
							path.Brush = brush;
							result.Add(path);
							break;
						case 3:
							// Uses the same offsets, but here the dividing diagonal runs from
							// upper-left to lower-right; with Width 4 and Height 3, the brush from
							// (4,0) ends at (2.56, 1.92) on that line.
							double angle = Math.Atan2(bound.Height,bound.Width);

							float offsetX = (float)(bound.Width * Math.Sin(angle) * Math.Sin(angle));
							float offsetY = (float)(offsetX * Math.Tan(angle));

							//upper right
							brush = new GarmenixGradientBrush(new PointF(bound.Right, bound.Top), new PointF(bound.Right - offsetX, bound.Bottom - offsetY), color1, color2);
							path = GarmenixPath.CreateTrianglePath(bound.Location, new PointF(bound.Right, bound.Top), new PointF(bound.Right,bound.Bottom));
							path.Brush = brush;
							result.Add(path);

							path = GarmenixPath.FromLine(new PointF(bound.Right,bound.Bottom),new PointF(bound.Left, bound.Top));
							path.Pen = new AsposePen(color2);
							result.Add(path);
							
							//lower left
							brush = new GarmenixGradientBrush(new PointF(bound.Left, bound.Bottom), new PointF(bound.Left + offsetX, bound.Top + offsetY), color1, color2);
							path = GarmenixPath.CreateTrianglePath(new PointF(bound.Right, bound.Bottom), new PointF(bound.Left,bound.Bottom),bound.Location);
							path.Brush = brush;
							result.Add(path);
							break;
					}
					break;
				// Four triangles meet at the centre point. Each brush runs from an outer edge, in
				// color2, to the centre line, in color1, so the colours are the reverse of the
				// other styles.
				case GradientStyleType.FromCenter:
					PointF center = new PointF((bound.Left+bound.Right) / 2, (bound.Top+bound.Bottom) / 2);
					PointF upperLeft = new PointF(bound.Left, bound.Top);
					PointF upperRight = new PointF(bound.Right, bound.Top);
					PointF lowerRight = new PointF(bound.Right, bound.Bottom);
					PointF lowerLeft = new PointF(bound.Left, bound.Bottom);

					//left
					brush = new GarmenixGradientBrush(new PointF(bound.Left, bound.Top), new PointF(center.X, bound.Top), color2, color1);
					path = GarmenixPath.CreateTrianglePath(upperLeft, center, lowerLeft);
					path.Brush = brush;
					result.Add(path);
					
					//upper
					brush = new GarmenixGradientBrush(new PointF(bound.Left, bound.Top), new PointF(bound.Left, center.Y), color2, color1);
					path = GarmenixPath.CreateTrianglePath(upperLeft, center, upperRight);
					path.Brush = brush;
					result.Add(path);
					
					//right
					brush = new GarmenixGradientBrush(new PointF(bound.Right, bound.Top), new PointF(center.X, bound.Top), color2, color1);
					path = GarmenixPath.CreateTrianglePath(upperRight, center, lowerRight);
					path.Brush = brush;
					result.Add(path);
					
					//lower
					brush = new GarmenixGradientBrush(new PointF(bound.Right, bound.Bottom), new PointF(bound.Right, center.Y), color2, color1);
					path = GarmenixPath.CreateTrianglePath(lowerRight, center, lowerLeft);
					path.Brush = brush;
					result.Add(path);

					break;
				case GradientStyleType.FromCorner:
					// These corner locals are declared in the FromCenter section; all switch
					// sections share one scope, so here they are assigned rather than redeclared.
					upperLeft = new PointF(bound.Left, bound.Top);
					upperRight = new PointF(bound.Right, bound.Top);
					lowerRight = new PointF(bound.Right, bound.Bottom);
					lowerLeft = new PointF(bound.Left, bound.Bottom);
					// Each variant splits the cell along a diagonal into one triangle with a
					// horizontal gradient and one with a vertical gradient, both reaching color1
					// at the same corner: variant 1 at upper-left, 2 at upper-right, 3 at
					// lower-left, 4 at lower-right.
					switch (variant)
					{
						case 1:
							brush = new GarmenixGradientBrush(upperLeft, upperRight, color1, color2);
							path = GarmenixPath.CreateTrianglePath(upperLeft,upperRight,lowerRight);
							path.Brush = brush;
							result.Add(path);
	
							brush = new GarmenixGradientBrush(upperLeft, lowerLeft, color1 ,color2);
							path = GarmenixPath.CreateTrianglePath(upperLeft,lowerLeft,lowerRight);
							path.Brush = brush;
							result.Add(path);
							break;
						case 2:
							// Variants 2 and 3 split along the upper-right to lower-left diagonal
							// instead of the upper-left to lower-right one.
							brush = new GarmenixGradientBrush(upperLeft, upperRight, color2 ,color1);
							path = GarmenixPath.CreateTrianglePath(upperLeft,upperRight,lowerLeft);
							path.Brush = brush;
							result.Add(path);
	
							brush = new GarmenixGradientBrush(upperLeft, lowerLeft, color1, color2);
							path = GarmenixPath.CreateTrianglePath(upperRight,lowerLeft,lowerRight);
							path.Brush = brush;
							result.Add(path);
							break;
						case 3:
							brush = new GarmenixGradientBrush(lowerLeft, upperLeft, color1, color2);
							path = GarmenixPath.CreateTrianglePath(upperLeft, upperRight, lowerLeft);
							path.Brush = brush;
							result.Add(path);
	
							brush = new GarmenixGradientBrush(lowerLeft, lowerRight, color1, color2);
							path = GarmenixPath.CreateTrianglePath(upperRight, lowerLeft, lowerRight);
							path.Brush = brush;
							result.Add(path);
							break;
						case 4:
							brush = new GarmenixGradientBrush(upperRight, lowerRight ,color2, color1);
							path = GarmenixPath.CreateTrianglePath(upperLeft,upperRight,lowerRight);
							path.Brush = brush;
							result.Add(path);
	
							brush = new GarmenixGradientBrush(lowerLeft, lowerRight, color2, color1);
							path = GarmenixPath.CreateTrianglePath(upperLeft,lowerLeft,lowerRight);
							path.Brush = brush;
							result.Add(path);
							break;
					}
					break;
			}

			return result;
		}

	}
}
