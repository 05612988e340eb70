/// <summary>
/// Drawing state with opacities and global alpha starting at 1, tolerance at 10, and width, dash
/// offset, miter limit, cap, join and blend mode at zero.
/// </summary>
internal sealed class RenderState4
{
    private TransformMatrix4 clipPath = new TransformMatrix4();

    private EncodingMode fillPaint = EncodingMode.GetLow();

    private EncodingMode strokePaint = EncodingMode.GetLow();

    private ColorValue9 fillRule = ColorValue9.Black;

    private ColorValue9 strokeRule = ColorValue9.Black;

    private float fillOpacity = 1f;

    private float strokeOpacity = 1f;

    private float strokeWidth;

    private FontBase2 dashPattern;

    private float dashOffset;

    private int lineCap;

    private float miterLimit;

    private float globalAlpha = 1f;

    private int joinStyle;

    private int blendMode;

    private float tolerance = 10f;

    internal RenderState4()
    {
    }

    /// <summary>
    /// Shallow copy except the clip path, which is cloned so changes to the copy's clip do not
    /// reach this state. Paints, rules and the dash pattern stay shared.
    /// </summary>
    internal RenderState4 Clone()
    {
        var copy = (RenderState4)MemberwiseClone();
        copy.clipPath = clipPath.Clone();
        return copy;
    }

    internal TransformMatrix4 GetClipPath()
    {
        return clipPath;
    }

    /// <summary>
    /// Stores the given object itself; Clone is what keeps copies apart.
    /// </summary>
    internal void SetClipPath(TransformMatrix4 value)
    {
        clipPath = value;
    }

    internal EncodingMode GetFillPaint()
    {
        return fillPaint;
    }

    internal void SetFillPaint(EncodingMode value)
    {
        fillPaint = value;
    }

    internal EncodingMode GetStrokePaint()
    {
        return strokePaint;
    }

    internal void SetStrokePaint(EncodingMode value)
    {
        strokePaint = value;
    }

    internal ColorValue9 GetFillRule()
    {
        return fillRule;
    }

    internal void SetFillRule(ColorValue9 value)
    {
        fillRule = value;
    }

    internal float GetFillOpacity()
    {
        return fillOpacity;
    }

    internal void SetFillOpacity(float value)
    {
        fillOpacity = value;
    }

    internal float GetStrokeOpacity()
    {
        return strokeOpacity;
    }

    internal void SetStrokeOpacity(float value)
    {
        strokeOpacity = value;
    }

    internal ColorValue9 GetStrokeRule()
    {
        return strokeRule;
    }

    internal void SetStrokeRule(ColorValue9 value)
    {
        strokeRule = value;
    }

    internal float GetStrokeWidth()
    {
        return strokeWidth;
    }

    internal void SetStrokeWidth(float value)
    {
        strokeWidth = value;
    }

    internal FontBase2 GetDashPattern()
    {
        return dashPattern;
    }

    internal void SetDashPattern(FontBase2 value)
    {
        dashPattern = value;
    }

    internal float GetDashOffset()
    {
        return dashOffset;
    }

    internal void SetDashOffset(float value)
    {
        dashOffset = value;
    }

    internal int GetLineCap()
    {
        return lineCap;
    }

    internal void SetLineCap(int value)
    {
        lineCap = value;
    }

    internal float GetMiterLimit()
    {
        return miterLimit;
    }

    internal void SetMiterLimit(float value)
    {
        miterLimit = value;
    }

    internal float GetGlobalAlpha()
    {
        return globalAlpha;
    }

    internal void SetGlobalAlpha(float value)
    {
        globalAlpha = value;
    }

    internal int GetJoinStyle()
    {
        return joinStyle;
    }

    internal void SetJoinStyle(int value)
    {
        joinStyle = value;
    }

    internal int GetBlendMode()
    {
        return blendMode;
    }

    internal void SetBlendMode(int value)
    {
        blendMode = value;
    }

    internal float GetTolerance()
    {
        return tolerance;
    }

    internal void SetTolerance(float value)
    {
        tolerance = value;
    }
}
