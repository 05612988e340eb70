/// <summary>
/// Draws a right-pointing block arrow that fills the shape's bounding box, with two thin vertical
/// stripes in front of its tail. Shaft thickness and head length come from the frame's adjustment
/// values divided by scale, or from 50000/scale when there is no frame or no adjustments. Stripes
/// and arrow are filled with a brush from the left handle and outlined with a pen from the right
/// handle, and each step is skipped when that handle reports no fill or no line. All drawing
/// objects are disposed before the base class draws the text.
/// </summary>
internal sealed class ArrowShapeRenderer : ShapeBase {
    internal ArrowShapeRenderer(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options) {
    }
    internal override void Render() {
        float height;
        float left = this.left;
        float top = this.top;
        float minSide;
        System.Drawing.PointF[] points;
        float inset;
        System.Drawing.RectangleF[] stripes;
        float width = shape.GetWidth();
        height = shape.GetHeight();
        float halfShaft = 0f;
        float headLength = 0f;
        minSide = System.Math.Min(width, height);
        float headStart, shaftHeight;
        System.Drawing.Brush brush;
        System.Drawing.Drawing2D.GraphicsPath arrowPath, boundsPath;
        LinePen pen;
        float firstStripeWidth, secondStripeWidth;
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(left, top, width, height);
        boundsPath = new System.Drawing.Drawing2D.GraphicsPath();
        boundsPath.AddRectangle(bounds);
        // The brush is built from a path around the whole bounding rectangle, not around the arrow
        // outline, and that one brush then fills both stripes and the arrow.
        brush = ShapeGeometry.CreateFillBrush(shape.GetLeftHandle(), boundsPath);
        pen = ShapeGeometry.CreatePen(shape.GetRightHandle());
        if (shape.GetFrame() != null) {
            if (shape.GetFrame().Adjustments.Count > 0) {
                // Adjustment 0 sets shaft thickness as a fraction of height; adjustment 1 sets
                // head length from the smaller side. A frame with a single adjustment uses the
                // default head length.
                halfShaft = height / 2f * (System.Convert.ToSingle(shape.GetFrame().Adjustments[0]) / scale);
                headLength = minSide * (shape.GetFrame().Adjustments.Count > 1 ? System.Convert.ToSingle(shape.GetFrame().Adjustments[1]) : 50000f) / scale;
            } else {
                halfShaft = height / 2f * (50000f / scale);
                headLength = minSide * (50000f / scale);
            }
        } else {
            halfShaft = height / 2f * (50000f / scale);
            headLength = minSide * (50000f / scale);
        }
        // With width 200, height 100 and both ratios at one half, halfShaft is 25 and headLength
        // is 50, so headStart is 150, inset is 25 and shaftHeight is 50.
        headStart = width - headLength;
        inset = height / 2f - halfShaft;
        shaftHeight = height - 2f * inset;
        // A zero or negative shaft ratio makes shaftHeight zero or less. Clamping it to 1 keeps
        // the stripes at least one unit tall, while the polygon below still uses the unclamped
        // inset.
        if (shaftHeight <= 0f) {
            shaftHeight = 1f;
        }
        // Stripe widths and offsets are fixed fractions of the smaller side. The stripes start at
        // the left edge and at 0.06444 of it, the shaft polygon starts at 0.15777, and all of them
        // share the shaft's vertical span.
        firstStripeWidth = 0.03333f * minSide;
        secondStripeWidth = 0.06065f * minSide;
        stripes = new System.Drawing.RectangleF[2];
        stripes[0] = new System.Drawing.RectangleF(left, top + inset, firstStripeWidth, shaftHeight);
        stripes[1] = new System.Drawing.RectangleF(left + 0.06444f * minSide, top + inset, secondStripeWidth, shaftHeight);
        points = new System.Drawing.PointF[7];
        arrowPath = new System.Drawing.Drawing2D.GraphicsPath();
        // The seven points run along the shaft top to the head, out to the head's top corner, to
        // the tip at mid-height, to the head's bottom corner, and back along the shaft bottom.
        points[0] = new System.Drawing.PointF(left + 0.15777f * minSide, top + inset);
        points[1] = new System.Drawing.PointF(left + headStart, top + inset);
        points[2] = new System.Drawing.PointF(left + headStart, top);
        points[3] = new System.Drawing.PointF(left + width, top + height / 2f);
        points[4] = new System.Drawing.PointF(left + headStart, top + height);
        points[5] = new System.Drawing.PointF(left + headStart, top + height - inset);
        points[6] = new System.Drawing.PointF(left + 0.15777f * minSide, top + height - inset);
        arrowPath.AddPolygon(points);
        if (!shape.GetLeftHandle().IsNoFill()) {
            canvas.FillRectangle(brush, stripes[0]);
            canvas.FillRectangle(brush, stripes[1]);
            canvas.FillPath(brush, arrowPath);
        }
        if (!shape.GetRightHandle().IsNoLine()) {
            canvas.DrawRectangles(pen, stripes);
            canvas.DrawPath(pen, arrowPath);
        }
        brush.Dispose();
        arrowPath.Dispose();
        boundsPath.Dispose();
        pen.Dispose();
        base.DrawText();
    }
}
