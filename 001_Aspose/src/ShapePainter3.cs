/*
 * Paints the paths from ShapeGeometry.BuildRibbonPaths with System.Drawing. The constructor
 * applies any flip as a transform on the canvas. Render then fills and outlines the paths and lays
 * text inside the bounds of the first path from the last pass that ran.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapePainter3 : ShapeBase
{
	internal ShapePainter3(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
		// Mode 2 flips vertically, 3 flips both ways, 4 flips horizontally, and 1 or any other
		// value leaves the canvas as it is. For example, with mode 2 and height 100, y = 10 maps
		// to -10 + 100 = 90.
		switch (Shape.FlipMode)
		{
		case 2:
		{
			Matrix matrix = new Matrix(1f, 0f, 0f, -1f, 0f, Shape.GetBounds().Height);
			Canvas.Restore();
			Canvas.MultiplyTransform(matrix);
			break;
		}
		case 3:
		{
			Matrix matrix = new Matrix(-1f, 0f, 0f, -1f, Shape.GetBounds().Width, Shape.GetBounds().Height);
			Canvas.Restore();
			Canvas.MultiplyTransform(matrix);
			break;
		}
		case 4:
		{
			Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, Shape.GetBounds().Width, 0f);
			Canvas.Restore();
			Canvas.MultiplyTransform(matrix);
			break;
		}
		case 1:
			break;
		}
	}

	internal override void Render()
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(Shape.GetRectangle());
		Brush brush = ShapeGeometry.CreateFillBrush(Shape.GetLeftHandle(), graphicsPath);
		Brush brush2 = ShapeGeometry.CreateFallbackBrush(Shape.GetLeftHandle(), graphicsPath);
		GraphicsState graphicsState = Canvas.Save();
		Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		LinePen pen = ShapeGeometry.CreatePen(Shape.GetRightHandle());
		RectangleF rectangleF = Shape.GetRectangle();
		if (!Shape.GetLeftHandle().IsNoFill())
		{
			GraphicsPath[] array = ShapeGeometry.BuildRibbonPaths(Shape, true);
			// Paths 1 to 3 take the main fill brush and paths 4 and 5 the fallback brush; path 0
			// only supplies bounds for the text.
			for (int i = 1; i < 4; i++)
			{
				Canvas.FillPath(brush, array[i]);
			}
			Canvas.FillPath(brush2, array[4]);
			Canvas.FillPath(brush2, array[5]);
			rectangleF = array[0].GetBounds();
		}
		if (!Shape.GetRightHandle().IsNoLine())
		{
			GraphicsPath[] array = ShapeGeometry.BuildRibbonPaths(Shape, false);
			int num = array.Length;
			for (int i = 1; i < num; i++)
			{
				Canvas.DrawPath(pen, array[i]);
			}
			// When an outline is drawn, its path 0 bounds replace those from the fill pass. With
			// neither pass, the text uses the plain shape rectangle.
			rectangleF = array[0].GetBounds();
		}
		RenderText(rectangleF);
		// Restoring after the text keeps the antialiasing setting from reaching later drawing on
		// this canvas.
		Canvas.RestoreState(graphicsState);
		if (brush != null)
		{
			brush.Dispose();
		}
		if (brush2 != null)
		{
			brush2.Dispose();
		}
		graphicsPath.Dispose();
	}
}
