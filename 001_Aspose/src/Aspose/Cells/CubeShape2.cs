/*
 * Draws a cube as an outer rectangle holding an inset front face and four trapezoid side faces.
 * Each side face connects an outer edge to the matching inner edge. The inset depth is the shorter
 * side times a ratio taken from the first adjustment, or 0.125 when there are no adjustments.
 * Faces are filled with shaded brushes when fill is enabled and outlined when a line is enabled.
 * Text is then drawn inside the front face. The graphics state is saved at the start and restored
 * at the end, so the anti-alias setting does not leak to later drawing.
 */
namespace Aspose.Cells;

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CubeShape2 : ShapeBase
{
	internal CubeShape2(RenderContext canvas, float left, float top, ShapeRenderer2 shape)
		: base(canvas, left, top, shape)
	{
	}

	internal override void Render()
	{
		GraphicsState graphicsState = Canvas.Save();
		Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		float left = OriginX;
		float top = OriginY;
		float width = ShapeInfo.GetRectangle().Width;
		float height = ShapeInfo.GetRectangle().Height;
		float ratio = 0f;
		LinePen pen = BrushFactory2.CreateLinePen(ShapeInfo.GetRightHandle());
		ArrayList adjustments = ShapeInfo.GetFrame().Adjustments;
		if (adjustments.Count > 0)
		{
			// The adjustment's row value is divided by ScaleLimit to get a fraction of the shorter
			// side.
			ratio = Convert.ToSingle(((IndexPair2)adjustments[0]).GetRow()) / ScaleLimit;
		}
		else
		{
			ratio = 0.125f;
		}
		// For example, a 200 by 100 shape with the default ratio gets a depth of 100 * 0.125 =
		// 12.5.
		float depth = ((width > height) ? height : width) * ratio;
		PointF topLeft = new PointF(left, top);
		PointF topRight = new PointF(left + width, top);
		PointF bottomRight = new PointF(left + width, top + height);
		PointF bottomLeft = new PointF(left, top + height);
		// The inner corners are inset by depth on every side, and together they form the front
		// face.
		PointF innerTopLeft = new PointF(left + depth, top + depth);
		PointF innerTopRight = new PointF(left + width - depth, top + depth);
		PointF innerBottomRight = new PointF(left + width - depth, top + height - depth);
		PointF innerBottomLeft = new PointF(left + depth, top + height - depth);
		PointF[] topFace = new PointF[4] { topLeft, topRight, innerTopRight, innerTopLeft };
		PointF[] rightFace = new PointF[4] { topRight, bottomRight, innerBottomRight, innerTopRight };
		PointF[] bottomFace = new PointF[4] { bottomRight, bottomLeft, innerBottomLeft, innerBottomRight };
		PointF[] leftFace = new PointF[4] { bottomLeft, topLeft, innerTopLeft, innerBottomLeft };
		PointF[] frontFace = new PointF[4] { innerTopLeft, innerTopRight, innerBottomRight, innerBottomLeft };
		GraphicsPath path = new GraphicsPath();
		path.AddPolygon(frontFace);
		RectangleF rect = new RectangleF(left, top, width, height);
		// The shading factors are 0.6 for the right face, 0.8 for the bottom face, and 1 for the
		// top and left faces. The front face uses a brush built for its own path.
		Brush darkBrush = BrushFactory2.GetFillBrushForRectAngle(ShapeInfo.GetLeftHandle(), rect, 0.6f, 0f);
		Brush mediumBrush = BrushFactory2.GetFillBrushForRectAngle(ShapeInfo.GetLeftHandle(), rect, 0.8f, 0f);
		Brush sideBrush = BrushFactory2.GetFillBrushForRectAngle(ShapeInfo.GetLeftHandle(), rect, 1f, 0f);
		Brush frontBrush = BrushFactory2.GetFillBrush(ShapeInfo.GetLeftHandle(), path);
		if (!ShapeInfo.GetLeftHandle().IsNoFill())
		{
			Canvas.FillPolygon(sideBrush, topFace);
			Canvas.FillPolygon(darkBrush, rightFace);
			Canvas.FillPolygon(mediumBrush, bottomFace);
			Canvas.FillPolygon(sideBrush, leftFace);
			// The front face is filled after the four side faces.
			Canvas.FillPolygon(frontBrush, frontFace);
		}
		if (!ShapeInfo.GetRightHandle().IsNoLine())
		{
			Canvas.DrawPolygon(pen, topFace);
			Canvas.DrawPolygon(pen, rightFace);
			Canvas.DrawPolygon(pen, bottomFace);
			Canvas.DrawPolygon(pen, leftFace);
			Canvas.DrawPolygon(pen, frontFace);
		}
		// Null-conditional disposal tolerates a brush that is null; the path is always disposed.
		darkBrush?.Dispose();
		mediumBrush?.Dispose();
		sideBrush?.Dispose();
		frontBrush?.Dispose();
		path.Dispose();
		// The text box is the front face; a 200 by 100 shape with a depth of 12.5 gives 175 by 75.
		RectangleF textRect = new RectangleF(innerTopLeft.X, innerTopLeft.Y, innerTopRight.X - innerTopLeft.X, innerBottomLeft.Y - innerTopLeft.Y);
		base.DrawText(textRect);
		Canvas.RestoreState(graphicsState);
	}
}
