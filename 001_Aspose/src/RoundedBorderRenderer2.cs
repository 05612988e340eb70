/// <summary>
/// Paints a shape whose left and right sides are each a brace of four arcs. Each brace sits one
/// radius inside the bounding box and reaches its edge at mid-height. The radius is the first
/// adjust value, or 8333 when there is none or no frame, times the shorter side divided by
/// ShapeScale. The fill is one closed figure, so straight top and bottom edges join the braces. The
/// outline draws each brace as its own open figure, which leaves those edges unstroked. The fill
/// runs only when the left handle is not None, the outline only when the right handle is not None,
/// and text is painted last.
/// </summary>
internal sealed class RoundedBorderRenderer2 : ShapeBase {
    internal RoundedBorderRenderer2(RenderContext canvas, float x, float y, ShapeOptions2 shape) : base(canvas, x, y, shape) {
    }
    internal override void Paint() {
        float radius, left, top, height;
        System.Drawing.Drawing2D.GraphicsPath outline;
        float width;
        System.Drawing.Drawing2D.GraphicsPath fill;
        float adjust = 0f;
        left = RenderContext2.GetLeft();
        top = RenderContext2.GetTop();
        System.Drawing.RectangleF bounds = RenderContext2.GetRectangle();
        width = bounds.Width;
        bounds = RenderContext2.GetRectangle();
        height = bounds.Height;
        // The pen is built from the right handle even when no outline is drawn, and it is disposed
        // only after PaintText.
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        if (RenderContext2.GetFrame() != null) {
            if (RenderContext2.GetFrame().AdjustValues.Count > 0) {
                adjust = System.Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]);
            } else {
                adjust = 8333f;
            }
        } else {
            adjust = 8333f;
        }
        // Example: a 60 by 120 box uses the width of 60, so the radius is adjust * 60 /
        // ShapeScale, and each arc's bounding square is twice that.
        radius = adjust * (width > height ? height : width) / ShapeScale;
        if (!RenderContext2.GetLeftHandle().IsNone()) {
            fill = new System.Drawing.Drawing2D.GraphicsPath();
            // The arcs go from the top-right corner down the right brace to the bottom-right
            // corner, then from the bottom-left corner up the left brace to the top-left.
            // GraphicsPath joins consecutive arcs within a figure with straight lines.
            fill.AddArc(left + width - 3f * radius, top, 2f * radius, 2f * radius, 270f, 90f);
            fill.AddArc(left + width - radius, top + height / 2f - 2f * radius, 2f * radius, 2f * radius, 180f, -90f);
            fill.AddArc(left + width - radius, top + height / 2f, 2f * radius, 2f * radius, 270f, -90f);
            fill.AddArc(left + width - 3f * radius, top + height - 2f * radius, 2f * radius, 2f * radius, 0f, 90f);
            fill.AddArc(left + radius, top + height - 2f * radius, 2f * radius, 2f * radius, 90f, 90f);
            fill.AddArc(left - radius, top + height / 2f, 2f * radius, 2f * radius, 0f, -90f);
            fill.AddArc(left - radius, top + height / 2f - 2f * radius, 2f * radius, 2f * radius, 90f, -90f);
            fill.AddArc(left + radius, top, 2f * radius, 2f * radius, 180f, 90f);
            fill.CloseFigure();
            System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), fill);
            GraphicsCanvas.FillPath(brush, fill);
            brush.Dispose();
            fill.Dispose();
        }
        if (!RenderContext2.GetRightHandle().IsNone()) {
            outline = new System.Drawing.Drawing2D.GraphicsPath();
            outline.StartFigure();
            outline.AddArc(left + width - 3f * radius, top, 2f * radius, 2f * radius, 270f, 90f);
            outline.AddArc(left + width - radius, top + height / 2f - 2f * radius, 2f * radius, 2f * radius, 180f, -90f);
            outline.AddArc(left + width - radius, top + height / 2f, 2f * radius, 2f * radius, 270f, -90f);
            outline.AddArc(left + width - 3f * radius, top + height - 2f * radius, 2f * radius, 2f * radius, 0f, 90f);
            // A new figure here means no segment links the right brace to the left one. Without
            // CloseFigure, the top edge stays open as well.
            outline.StartFigure();
            outline.AddArc(left + radius, top + height - 2f * radius, 2f * radius, 2f * radius, 90f, 90f);
            outline.AddArc(left - radius, top + height / 2f, 2f * radius, 2f * radius, 0f, -90f);
            outline.AddArc(left - radius, top + height / 2f - 2f * radius, 2f * radius, 2f * radius, 90f, -90f);
            outline.AddArc(left + radius, top, 2f * radius, 2f * radius, 180f, 90f);
            outline.StartFigure();
            GraphicsCanvas.DrawPath(pen, outline);
            outline.Dispose();
        }
        base.PaintText();
        pen.Dispose();
    }
}
