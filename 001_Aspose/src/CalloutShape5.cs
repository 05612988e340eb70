/// <summary>
/// Builds the outline of a callout shape: a rectangle plus, unless bucp is set, a two-segment
/// leader line from a start point through an elbow to a tip. The three points come from the current
/// frame's adjustment list when it has at least six entries, and from built-in defaults otherwise.
/// Each is divided by ShapeScale and multiplied by the render width or height. CreatePath stores
/// the rectangle in bounds, and ApplyMirror later mirrors and passes on that rectangle, so
/// CreatePath must run first.
/// </summary>
internal sealed class CalloutShape5 : ShapeBase
{
    /// <summary>
    /// Holds the rectangle last passed to CreatePath. It stays empty until a path has been built,
    /// and ApplyMirror reads it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Drawing.RectangleF bounds;

    internal CalloutShape5(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options) : base(context, offsetX, offsetY, (ShapeObject)options)
    {
    }

    internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF rect)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        float left = rect.X;
        float top = rect.Y;
        float elbowX, elbowY, startX, startY;
        float width, height, tipX, tipY;
        width = rect.Width;
        height = rect.Height;
        tipX = 0f;
        tipY = 0f;
        startX = 0f;
        startY = 0f;
        elbowX = 0f;
        elbowY = 0f;
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().buyr.Count > 5)
            {
                // The adjustment list holds y values at even indices and x values at odd ones; at
                // least six entries are needed before any is read.
                tipX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[5]) / ShapeScale * RenderContext2.GetWidth();
                tipY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[4]) / ShapeScale * RenderContext2.GetHeight();
                startX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
                startY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
                elbowX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
                elbowY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
            }
            else
            {
                // These defaults apply when the frame has fewer than six adjustments. They match
                // the no-frame branch below, so change both together.
                tipX = -46667f / ShapeScale * RenderContext2.GetWidth();
                tipY = 112500f / ShapeScale * RenderContext2.GetHeight();
                startX = -8333f / ShapeScale * RenderContext2.GetWidth();
                startY = 18750f / ShapeScale * RenderContext2.GetHeight();
                elbowX = -16667f / ShapeScale * RenderContext2.GetWidth();
                elbowY = 18750f / ShapeScale * RenderContext2.GetHeight();
            }
        }
        else
        {
            tipX = -46667f / ShapeScale * RenderContext2.GetWidth();
            tipY = 112500f / ShapeScale * RenderContext2.GetHeight();
            startX = -8333f / ShapeScale * RenderContext2.GetWidth();
            startY = 18750f / ShapeScale * RenderContext2.GetHeight();
            elbowX = -16667f / ShapeScale * RenderContext2.GetWidth();
            elbowY = 18750f / ShapeScale * RenderContext2.GetHeight();
        }
        bounds = new System.Drawing.RectangleF(left, top, width, height);
        path.AddRectangle(bounds);
        if (!bucp)
        {
            // StartFigure keeps the leader as its own open figure, so it is not joined to the
            // rectangle's outline.
            path.StartFigure();
            // The points are offsets from the rectangle's top-left corner, and the leader runs
            // start to elbow, then elbow to tip.
            path.AddLine(left + startX, top + startY, left + elbowX, top + elbowY);
            path.AddLine(left + elbowX, top + elbowY, left + tipX, top + tipY);
        }
        return path;
    }

    internal override void ApplyMirror()
    {
        float centerX = bounds.X + bounds.Width / 2f;
        int flip = RenderContext2.xau;
        // Only flip values 2 and 4 mirror. The matrix maps x to 2*centerX - x: with bounds X 10
        // and width 20 the center is 20, so x 12 becomes 28.
        if (flip == 2 || flip == 4)
        {
            System.Drawing.Drawing2D.Matrix mirror = new System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, 1f, centerX * 2f, 0f);
            GraphicsCanvas.MultiplyTransform(mirror);
        }
        // lyf receives the bounds whether or not a mirror was applied.
        base.lyf(bounds);
    }
}
