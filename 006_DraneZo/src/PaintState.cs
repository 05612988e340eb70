/// <summary>
/// Holds one set of drawing settings: clip path, fill and stroke paints, colors and opacities,
/// stroke width, dash pattern and offset, font size, fill rule, line cap and join, miter limit and
/// overall opacity. All are read and replaced through plain getters and setters. Clone makes a copy
/// for saving state that holds its own clip path object.
/// </summary>
internal sealed class PaintState
{
    private  IPathBuilder4 clipPath;

    private  Edition fillPaint = Edition.GetBasic();

    private  Edition strokePaint = Edition.GetBasic();

    private System.Drawing.Color fillColor = System.Drawing.Color.Black;

    private System.Drawing.Color strokeColor = System.Drawing.Color.Black;

    /// <summary>
    /// Opacities start at 1, and stroke width and font size at 0. A fresh state therefore paints
    /// opaque black with zero-width strokes.
    /// </summary>
    private float fillOpacity = 1.0f;

    private float strokeOpacity = 1.0f;

    private float strokeWidth;

    private float fontSize;

    private  GlyphLayoutBase  dashArray;

    /// <summary>
    /// fillRule, lineCap and lineJoin are plain ints starting at 0, interpreted only by the code
    /// that reads them.
    /// </summary>
    private int fillRule;

    private float dashOffset;

    private float opacity = 1.0f;

    private int lineCap;

    private int lineJoin;

    private float miterLimit = 10.0f;

    internal PaintState(IGraphicsFactory  factory)
    {
        // The starting clip path comes from factory.GetMatrix(), so every state needs a factory to
        // be built.
        clipPath = factory.GetMatrix();
    }

    internal  PaintState Clone()
    {
        // MemberwiseClone copies each field as is, so the copy shares the original's paint and
        // dash-array objects. Only the clip path is swapped for whatever clipPath.Clone() returns.
        PaintState copy = (PaintState)MemberwiseClone();
        copy.clipPath = clipPath.Clone();
        return  copy;
    }

    internal IPathBuilder4 GetClipPath()
    {
        return clipPath;
    }

    internal void SetClipPath(IPathBuilder4  value)
    {
        // The given object is stored directly. Clone is the only method here that gives a state a
        // different clip path object.
        clipPath = value;
    }

    internal Edition GetFillPaint()
    {
        return fillPaint;
    }

    internal void SetFillPaint(Edition  value)
    {
        fillPaint = value;
    }

    internal Edition GetStrokePaint()
    {
        return strokePaint;
    }

    internal void SetStrokePaint(Edition  value)
    {
        strokePaint = value;
    }

    internal System.Drawing.Color GetFillColor()
    {
        return fillColor;
    }

    internal void SetFillColor(System.Drawing.Color  value)
    {
        fillColor = value;
    }

    internal float GetFillOpacity()
    {
        return fillOpacity;
    }

    internal void SetFillOpacity(float  value)
    {
        fillOpacity = value;
    }

    internal float GetStrokeOpacity()
    {
        return strokeOpacity;
    }

    internal void SetStrokeOpacity(float  value)
    {
        strokeOpacity = value;
    }

    internal System.Drawing.Color GetStrokeColor()
    {
        return strokeColor;
    }

    internal void SetStrokeColor(System.Drawing.Color  value)
    {
        strokeColor = value;
    }

    internal float GetStrokeWidth()
    {
        return strokeWidth;
    }

    internal void SetStrokeWidth(float  value)
    {
        strokeWidth = value;
    }

    internal  GlyphLayoutBase  GetDashArray()
    {
        return dashArray;
    }

    internal void SetDashArray(GlyphLayoutBase  value)
    {
        dashArray = value;
    }

    internal float GetFontSize()
    {
        return fontSize;
    }

    internal void SetFontSize(float  value)
    {
        fontSize = value;
    }

    internal int GetFillRule()
    {
        return fillRule;
    }

    internal void SetFillRule(int  value)
    {
        fillRule = value;
    }

    internal float GetDashOffset()
    {
        return dashOffset;
    }

    internal void SetDashOffset(float  value)
    {
        dashOffset = value;
    }

    internal float GetOpacity()
    {
        return opacity;
    }

    internal void SetOpacity(float  value)
    {
        opacity = value;
    }

    internal int GetLineCap()
    {
        return lineCap;
    }

    internal void SetLineCap(int  value)
    {
        lineCap = value;
    }

    internal int GetLineJoin()
    {
        return lineJoin;
    }

    internal void SetLineJoin(int  value)
    {
        lineJoin = value;
    }

    internal float GetMiterLimit()
    {
        return miterLimit;
    }

    internal void SetMiterLimit(float  value)
    {
        miterLimit = value;
    }
}
