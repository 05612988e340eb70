/*
 * Holds one set of drawing attributes behind get/set pairs: colors, arrow kinds, a fill transform,
 * scale, rotation, width, thickness, dash, repeat and miter settings. Clone uses MemberwiseClone,
 * so fields of reference type are shared between copy and original, except the fill-style
 * transform, which is replaced by fillStyle.ymm().
 */
using Aspose.Diagram;

sealed class GraphicStyle
{
    /// <summary>
    /// offset, opacity, width, thickness, dash and repeat start at zero, and pattern starts null,
    /// until a setter runs.
    /// </summary>
    private float offset;
    private FontBase pattern;
    private float opacity;
    private int width;
    private float thickness;
    /// <summary>
    /// rotation, scaleX and scaleY start at 1 rather than 0, and miterLimit starts at 10.
    /// </summary>
    private float rotation = 1f;
    private int dash;
    private int repeat;
    private float miterLimit = 10f;
    private TransformMatrix fillStyle = new TransformMatrix();
    /// <summary>
    /// Both arrow ends start from ObjectKindInfo.GetPrimary(); stroke and fill colors both start
    /// black.
    /// </summary>
    private ObjectKindInfo startArrow = ObjectKindInfo.GetPrimary();
    private ObjectKindInfo endArrow = ObjectKindInfo.GetPrimary();
    private ArgbColor strokeColor = ArgbColor.Black;
    private ArgbColor fillColor = ArgbColor.Black;
    private float scaleX = 1f;
    private float scaleY = 1f;
    
    internal GraphicStyle()
    {
    }
    internal GraphicStyle Clone()
    {
        GraphicStyle copy = (GraphicStyle) MemberwiseClone();
        // Only this field is reassigned after the shallow copy, so the copy holds whatever ymm()
        // returns while every other field keeps the copied value.
        copy.fillStyle = fillStyle.ymm();
        return copy;
    }
    internal TransformMatrix GetFillStyle()
    {
        return fillStyle;
    }
    internal void SetFillStyle(TransformMatrix value)
    {
        // Stores the given value as is; Clone is the only place that makes a separate transform.
        fillStyle = value;
    }
    internal ObjectKindInfo GetStartArrow()
    {
        return this.startArrow;
    }
    internal void SetStartArrow(ObjectKindInfo value)
    {
        this.startArrow = value;
    }
    internal ObjectKindInfo GetEndArrow()
    {
        return this.endArrow;
    }
    internal void SetEndArrow(ObjectKindInfo value)
    {
        this.endArrow = value;
    }
    internal ArgbColor GetStrokeColor()
    {
        return this.strokeColor;
    }
    internal void SetStrokeColor(ArgbColor value)
    {
        this.strokeColor = value;
    }
    internal float GetScaleX()
    {
        return this.scaleX;
    }
    internal void SetScaleX(float value)
    {
        this.scaleX = value;
    }
    internal float GetScaleY()
    {
        return this.scaleY;
    }
    internal void SetScaleY(float value)
    {
        this.scaleY = value;
    }
    internal ArgbColor GetFillColor()
    {
        return this.fillColor;
    }
    internal void SetFillColor(ArgbColor value)
    {
        this.fillColor = value;
    }
    internal float GetOffset()
    {
        return this.offset;
    }
    internal void SetOffset(float value)
    {
        this.offset = value;
    }
    internal FontBase GetPattern()
    {
        return this.pattern;
    }
    internal void SetPattern(FontBase value)
    {
        this.pattern = value;
    }
    internal float GetOpacity()
    {
        return this.opacity;
    }
    internal void SetOpacity(float value)
    {
        this.opacity = value;
    }
    internal int GetWidth()
    {
        return this.width;
    }
    internal void SetWidth(int value)
    {
        this.width = value;
    }
    internal float GetThickness()
    {
        return this.thickness;
    }
    internal void SetThickness(float value)
    {
        this.thickness = value;
    }
    internal float GetRotation()
    {
        return this.rotation;
    }
    internal void SetRotation(float value)
    {
        this.rotation = value;
    }
    internal int GetDash()
    {
        return this.dash;
    }
    internal void SetDash(int value)
    {
        this.dash = value;
    }
    internal int GetRepeat()
    {
        return this.repeat;
    }
    internal void SetRepeat(int value)
    {
        this.repeat = value;
    }
    internal float GetMiterLimit()
    {
        return this.miterLimit;
    }
    internal void SetMiterLimit(float value)
    {
        this.miterLimit = value;
    }
}
