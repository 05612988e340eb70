/*
 * Builds the outline of an up-arrow callout: a box spanning the full width with an arrow rising
 * from it, or the same figure flipped so the box sits on top and the arrow points down. The first
 * three adjust values set the shaft width, head half-width and head height from the smaller side.
 * The fourth sets the box height from the full height. GetConnectionPoints gives matching
 * connector anchors.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
	class ShapeUpArrowCalloutShape2007:BaseShape
	{
		#region 构造函数
		internal ShapeUpArrowCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape):base(g, x, y, shape){}
		#endregion
		#region 方法

		/// <summary>
		/// Returns an 11-point closed polygon placed at the shape's offset and sized from
		/// OriginalRect; x3 centres the shaft and d1 centres the head. Take a 100×200 shape with
		/// the first three ratios at 0.25 and the fourth at 0.5, so ss is 100. The shaft runs from
		/// x + 37.5 to x + 62.5, and the head base runs from x + 25 to x + 75 at y + 25. The box
		/// top is at y + 100.
		/// </summary>
		internal override GraphicsPath  GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = _offsetX;
			float y = _offsetY;

			float width  = _shape.OriginalRect.Width;
			float height = _shape.OriginalRect.Height;

			float yAdjNum = 0, zAdjNum = 0, hAdjNum = 0, z2 = 0;
            float ss = Math.Min(width, height);				//宽度与高度的较小值
            if (_shape.Geometry != null && _shape.Geometry.AdjustValues != null && _shape.Geometry.AdjustValues.Count > 3)
            {
                yAdjNum = (float)ss * (System.Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                zAdjNum = (float)ss * System.Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion; 
                hAdjNum = (float)ss * System.Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion;
                z2 = (float)height * System.Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion;
            }
            else
            {
                yAdjNum = (float)ss * (25000f / Proportion);
                zAdjNum = (float)ss * (25000f / Proportion);
                hAdjNum = (float)ss * (25000f / Proportion);
                z2 = (float)height * (66019f / Proportion);
            }
            float hh1 = z2;
            float y16 = height - hAdjNum;
            float d1 = width / 2 - zAdjNum;
            float x3 = width / 2 - yAdjNum / 2;
			PointF[] P = new PointF[11];

			GraphicsPath path = new GraphicsPath();
			// Types 1 and 4 put the box at the bottom with the tip at top-centre. Types 2 and 3
			// mirror the figure vertically, and y16 places the head base hAdjNum above the bottom
			// tip.
			switch (_shape.LineDrawType)
			{
				case 1:
				case 4:
					P[0] = new PointF(x, y + height - hh1);
					P[1] = new PointF(x + x3, y + height - hh1);
					P[2] = new PointF(x + x3, y + hAdjNum);
					P[3] = new PointF(x + d1, y + hAdjNum);
					P[4] = new PointF(x + width / 2, y);
					P[5] = new PointF(x + width - d1, y + hAdjNum);
					P[6] = new PointF(x + width - x3, y + hAdjNum);
					P[7] = new PointF(x + width - x3, y + height - hh1);
					P[8] = new PointF(x + width, y + height - hh1);
					P[9] = new PointF(x + width, y + height);
					P[10] = new PointF(x, y + height);
					break;
				case 2:
				case 3:
					P[0] = new PointF(x, y);
					P[1] = new PointF(x, y + hh1);
					P[2] = new PointF(x + x3, y + hh1);
					P[3] = new PointF(x + x3, y + y16);
					P[4] = new PointF(x + d1, y + y16);
					P[5] = new PointF(x + width / 2, y + height);
					P[6] = new PointF(x + width - d1, y + y16);
					P[7] = new PointF(x + width - x3, y + y16);
					P[8] = new PointF(x + width - x3, y + hh1);
					P[9] = new PointF(x + width, y + hh1);
					P[10] = new PointF(x + width, y);
					break;
			}
			path.AddPolygon(P);
			return path;
		}
		#endregion

        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            //上点坐标、左点坐标、下点坐标、右点坐标;
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = left + r.Width / 2;
            float centerY = top + r.Height / 2;

            float width = r.Width;
            float height = r.Height;

            // a is the box height: the fourth adjust value, already a fraction, times the height.
            // The left and right anchors sit on the box's top edge, which matches the
            // box-at-bottom layout.
            float a = height * 0.66019f;
            if (geometry != null && geometry.ShapeAdjustValues.Count > 3)
            {
                a = height * (float)geometry.ShapeAdjustValues[3].Value;
            }

            PointF[] ps = new PointF[4];
            ps[0] = new PointF(centerX, top);
            ps[1] = new PointF(left, bottom - a);
            ps[2] = new PointF(centerX, bottom);
            ps[3] = new PointF(right, ps[1].Y);
            return ps;
        }
	}
}
