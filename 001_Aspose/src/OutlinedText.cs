/*
 * Draws text as a vector path with a layered outline and a fill, and also measures that path.
 * ApplyColorStyle or ApplyBrushStyle sets the fill mode, outline color, outline step count and
 * shadow transform that the DrawString overloads read, and drawing relies on one of them having
 * run. Drawing strokes the path once per step with round-joined pens of widths 1 to OutlineSteps,
 * then fills it on top; the point overload first fills a transformed copy. The measuring overloads
 * return false whenever a MeasureHelper call fails.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class OutlinedText : ITextDrawer
{
    /// <summary>
    /// UseSolidFill picks FillColor when true and FillBrush when false, each time a fill is drawn.
    /// </summary>
    protected Color FillColor;

    protected Color OutlineColor;

    protected int OutlineSteps;

    protected Brush FillBrush;

    protected bool UseSolidFill;

    /// <summary>
    /// The six shear, scale and offset values build the matrix for the extra fill in the
    /// point-origin drawing overload.
    /// </summary>
    private float shearX;

    private float shearY;

    private float scaleX;

    private float scaleY;

    private float offsetX;

    private float offsetY;

    public float ShearX()
    {
        return this.shearX;
    }

    public void ShearX(float value)
    {
        this.shearX = value;
    }

    public float ShearY()
    {
        return this.shearY;
    }

    public void ShearY(float value)
    {
        this.shearY = value;
    }

    public float ScaleX()
    {
        return this.scaleX;
    }

    public void ScaleX(float value)
    {
        this.scaleX = value;
    }

    public float ScaleY()
    {
        return this.scaleY;
    }

    public void ScaleY(float value)
    {
        this.scaleY = value;
    }

    public float OffsetX()
    {
        return this.offsetX;
    }

    public void OffsetX(float value)
    {
        this.offsetX = value;
    }

    public float OffsetY()
    {
        return this.offsetY;
    }

    public void OffsetY(float value)
    {
        this.offsetY = value;
    }

    /// <summary>
    /// Selects solid fill and fixed transform values: a shear of -1.5 along x, half vertical scale
    /// and an offset of 130, 88. ApplyBrushStyle sets the same values except for an offset of 50,
    /// 40.
    /// </summary>
    public void ApplyColorStyle(Color fillColor, Color outlineColor, int outlineSteps)
    {
        this.FillColor = fillColor;
        this.UseSolidFill = true;
        this.OutlineColor = outlineColor;
        this.OutlineSteps = outlineSteps;
        this.shearX = (float)-1.5;
        this.shearY = 0f;
        this.scaleX = 1f;
        this.scaleY = (float)0.5;
        this.offsetX = 130f;
        this.offsetY = 88f;
    }

    public void ApplyBrushStyle(Brush fillBrush, Color outlineColor, int outlineSteps)
    {
        this.FillBrush = fillBrush;
        this.UseSolidFill = false;
        this.OutlineColor = outlineColor;
        this.OutlineSteps = outlineSteps;
        this.shearX = (float)-1.5;
        this.shearY = 0f;
        this.scaleX = 1f;
        this.scaleY = (float)0.5;
        this.offsetX = 50f;
        this.offsetY = 40f;
    }

    public bool DrawString(RenderContext context, FontFamily family, FontStyle style, int size, string text, Point origin, StringFormat format)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddString(text, family, (int)style, (float)size, origin, format);
        // The matrix combines the shear, scale and offset values. It applies only between Save and
        // RestoreState, so only the first fill is transformed, and the outlines and main fill use
        // the context's earlier transform.
        Matrix matrix = new Matrix();
        matrix.Shear(this.shearX, this.shearY);
        matrix.Scale(this.scaleX, this.scaleY);
        matrix.Translate(this.offsetX, this.offsetY);
        
        {
            GraphicsState state = context.Save();
            context.MultiplyTransform(matrix);
            
            if(this.UseSolidFill)
            {
                SolidBrush brush = new SolidBrush(this.FillColor);
                context.FillPath(brush, graphicsPath);
                brush.Dispose();
            }
            else
            {
                context.FillPath(this.FillBrush, graphicsPath);
            }
            
            context.RestoreState(state);
        }
        matrix.Dispose();

        // Widths grow by one unit per step, so OutlineSteps 3 strokes with widths 1, 2 and 3; zero
        // or less draws no outline.
        int n;
        LinePen pen;
        for (n = 1; n <= this.OutlineSteps; n++)
        {
            pen = new LinePen(this.OutlineColor, (float)n);
            pen.SetLineJoin(LineJoin.Round);
            context.DrawPath(pen, graphicsPath);
            pen.Dispose();
        }

        // The fill comes after the strokes, so it covers their inner half and leaves only the
        // outer rim visible.
        if (this.UseSolidFill)
        {
            SolidBrush brush2 = new SolidBrush(this.FillColor);
            context.FillPath(brush2, graphicsPath);
            brush2.Dispose();
        }
        else
        {
            context.FillPath(this.FillBrush, graphicsPath);
        }
        graphicsPath.Dispose();
        
        return true;
    }

    /// <summary>
    /// Runs the same outline-then-fill sequence laid out in a rectangle, without the transformed
    /// copy.
    /// </summary>
    public bool DrawString(RenderContext context, FontFamily family, FontStyle style, int size, string text, Rectangle layout, StringFormat format)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddString(text, family, (int)style, (float)size, layout, format);
        for (int n = 1; n <= this.OutlineSteps; n++)
        {
            LinePen pen = new LinePen(this.OutlineColor, (float)n);
            pen.SetLineJoin(LineJoin.Round);
            context.DrawPath(pen, graphicsPath);
            pen.Dispose();
        }

        if (this.UseSolidFill)
        {
            SolidBrush brush = new SolidBrush(this.FillColor);
            context.FillPath(brush, graphicsPath);
            brush.Dispose();
        }
        else
        {
            context.FillPath(this.FillBrush, graphicsPath);
        }
        graphicsPath.Dispose();

        return true;
    }

    /// <summary>
    /// Seeds width and height with the origin coordinates and lets TryGetPathBoundsFromMax update
    /// them from the path. It then adds OutlineSteps converted to pixels by TryConvertToPixels;
    /// nothing is drawn.
    /// </summary>
    public bool DrawString(RenderContext context, FontFamily family, FontStyle style, int size, string text, Point origin, StringFormat format, ref float width, ref float height)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddString(text, family, (int)style, (float)size, origin, format);
        width = (float)origin.X;
        height = (float)origin.Y;
        if (!MeasureHelper.TryGetPathBoundsFromMax(context, graphicsPath, ref width, ref height))
        {
            return false;
        }

        float extraX = 0f;
        float extraY = 0f;
        if (!MeasureHelper.TryConvertToPixels(context, (float)this.OutlineSteps, 0f, ref extraX, ref extraY))
        {
            return false;
        }

        width += extraX;
        height += extraX;
        return true;
    }

    /// <summary>
    /// Seeds width and height from the layout size instead of the origin; otherwise it measures as
    /// the point overload does.
    /// </summary>
    public bool DrawString(RenderContext context, FontFamily family, FontStyle style, int size, string text, Rectangle layout, StringFormat format, ref float width, ref float height)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddString(text, family, (int)style, (float)size, layout, format);
        width = (float)layout.Width;
        height = (float)layout.Height;
        if (!MeasureHelper.TryGetPathBoundsFromMax(context, graphicsPath, ref width, ref height))
        {
            return false;
        }

        float extraX = 0f;
        float extraY = 0f;
        if (!MeasureHelper.TryConvertToPixels(context, (float)this.OutlineSteps, 0f, ref extraX, ref extraY))
        {
            return false;
        }

        width += extraX;
        height += extraX;
        return true;
    }
}
