/*
 * Renders a straight line shape inside its bounds. The constructor may flip the canvas by
 * FlipMode, anchored to the shape's bounds. Draw turns four adjustment values into line end points
 * measured from the shape's top-left corner and mirrors them across the centre when IsPrinted or
 * IsLocked2 is set. It then fills the bounding rectangle unless there is no fill, strokes the
 * line, and calls CompleteDraw.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TransformedLineShape : ShapeBase {
	internal TransformedLineShape(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options) {
		int flipMode = RenderContext2.FlipMode;
		RectangleF bounds;
		// Mode 2 mirrors y, so y becomes height - y; with height 100, a y of 10 maps to 90. Mode 3
		// mirrors both axes and mode 4 mirrors x. Any other mode leaves the canvas unchanged.
		switch (flipMode) {
		case 2:
			bounds = RenderContext2.GetBounds();
			Matrix vertical = new Matrix(1f, 0f, 0f, -1f, 0f, bounds.Height);
			// Restore comes before each MultiplyTransform, so the flip is applied to the restored
			// transform.
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(vertical);
			break;
		case 3:
			bounds = RenderContext2.GetBounds();
			float width = bounds.Width;
			bounds = RenderContext2.GetBounds();
			Matrix rotated = new Matrix(-1f, 0f, 0f, -1f, width, bounds.Height);
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(rotated);
			break;
		case 4:
			bounds = RenderContext2.GetBounds();
			Matrix horizontal = new Matrix(-1f, 0f, 0f, 1f, bounds.Width, 0f);
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(horizontal);
			break;
		}
	}

	internal override void Draw() {
		GraphicsPath linePath = new GraphicsPath();
		float left = RenderContext2.GetLeft();
		float top = RenderContext2.GetTop();
		float width = RenderContext2.GetWidth();
		float height = RenderContext2.GetHeight();
		float adjust1 = 0f;
		float adjust2 = 0f;
		float adjust3 = 0f;
		float adjust4 = 0f;
		if (RenderContext2.GetFrame() != null) {
			if (RenderContext2.GetFrame().Adjustments.Count > 3) {
				// Indices 0 and 2 scale by height (y values) and 1 and 3 by width (x values). The
				// Adjustments list is read only when it holds at least four entries.
				adjust1 = System.Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]) / ShapeScale * RenderContext2.GetHeight();
				adjust2 = System.Convert.ToSingle(RenderContext2.GetFrame().Adjustments[1]) / ShapeScale * RenderContext2.GetWidth();
				adjust3 = System.Convert.ToSingle(RenderContext2.GetFrame().Adjustments[2]) / ShapeScale * RenderContext2.GetHeight();
				adjust4 = System.Convert.ToSingle(RenderContext2.GetFrame().Adjustments[3]) / ShapeScale * RenderContext2.GetWidth();
			} else {
				// Without a frame, or with fewer than four adjustments, these fixed values are
				// used for the four adjustments.
				adjust1 = 18750f / ShapeScale * RenderContext2.GetHeight();
				adjust2 = -8333f / ShapeScale * RenderContext2.GetWidth();
				adjust3 = 112500f / ShapeScale * RenderContext2.GetHeight();
				adjust4 = -38333f / ShapeScale * RenderContext2.GetWidth();
			}
		} else {
			adjust1 = 18750f / ShapeScale * RenderContext2.GetHeight();
			adjust2 = -8333f / ShapeScale * RenderContext2.GetWidth();
			adjust3 = 112500f / ShapeScale * RenderContext2.GetHeight();
			adjust4 = -38333f / ShapeScale * RenderContext2.GetWidth();
		}
		// The start point is (adjustment 1, adjustment 0) and the end point is (adjustment 3,
		// adjustment 2), both offsets from the shape's top-left corner.
		float startX = adjust2;
		float startY = adjust1;
		float endX = adjust4;
		float endY = adjust3;
		float offsetX = 0f;
		float offsetY = 0f;
		PointF center = new PointF(RenderContext2.GetWidth() / 2f, RenderContext2.GetHeight() / 2f);
		// Each point is mirrored about the centre: with width 100 the centre x is 50, so a start x
		// of 20 becomes 80.
		if (RenderContext2.IsPrinted()) {
			float startDeltaX = center.X - startX;
			float endDeltaX = center.X - endX;
			startX = center.X + startDeltaX;
			endX = center.X + endDeltaX;
		}
		if (RenderContext2.IsLocked2()) {
			float startDeltaY = center.Y - startY;
			float endDeltaY = center.Y - endY;
			startY = center.Y + startDeltaY;
			endY = center.Y + endDeltaY;
		}
		GraphicsPath boundsPath = new GraphicsPath();
		if (RenderContext2.UseShapeBounds) {
			RectangleF rect = new RectangleF(left, top, width, height);
			boundsPath.AddRectangle(rect);
			linePath.AddLine(left + startX, top + startY, left + endX, top + endY);
		} else {
			RectangleF rect = new RectangleF(left + offsetX, top + offsetY, width, height);
			boundsPath.AddRectangle(rect);
			linePath.AddLine(left + startX + offsetX, top + startY + offsetY, left + endX + offsetX, top + endY + offsetY);
		}
		// The pen comes from the right handle and the brush from the left handle over the bounding
		// path. The fill is drawn first, so the line lies over it.
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), boundsPath);
		if (!RenderContext2.GetLeftHandle().IsNoFill()) {
			GraphicsCanvas.FillPath(brush, boundsPath);
		}
		GraphicsCanvas.DrawPath(pen, linePath);
		// The brush may be null, so it is disposed with a null check; CompleteDraw runs after the
		// paths are released.
		brush?.Dispose();
		boundsPath.Dispose();
		linePath.Dispose();
		CompleteDraw();
	}
}
