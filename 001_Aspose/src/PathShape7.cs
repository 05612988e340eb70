/// <summary>
/// Draws a custom shape whose geometry is a single move-to followed by a line-to. BuildPaths places
/// that geometry in a rectangle the size of the context's rectangle. Render strokes each resulting
/// path with a pen from the context's right handle, working inside a saved graphics state, and then
/// draws the base outline.
/// </summary>
internal sealed class PathShape7 : ShapeBase
{
    internal PathShape7(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, options)
    {
    }
    internal System.Drawing.Drawing2D.GraphicsPath[] BuildPaths()
    {
        // The MoveTo and LineTo share the four listed references two each, so the geometry is one
        // straight segment.
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[0], new ColorStop[]
        {
            new ColorStop(StringTable.xjd(-300962492), 0, -27273042329601L, 1L, 4L, true),
            new ColorStop(StringTable.xjd(-300965064), 0, -27273042329601L, 3L, 4L, true)
        }, new ShapePath3[]
        {
            new ShapePath3(-27273042329608L, -27273042329609L, -27273042329612L),
            new ShapePath3(-27273042329610L, -27273042329611L, -27273042329613L)
        }, null, new PathDefinition[]
        {
            new PathDefinition(new FormulaOperator[]
            {
                FormulaOperator.MoveTo,
                FormulaOperator.LineTo
            }, new long[]
            {
                -27273042329608L,
                -27273042329609L,
                -27273042329610L,
                -27273042329611L
            }, 0L, 0L, ArcDirection.Clockwise, true, true)
        }, null, null);
        geometry.SetKind(CustomKind.Custom);
        float num = 0f;
        float num2 = 0f;
        // When xax is false, the origin is the negated content-bounds corner; for example, bounds
        // at (10, 20) give an origin of (-10, -20). Otherwise the stored offsets bucl and bucm are
        // used.
        if (!this.buci.xax)
        {
            num = -this.buci.GetContentBounds().X;
            num2 = -this.buci.GetContentBounds().Y;
        }
        else
        {
            num = this.bucl;
            num2 = this.bucm;
        }
        float width = this.buci.GetRectangle().Width;
        float height = this.buci.GetRectangle().Height;
        System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF(num, num2, width, height);
        // GetPaths receives only the rectangle's position and size; Render repeats the same origin
        // rule.
        return geometry.GetPaths(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }
    internal override void Render()
    {
        System.Drawing.Drawing2D.GraphicsPath[] array = this.BuildPaths();
        int num = array.Length;
        // With no paths, nothing is drawn and the graphics state is left untouched.
        if (num > 0)
        {
            // The state is saved before anti-aliasing is switched on and restored at the end, so
            // these settings do not carry over to later drawing.
            System.Drawing.Drawing2D.GraphicsState graphicsState = this.buce.Save();
            this.buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            float num2 = 0f;
            float num3 = 0f;
            if (!this.buci.xax)
            {
                num2 = -this.buci.GetContentBounds().X;
                num3 = -this.buci.GetContentBounds().Y;
            }
            else
            {
                num2 = this.bucl;
                num3 = this.bucm;
            }
            float width = this.buci.GetRectangle().Width;
            float height = this.buci.GetRectangle().Height;
            System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF(num2, num3, width, height);
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath.AddRectangle(rectangle);
            // The fill brush is built over the full rectangle, and the temporary path is disposed
            // right afterwards.
            ShapeGeometry.CreateFillBrush(this.buci.GetLeftHandle(), graphicsPath);
            graphicsPath.Dispose();
            LinePen pen = ShapeGeometry.CreatePen(this.buci.GetRightHandle());
            for (int i = 0; i < num; i++)
            {
                // A path is stroked only when bera() on the right handle returns false.
                if (!this.buci.GetRightHandle().bera())
                {
                    this.buce.DrawPath(pen, array[i]);
                }
            }
            base.DrawOutline();
            this.buce.RestoreState(graphicsState);
        }
    }
}
