/*
 * Builds a bent arrow as one nine-point polygon: a bar runs along one edge, a shaft rises from it
 * at a right angle, and the shaft ends in a triangular head. Three sizes come from the shape's
 * adjust values or from fixed fallbacks, each scaled by width or height over Proportion. The other
 * offsets are derived from those three. LineDrawType then picks one of four mirrorings of the same
 * point layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeBentUpArrowShape2003 : BaseShape
	{
		internal ShapeBentUpArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape):base(g,x,y,shape){}

		internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
		{
			
			float x = rectangle.X;
			float y =rectangle.Y;
			float w =rectangle.Width;
			float h =rectangle.Height;
			float dx1=0;
			float dx2=0;
			float dy1=0;
			
			float dh2=0;
			float dx3=0;
			float dx4=0;
			// The number of adjust values decides which size each one sets. With three, they go to
			// dh2, dx3 and dx4 in order. With two, dh2 keeps its fallback and the values go to dx3
			// and dx4. With one, the value goes to dh2. Zero or more than three uses every
			// fallback.
			if(_shape.Geometry.AdjustValues.Count ==3)
			{
				dh2 = w * ((float)System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)/(float)Proportion);
				
				dx3 = w * (float)System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value)/(float)Proportion;
				
				dx4 = h * (float)System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value)/(float)Proportion;
			}
			else if(_shape.Geometry.AdjustValues.Count ==2)
			{
				dh2 = w * ((float)8932/(float)Proportion);
				
				dx3 = w * (float)System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)/(float)Proportion;
				dx4 = h * (float)System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value)/(float)Proportion;
			}
			else if(_shape.Geometry.AdjustValues.Count ==1)
			{
				dh2 = w * ((float)System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)/(float)Proportion);
				
				dx3 = w * ((float)18501/(float)Proportion);
				
				dx4 = h * ((float)7168/(float)Proportion);
			}
			else
			{
				dh2 = w * ((float)8932/(float)Proportion);
				
				dx3 = w * ((float)18501/(float)Proportion);
				dx4 = h * ((float)7168/(float)Proportion);
			}
			// dx1 is the thickness of both the shaft and the bar. Example with w 100, dh2 20 and
			// dx3 80: dx1 = 100 - 20 - 2*20 = 40, dx2 = 100 - 80 + 40/2 = 40, and sx below is 40 -
			// 20 = 20.
			dx1 = w - dh2 - 2*(w-dx3);
			
			dx2 = w - dx3 + dx1/2;

			// dy1 is the head's depth, from the row of the tip to the row of its base corners.
			dy1 = dx4;

			GraphicsPath path = new GraphicsPath();
        
			// Continuing the example in case 1, the head spans x+20 to x+100 with its tip at x+60.
			// The shaft spans x+40 to x+80, so its width is dx1.
			float sx = dx2-dx1/2;
			PointF[] points =new PointF[9];
			
			// Case 1 puts the head at the right, pointing up, with the bar along the bottom. Case
			// 2 flips that vertically, case 3 flips it both ways and case 4 flips it horizontally.
			// Any other value leaves all nine points at (0,0).
			switch(_shape.LineDrawType)
			{
				case 1:
					points[0]= new PointF(x+ (w-2*dx2),y+dy1);
					points[1]= new PointF(x+ (w-dx2),y);
					points[2]= new PointF(x+ w,y+dy1);
					points[3]= new PointF(x+ (w-sx),y+dy1);
					points[4]= new PointF(x+ (w-sx),y+h);
					points[5]= new PointF(x, y + h);
					points[6]= new PointF(x, y + (h - dx1));
					points[7]= new PointF(x + (w - dx1 - sx), y + (h - dx1));
					points[8]= new PointF(x + (w - dx1 - sx), y + dy1);
					break;
					
				case 2:
					points[0]= new PointF(x +(w-2*dx2), y + h -dy1);
					points[1]= new PointF(x +(w-dx2), y + h);
					points[2]= new PointF(x +w, y + h -dy1);
					points[3]= new PointF(x +(w-sx), y + h -dy1);
					points[4]= new PointF(x +(w-sx), y);
					points[5]= new PointF(x, y);
					points[6]= new PointF(x, y + dx1);
					points[7]= new PointF(x +(w-dx1-sx), y + dx1);
					points[8]= new PointF(x +(w-dx1-sx), y + h -dy1);
					break;
					
				case 3:
					points[0]= new PointF(x + 2*dx2, y + h -dy1);
					points[1]= new PointF(x + dx2, y + h);
					points[2]= new PointF(x, y + h -dy1);
					points[3]= new PointF(x + sx, y + h -dy1);
					points[4]= new PointF(x + sx, y);
					
					points[5]= new PointF(x + w, y);
					points[6]= new PointF(x + w, y + dx1);
					points[7]= new PointF(x + dx1+sx, y + dx1);
					points[8]= new PointF(x + dx1+sx, y + h -dy1);
					break;
					
				case 4:
					points[0]= new PointF(x + 2*dx2, y + dy1);
					points[1]= new PointF(x + dx2, y);
					points[2]= new PointF(x, y + dy1);
					points[3]= new PointF(x + sx, y + dy1);
					points[4]= new PointF(x + sx, y + h);
					
					points[5]= new PointF(x + w, y + h);
					points[6]= new PointF(x + w, y + h - dx1);
					points[7]= new PointF(x + dx1 + sx, y + h - dx1);
					points[8]= new PointF(x + dx1 + sx, y + dy1);
					
					break;
			}
			path.AddPolygon(points);
			return path;
			
		}
	}
}
