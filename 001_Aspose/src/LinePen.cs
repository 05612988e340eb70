/*
 * Wraps a System.Drawing Pen and forwards its properties to it, while keeping its own references
 * to the brush it was given and to any custom line caps. The brush constructor lets an
 * IBrushFactory build the brush the Pen actually uses, while GetBrush still returns the object
 * originally passed in. Clone copies the Pen and the caps but shares the brush. Dispose and
 * Release both dispose only the Pen.
 */
using System;
using System.Diagnostics;
using System.Runtime.Versioning;
using System.Drawing.Drawing2D;
using System.Drawing;

internal sealed class LinePen : ICloneable, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Pen pen;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    CustomLineCap customEndCap;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    CustomLineCap customStartCap;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Brush brush;

    /// <summary>
    /// This constructor is private and used by Clone, which fills the fields itself.
    /// </summary>
    LinePen()
    {
    }
    /// <summary>
    /// The colour and brush constructors that take no width use 1.0f.
    /// </summary>
    public LinePen(Color color)
        : this(color, 1.0f)
    { }
    public LinePen(Color color, float width)
    {
        pen = new Pen(color, width);
    }
    public LinePen(Brush brush)
        : this(brush, 1.0f)
    { }
    public LinePen(Brush brush, float width)
    {
        // An IBrushFactory supplies the Pen's brush, but SetBrush stores the original argument, so
        // GetBrush and GetPenBrush can return different objects.
        var brush1 = brush;

        if (brush is IBrushFactory)
            brush1 = ((IBrushFactory)brush).CreateBrush();

        pen = new Pen(brush1, width);

        SetBrush(brush);
    }
    internal Brush GetBrush()
    {
        return brush;
    }
    internal void SetBrush(Brush c)
    {
        brush = c;
    }
    public Brush GetPenBrush()
    {
        return pen.Brush;
    }
    public Color GetColor()
    {
        return pen.Color;
    }
    public float[] GetCompoundArray()
    {
        return pen.CompoundArray;
    }
    public void SetCompoundArray(float[] c)
    {
        pen.CompoundArray = c;
    }
    public CustomLineCap GetCustomEndCap()
    {
        return customEndCap;
    }
    /// <summary>
    /// The cap is set on both the field and the Pen, so GetCustomEndCap returns the exact object
    /// given and Clone can copy it.
    /// </summary>
    public void SetCustomEndCap(CustomLineCap c)
    {
        customEndCap = c;
        pen.CustomEndCap = c;
    }
    public CustomLineCap GetCustomStartCap()
    {
        return customStartCap;
    }
    public void SetCustomStartCap(CustomLineCap c)
    {
        customStartCap = c;
        pen.CustomStartCap = c;
    }
    public DashCap GetDashCap()
    {
        return pen.DashCap;
    }
    public void SetDashCap(DashCap c)
    {
        pen.DashCap = c;
    }
    public float GetDashOffset()
    {
        return pen.DashOffset;
    }
    public void SetDashOffset(float c)
    {
        pen.DashOffset = c;
    }
    public float[] GetDashPattern()
    {
        return pen.DashPattern;
    }
    public void SetDashPattern(float[] c)
    {
        pen.DashPattern = c;
    }
    public DashStyle GetDashStyle()
    {
        return pen.DashStyle;
    }
    public void SetDashStyle(DashStyle c)
    {
        pen.DashStyle = c;
    }
    public LineCap GetEndCap()
    {
        return pen.EndCap;
    }
    public void SetEndCap(LineCap c)
    {
        pen.EndCap = c;
    }
    public LineJoin GetLineJoin()
    {
        return pen.LineJoin;
    }
    public void SetLineJoin(LineJoin c)
    {
        pen.LineJoin = c;
    }
    public float GetMiterLimit()
    {
        return pen.MiterLimit;
    }
    public void SetMiterLimit(float c)
    {
        pen.MiterLimit = c;
    }
    public PenType GetPenType()
    {
        return pen.PenType;
    }
    public LineCap GetStartCap()
    {
        return pen.StartCap;
    }
    public void SetStartCap(LineCap c)
    {
        pen.StartCap = c;
    }
    public Matrix GetTransform()
    {
        return pen.Transform;
    }
    public void SetTransform(Matrix c)
    {
        pen.Transform = c;
    }
    public float GetWidth()
    {
        return pen.Width;
    }
    public void SetWidth(float c)
    {
        pen.Width = c;
    }
    public void SetLineCap(LineCap c, LineCap e, DashCap g)
    {
        pen.SetLineCap(c, e, g);
    }
    public object Clone()
    {
        var clone = new LinePen();
        clone.pen = (Pen)pen.Clone();
        // Original and clone share the brush by reference, while the Pen and each non-null custom
        // cap are cloned.
        clone.brush = brush;
        if (customStartCap != null)
        {
            clone.customStartCap = (CustomLineCap)customStartCap.Clone();
        }
        if (customEndCap != null)
        {
            clone.customEndCap = (CustomLineCap)customEndCap.Clone();
        }
        return clone;
    }
    /// <summary>
    /// The flag is ignored; the Pen is disposed either way, and the brush and caps are left alone.
    /// </summary>
    void Dispose(bool c)
    {
        pen.Dispose();
    }
    public void Dispose()
    {
        Dispose(true);
    }
    public Pen GetPen()
    {
        return pen;
    }
    public void Release()
    {
        Dispose();
    }
}
