/*
 * Outlines a chevron, a six-sided band with a pointed end and a matching notch, pointing right or
 * left by LineDrawType. The point's depth comes from the first adjust value, or a fallback, as a
 * fraction of the width over Proportion. The class also overrides text drawing to inset the text
 * box from the point or notch side, depending on the text alignment.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeChevronShape2003 : BaseShape
	{
		internal ShapeChevronShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape):base(g,x,y,shape){}
		
		internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
		{
			
			float x =rectangle.X;float y =rectangle.Y;
			float w =rectangle.Width;float h =rectangle.Height;
			
			float ax = 0;
			
			// ax = w * (1 - value / Proportion). Example: if the value is three quarters of
			// Proportion and w is 100, ax is 25. The tip then starts at x+75 and the notch sits at
			// x+25 at mid-height.
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				ax = w -  w * ((float)(System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value))/(float)Proportion);
			}
			else
			{
				ax = w -  w * ((float)15863/(float)Proportion);
			}

			GraphicsPath path = new GraphicsPath();

			System.Drawing.PointF[] rects = new System.Drawing.PointF[6];

            // Cases 1 and 2 point right and go in as a polygon. Cases 3 and 4 mirror the shape to
            // point left, and their six lines chain into one closed loop ending at the first
            // point. Any other value returns an empty path.
            switch (_shape.LineDrawType)
			{
				case 1:
				case 2:
					rects[0] = new System.Drawing.PointF(x, y);
					rects[1] = new System.Drawing.PointF(x + w - ax, y);
					rects[2] = new System.Drawing.PointF(x + w, y + h/2);
					rects[3] = new System.Drawing.PointF(x + w - ax, y + h);
					rects[4] = new System.Drawing.PointF(x, y + h);
					rects[5] = new System.Drawing.PointF(x + ax, y + h/2);
					path.AddPolygon(rects);
					break;
				case 3:
				case 4:
					rects[0] = new System.Drawing.PointF(x + w, y);
					rects[1] = new System.Drawing.PointF(x + ax, y);
					rects[2] = new System.Drawing.PointF(x, y + h/2);
					rects[3] = new System.Drawing.PointF(x + ax, y + h);
					rects[4] = new System.Drawing.PointF(x + w, y + h);
					rects[5] = new System.Drawing.PointF(x + w - ax, y + h/2);
					path.AddLine(rects[0], rects[1]);
					path.AddLine(rects[1], rects[2]);
					path.AddLine(rects[2], rects[3]);
					path.AddLine(rects[3], rects[4]);
					path.AddLine(rects[4], rects[5]);
					path.AddLine(rects[5], rects[0]);
					break;
			}
			return path;
		}

		/// <summary>
		/// Lays the text out in the shape's unrotated original rectangle rather than the outline
		/// produced above.
		/// </summary>
		internal override void  DrawText()
		{
			this._graphics.RestoreRootTransorm();
			System.Drawing.RectangleF rf = this._shape.OriginalRect;
			// Pulling the box in by half the line weight on every side keeps the text inside the
			// inner edge of the stroke.
			if (!_shape.Line.IsNoLine)
			{
				rf.Inflate(-(this._shape.Line.Weight/2f), -(this._shape.Line.Weight /2f));
			}

			// A ninth of the original width is the extra inset taken on the side of the alignment.
			float width = this._shape.OriginalRect.Width/9;

			float offsetWidth = UtilShape2003.GetTextOffSetWidth(this._shape.Font.Size);

			// Left or Top alignment moves X right without reducing Width, so the box shifts rather
			// than shrinks. A left margin that truncates to 0 adds the font-based offset as well.
			if (this._shape.TextHorizontalAlignment == TextAlignmentType.Left || this._shape.TextHorizontalAlignment == TextAlignmentType.Top)
			{
				if ((int)_shape.TextFrame.LeftMargin == 0)
				{
					rf.X += offsetWidth;
				}

				rf.X +=  width;
			}
			else   if (this._shape.TextHorizontalAlignment == TextAlignmentType.Bottom || this._shape.TextHorizontalAlignment == TextAlignmentType.Right )
			{
				if ((int)_shape.TextFrame.RightMargin == 0)
				{
					rf.Width -= offsetWidth;
				}
				rf.Width -= width;

			}

			// Text that is exactly one newline is not drawn at all.
			if (!this._shape.Text.Equals("\n"))
			{
				UtilShape2003.DrawText(this._graphics, this._shape, rf, this._shape.Text, this._shape.TextOrientation, this._shape.Font, this._shape.FontColor, this._shape.TextHorizontalAlignment, this._shape.TextVerticalAlignment);
			}
		}
	}
}
