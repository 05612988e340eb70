/*
 * Draws a rectangle with one corner folded over, straight onto the graphics surface rather than by
 * returning a path. The fold size comes from the first adjust value or a default fraction, scaled
 * by the shorter side. LineDrawType picks the folded corner. The five-point outline and the
 * three-point fold triangle share one fill brush and pen. Drawing happens inside a saved graphics
 * state that is restored only after the base text is drawn.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeFoldedCornerShape2007 : BaseShape
	{
		internal ShapeFoldedCornerShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			float offsetX = _offsetX;
			float offsetY = _offsetY;
			float width = _shape.OriginalRect.Width;
			float height = _shape.OriginalRect.Height;
			// Fraction of the shorter side used for the fold: the first adjust value divided by
			// Proportion, or 0.17 when there is no geometry or no adjust value.
			float value = 0f;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					value = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				}
				else
				{
					value = 0.17f;
				}
			}
			else
			{
				value = 0.17f;
			}
			RectangleF rect = new RectangleF(offsetX, offsetY, width, height);
			Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(this._shape.Line);
			// Fold length in pixels. For example, a 200x100 shape with the default 0.17 gives 0.17
			// * 100 = 17.
			float num = value * ((width > height) ? height : width);
			// Antialiasing is switched on only inside this saved state, so it does not leak to
			// later drawing once the state is restored at the end.
			GraphicsState gstate = this._graphics.Save();
			this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			PointF pointF = default(PointF);
			PointF pointF2 = default(PointF);
			PointF pointF3 = default(PointF);
			PointF pointF4 = default(PointF);
			PointF pointF5 = default(PointF);
			PointF[] fillPoints = new PointF[5];
			PointF[] points = new PointF[3];
			// Each case cuts one corner: 1 bottom-right, 2 top-right, 3 top-left, 4 bottom-left.
			// The outline runs clockwise with the cut corner replaced by two points num apart. The
			// fold triangle joins those two points to a crease point set 0.8 * num in from the
			// corner on both axes.
			switch (this._shape.LineDrawType)
			{
			case 1:
				pointF = new PointF(offsetX, offsetY);
				pointF2 = new PointF(offsetX + width, offsetY);
				pointF3 = new PointF(offsetX + width, offsetY + height - num);
				pointF4 = new PointF(offsetX + width - num, offsetY + height);
				pointF5 = new PointF(offsetX, offsetY + height);
				// Crease point of the fold. With the 200x100 example and num = 17 it lies at
				// (186.4, 86.4) relative to the offset, inside the cut.
				PointF pointF6 = new PointF(offsetX + width - 0.8f * num, offsetY + height - 0.8f * num);
				fillPoints[0] = pointF;
				fillPoints[1] = pointF2;
				fillPoints[2] = pointF3;
				fillPoints[3] = pointF4;
				fillPoints[4] = pointF5;
				points[0] = pointF3;
				points[1] = pointF4;
				points[2] = pointF6;
				break;
			case 2:
				pointF = new PointF(offsetX, offsetY);
				pointF2 = new PointF(offsetX + width - num, offsetY);
				pointF3 = new PointF(offsetX + width, offsetY + num);
				pointF4 = new PointF(offsetX + width, offsetY + height);
				pointF5 = new PointF(offsetX, offsetY + height);
				PointF pointF7 = new PointF(offsetX + width - 0.8f * num, offsetY + 0.8f * num);
				fillPoints[0] = pointF;
				fillPoints[1] = pointF2;
				fillPoints[2] = pointF3;
				fillPoints[3] = pointF4;
				fillPoints[4] = pointF5;
				points[0] = pointF2;
				points[1] = pointF3;
				points[2] = pointF7;
				break;
			case 3:
				pointF = new PointF(offsetX + num, offsetY);
				pointF2 = new PointF(offsetX + width, offsetY);
				pointF3 = new PointF(offsetX + width, offsetY + height);
				pointF4 = new PointF(offsetX, offsetY + height);
				pointF5 = new PointF(offsetX, offsetY + num);
				PointF pointF8 = new PointF(0.8f * num + offsetX, 0.8f * num + offsetY);
				fillPoints[0] = pointF;
				fillPoints[1] = pointF2;
				fillPoints[2] = pointF3;
				fillPoints[3] = pointF4;
				fillPoints[4] = pointF5;
				points[0] = pointF;
				points[1] = pointF5;
				points[2] = pointF8;
				break;
			case 4:
				pointF = new PointF(offsetX, offsetY);
				pointF2 = new PointF(offsetX + width, offsetY);
				pointF3 = new PointF(offsetX + width, offsetY + height);
				pointF4 = new PointF(offsetX + num, offsetY + height);
				pointF5 = new PointF(offsetX, offsetY + height - num);
				PointF pointF9 = new PointF(0.8f * num + offsetX, height + offsetY - 0.8f * num);
				fillPoints[0] = pointF;
				fillPoints[1] = pointF2;
				fillPoints[2] = pointF3;
				fillPoints[3] = pointF4;
				fillPoints[4] = pointF5;
				points[0] = pointF4;
				points[1] = pointF5;
				points[2] = pointF9;
				break;
			}
			if (!this._shape.Fill.IsNoFill)
			{
				// The brush is built for the full bounding rectangle and not for the polygon, so a
				// gradient or image fill spans the whole shape. Both polygons then share it.
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddRectangle(rect);
				System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(this._shape.Fill, graphicsPath);
				this._graphics.FillPolygon(fillBrush, fillPoints);
				this._graphics.FillPolygon(fillBrush, points);
				// The brush and the path exist only for this fill, so they are disposed here; the
				// pen is kept for the outline below.
				fillBrush.Dispose();
				graphicsPath.Dispose();
			}
			if (!this._shape.Line.IsNoLine)
			{
				// The outline is stroked after both fills, so the fold's edges stay visible on top
				// of the fill.
				this._graphics.DrawPolygon(pen, fillPoints);
				this._graphics.DrawPolygon(pen, points);
			}
			// Text is drawn while the saved state is still active; restoring afterwards drops the
			// antialias setting.
			base.DrawText();
			this._graphics.Restore(gstate);
		}
	}
}
