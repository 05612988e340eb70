/*
 * Draws a curved banner outline inside a narrowed rectangle. Arrange shrinks the given rectangle
 * to its middle two thirds before passing it to the base class. CreatePath then traces the
 * outline, choosing between two mirrored outlines by RenderContext2.ShapeKind. GetAnchorPoints
 * gives four connection points around a rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

	internal sealed class CurvedBannerShape : ShapeBase
	{
		internal CurvedBannerShape(RenderContext pPoint, float pStart, float pEnd, ShapeOptions2 seg): base(pPoint, pStart, pEnd, (ShapeObject)seg)
		{

		}

		internal override GraphicsPath CreatePath(RectangleF workRect)
		{
			float x = workRect.X;
			float y = workRect.Y;
			float width = workRect.Width;
			float height = workRect.Height;
			GraphicsPath path = new GraphicsPath();
			// Any ShapeKind other than 1 to 4 returns an empty path.
			switch (RenderContext2.ShapeKind) 
			{
				// The right end bulges outward, centred at x+0.85*width. The left arc is centred
				// at x, with its sweep bending inward.
				case 3:
				case 4:
				{
					path.AddLine(x, y, (x + 0.15f*width), y); 
					path.AddArc((x + workRect.Width*0.7f), y, 0.3f*width, height, 270, 180);
					path.AddLine( (x+0.85f*width), (y+height), x, (y+height) );
					path.AddArc( (x-0.15f*width), y, 0.3f*width, height, 90, -180);
					break;
				}

				// The mirror image of the case above: the left end bulges outward and the right
				// end bends inward.
				case 1:
				case 2:
				{
					path.AddArc( x, y, 0.3f*width, height, 90, 180);
					path.AddLine( (x+0.15f*width), y, (x+0.85f*width), y );
					path.AddArc( (x+0.85f*width), y, 0.3f*width, height, 270, -180 );
					path.AddLine( (x+0.85f*width), (y+height), (x+0.15f*width), (y+height));
					break;
				}
			}
			return path;
		}

		internal override void Arrange(RectangleF rect)
		{
			// For a rectangle at x=0 with width 90, the inner rectangle starts at 15 and is 60
			// wide.
			rect = this.GetInnerRect(rect);
			base.Arrange(rect);
		}

		/// <summary>
		/// Returns a rectangle two thirds as wide as the given one and centred in it horizontally.
		/// </summary>
		/// <param name="rect">The original bounding rectangle.</param>
		private RectangleF GetInnerRect(RectangleF rect)
		{
			float x = rect.X + rect.Width/6;
			float y = rect.Y;
			RectangleF nrect = new RectangleF(x, y, rect.Width*2/3, rect.Height);
			return nrect;
		}

		internal static PointF[] GetAnchorPoints(RectangleF rect)
		{
			float left = rect.X;
			float top = rect.Y;
			float right = rect.X + rect.Width;
			float bottom = rect.Y + rect.Height;
			// The points are, in order: top middle, left middle, bottom middle, and a right point
			// pulled in by 0.15 of the width.
			float x = left + rect.Width /2;
			float y = top + rect.Height /2;
			float width = rect.Width;
			return new PointF[4]
			{
				new PointF(x, top),
				new PointF(left, y),
				new PointF(x, bottom),
				new PointF(right - 0.15f*width, y)
			};
			
		}
	}
