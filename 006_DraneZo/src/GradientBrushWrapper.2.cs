/*
 * Wraps a linear or path gradient brush together with a wrap mode and a bounds rectangle, so those
 * settings travel with the brush and are copied by Clone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GradientBrushWrapper : Brush
{
    public GradientBrushWrapper(Brush brush)
    {
        // Any other brush type, and null, fails both type tests and throws ArgumentException.
        bool flag = !(brush is LinearGradientBrush);
        if (flag)
        {
            bool flag2 = !(brush is PathGradientBrush);
            if (flag2)
            {
                throw new ArgumentException(StringTable5.Lookup(-845043414));
            }
        }
        this.innerBrush = brush;
    }
    public System.Drawing.Drawing2D.WrapMode GetWrapMode()
    {
        return this.wrapMode;
    }
    public void SetWrapMode(System.Drawing.Drawing2D.WrapMode value)
    {
        this.wrapMode = value;
    }
    public Brush GetBrush()
    {
        return this.innerBrush;
    }
    public RectangleF GetBounds()
    {
        return this.bounds;
    }
    public void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }
    /// <summary>
    /// The clone owns its own copy of the inner brush and keeps the wrap mode and the bounds.
    /// </summary>
    public override object Clone()
    {
        GradientBrushWrapper clone = new GradientBrushWrapper((Brush)this.innerBrush.Clone());
        clone.SetWrapMode(this.wrapMode);
        clone.SetBounds(this.bounds);
        return clone;
    }
    /// <summary>
    /// Disposes only the inner brush; the wrapper keeps its reference, so GetBrush still returns
    /// the disposed object.
    /// </summary>
    public void ReleaseInnerBrush()
    {
        this.innerBrush.Dispose();
    }


    private Brush innerBrush;


    private RectangleF bounds;

    /// <summary>
    /// Stays Clamp until SetWrapMode is called.
    /// </summary>
    private System.Drawing.Drawing2D.WrapMode wrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
}
