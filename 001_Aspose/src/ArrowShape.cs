/// <summary>
/// Draws a U-turn arrow: an arched band across the top, a stem down the left, and a downward
/// arrowhead under the right end. The constructor applies any flip to the canvas transform, and
/// BuildPath turns fixed fractions of the given rectangle into one closed outline.
/// </summary>
internal sealed class ArrowShape : ShapeBase
{
    internal ArrowShape(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer) : base(context, offsetX, offsetY, (ShapeObject)renderer)
    {
        // Each flip restores the canvas, then multiplies by a mirror matrix mapping the bounds
        // onto themselves. Mode 2 sends y to height - y (10 becomes 90 in a 100-high box), mode 4
        // sends x to width - x, and mode 3 does both. Mode 1, or any other value, leaves the
        // transform unchanged.
        switch (RenderContext2.FlipMode)
        {
            case 2:
                float m11f = 1f;
                float m12f = 0;
                float m21f = 0;
                float m22f = -1f;
                float dyf = 0;
                System.Drawing.RectangleF bounds;
                bounds = RenderContext2.GetBounds();
                System.Drawing.Drawing2D.Matrix flipVertical = new System.Drawing.Drawing2D.Matrix(m11f, m12f, m21f, m22f, dyf, bounds.Height);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(flipVertical);
                return;
            case 3:
                float m11d = -1f;
                float m12d = 0;
                float m21d = 0;
                float m22d = -1f;
                bounds = RenderContext2.GetBounds();
                float dxd = bounds.Width;
                bounds = RenderContext2.GetBounds();
                System.Drawing.Drawing2D.Matrix flipBoth = new System.Drawing.Drawing2D.Matrix(m11d, m12d, m21d, m22d, dxd, bounds.Height);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(flipBoth);
                return;
            case 4:
                float m11 = -1f;
                float m12 = 0;
                float m21 = 0;
                float m22 = 1f;
                bounds = RenderContext2.GetBounds();
                float dx = bounds.Width;
                System.Drawing.Drawing2D.Matrix flipHorizontal = new System.Drawing.Drawing2D.Matrix(m11, m12, m21, m22, dx, 0f);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(flipHorizontal);
                return;
            case 1:
                return;
        }
    }

    internal override System.Drawing.Drawing2D.GraphicsPath BuildPath(System.Drawing.RectangleF c)
    {
        float left = c.X;
        float top = c.Y;
        float width = c.Width;
        float height = c.Height;
        float stem = width * 0.28f;
        float innerTop = height * 0.26f;
        float headHalf = width * 0.28f;
        float headHeight = height * 0.28f;
        float radiusX = width * 0.4f;
        float radiusY = height * 0.36f;
        float tipY = height * 0.66f;
        // When headHalf is 0 the head would collapse, so the stem falls back to a quarter of the
        // right handle's width and the head height to 0.
        if (headHalf == 0)
        {
            stem = RenderContext2.GetRightHandle().GetWidth() / 4f;
            headHeight = 0;
        }

        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // offset centres the right stem under the head. For a 100 by 100 box at the origin: stem
        // 28, offset 14, arcRight 46, right stem from x 58 to 86, head base from x 44 to 100 at y
        // 38, and tip at (72, 66).
        float offset = headHalf - stem / 2;
        float arcRight = left + (width - radiusX - offset);
        float innerRadiusX = radiusX - stem;
        float innerRadiusY = radiusY - innerTop;
        path.AddArc(left, top, radiusX * 2f, radiusY * 2f, 180f, 90f);
        path.AddLine(left + radiusX, top, arcRight, top);
        path.AddArc(arcRight - radiusX, top, 2f * radiusX, 2f * radiusY, 270f, 90f);
        path.AddLine(left + (width - offset), top + radiusY, left + (width - offset), top + (tipY - headHeight));
        path.AddLine(left + (width - offset), top + (tipY - headHeight), left + width, top + (tipY - headHeight));
        path.AddLine(left + width, top + (tipY - headHeight), left + (width - headHalf), top + tipY);
        path.AddLine(left + (width - headHalf), top + tipY, left + width - 2f * headHalf, top + (tipY - headHeight));
        path.AddLine(left + width - 2f * headHalf, top + (tipY - headHeight), left + (width - 2f * headHalf) + offset, top + (tipY - headHeight));
        // The inner arcs use negative sweeps to run back leftward along the band's underside, with
        // radii reduced by the stem width and the band thickness.
        path.AddArc(arcRight - innerRadiusX, top + innerTop, 2f * innerRadiusX, 2f * innerRadiusY, 0f, -90f);
        path.AddArc(left + stem, top + innerTop, 2f * innerRadiusX, 2f * innerRadiusY, 270f, -90f);
        path.AddLine(left + stem, top + radiusY, left + stem, top + height);
        path.AddLine(left + stem, top + height, left, top + height);
        path.AddLine(left, top + height, left, top + radiusY);
        path.CloseFigure();
        return path;
    }
}
