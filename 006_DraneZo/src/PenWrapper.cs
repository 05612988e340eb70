/*
 * Wraps one System.Drawing Pen and exposes its width, caps, join, transform, colour, brush and
 * dash settings through the program's own types. Each value is converted in both directions by a
 * converter or extension class. The wrapper owns the pen it holds: Dispose disposes it, and Clone
 * wraps a Pen.Clone so the copy is separate. Getters and setters act directly on the pen, so any
 * change shows in the Pen that GetPen returns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PenWrapper : ICloneable, IDisposable
{
    /// <summary>
    /// This is the only state, and only the constructors assign it, so every accessor acts on the
    /// same Pen until Dispose.
    /// </summary>
    private Pen pen;

    /// <summary>
    /// Adopts the given Pen as is, without copying it, and Dispose on this wrapper then disposes
    /// that same Pen.
    /// </summary>
    internal PenWrapper(Pen pen)
    {
        this.pen = pen;
    }

    public PenWrapper(DrawingColor colour, float width)
    {
        this.pen = new Pen(colour.ToColor(), width);
    }

    /// <summary>
    /// The pen is built from the brush's native form, so its PenType follows that brush, which
    /// GetBrush later reads.
    /// </summary>
    public PenWrapper(BrushBase brush, float width)
    {
        this.pen = new Pen(brush.ToNativeBrush(), width);
    }

    /// <summary>
    /// Hands out the wrapped Pen itself, so drawing code shares its state and cannot use it after
    /// Dispose.
    /// </summary>
    internal Pen GetPen()
    {
        return this.pen;
    }

    public object Clone()
    {
        
        // Pen.Clone gives a separate GDI+ pen, so the clone and this wrapper can be changed and
        // disposed independently.
        return new PenWrapper((Pen) this.pen.Clone());
    }

    public void Dispose()
    {
        
        this.pen.Dispose();
    }

    public float GetWidth()
    {
        
        return this.pen.Width;
    }

    public void SetWidth(float width)
    {
        
        this.pen.Width = width;
    }

    /// <summary>
    /// Sets the start, end and dash caps in one Pen.SetLineCap call instead of three property
    /// writes.
    /// </summary>
    public void SetLineCaps(LineCapWrapper startCap, LineCapWrapper endCap, DashCapWrapper dashCap)
    {
        
        this.pen.SetLineCap(LineCapConverter.ToLineCap(startCap), LineCapConverter.ToLineCap(endCap), DashCapConverter.ToDashCap(dashCap));
    }

    public LineCapWrapper GetStartCap()
    {
        
        return LineCapConverter.FromLineCap(this.pen.StartCap);
    }

    public void SetStartCap(LineCapWrapper value)
    {
        
        this.pen.StartCap = LineCapConverter.ToLineCap(value);
    }

    public LineCapWrapper GetEndCap()
    {
        
        return LineCapConverter.FromLineCap(this.pen.EndCap);
    }

    public void SetEndCap(LineCapWrapper value)
    {
        
        this.pen.EndCap = LineCapConverter.ToLineCap(value);
    }

    public DashCapWrapper GetDashCap()
    {
        
        return DashCapConverter.FromDashCap(this.pen.DashCap);
    }

    public void SetDashCap(DashCapWrapper value)
    {
        
        this.pen.DashCap = DashCapConverter.ToDashCap(value);
    }

    public LineJoinNative GetLineJoin()
    {
        
        return LineJoinExtensions.ToLineJoinNative(this.pen.LineJoin);
    }

    public void SetLineJoin(LineJoinNative value)
    {
        
        this.pen.LineJoin = LineJoinExtensions.ToLineJoin(value);
    }

    public float GetMiterLimit()
    {
        
        return this.pen.MiterLimit;
    }

    public void SetMiterLimit(float value)
    {
        
        this.pen.MiterLimit = value;
    }

    public MatrixWrapper GetTransform()
    {
        
        return new MatrixWrapper(this.pen.Transform);
    }

    public void SetTransform(MatrixWrapper value)
    {
        
        this.pen.Transform = value.ToMatrix();
    }

    public void ResetTransform()
    {
        
        this.pen.ResetTransform();
    }

    /// <summary>
    /// The overloads without an order leave the order to the Pen, which prepends the matrix; the
    /// other overloads map MatrixOrder3 to MatrixOrder first.
    /// </summary>
    public void MultiplyTransform(MatrixWrapper matrix)
    {
        
        this.pen.MultiplyTransform(matrix.ToMatrix());
    }

    public void MultiplyTransform(MatrixWrapper matrix, MatrixOrder3 order)
    {
        
        this.pen.MultiplyTransform(matrix.ToMatrix(), MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public void TranslateTransform(float dx, float dy)
    {
        
        this.pen.TranslateTransform(dx, dy);
    }

    public void TranslateTransform(float dx, float dy, MatrixOrder3 order)
    {
        
        this.pen.TranslateTransform(dx, dy, MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public void ScaleTransform(float sx, float sy)
    {
        
        this.pen.ScaleTransform(sx, sy);
    }

    public void ScaleTransform(float sx, float sy, MatrixOrder3 order)
    {
        
        this.pen.ScaleTransform(sx, sy, MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public void RotateTransform(float angle)
    {
        
        this.pen.RotateTransform(angle);
    }

    public void RotateTransform(float angle, MatrixOrder3 order)
    {
        
        this.pen.RotateTransform(angle, MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public DrawingColor GetColor()
    {
        
        return new DrawingColor(this.pen.Color);
    }

    public void SetColor(DrawingColor value)
    {
        
        this.pen.Color = value.ToColor();
    }

    /// <summary>
    /// Picks a wrapper by the pen's PenType and casts Pen.Brush to the matching GDI+ brush class.
    /// For example, a pen built from a HatchBrush reports HatchFill and comes back as a
    /// HatchBrushWrapper.
    /// </summary>
    public BrushBase GetBrush()
    {
        Brush brush = this.pen.Brush;
        switch (this.pen.PenType)
        {
            case PenType.SolidColor:
                return new SolidBrushWrapper((SolidBrush) brush);
            case PenType.HatchFill:
                return new HatchBrushWrapper((HatchBrush) brush);
            case PenType.TextureFill:
                return new TexturedBrush((TextureBrush) brush);
            case PenType.PathGradient:
                return new GradientBrush2((PathGradientBrush) brush);
            case PenType.LinearGradient:
                return new LinearGradientBrushWrapper((LinearGradientBrush) brush);
            default:
                // For any other PenType the brush is wrapped only if it is a GradientBrushWrapper;
                // otherwise the result is null, so callers must handle a null brush.
                return !((object) brush is GradientBrushWrapper) ? (BrushBase) null : (BrushBase) new CustomBrushWrapper((GradientBrushWrapper) (object) brush);
        }
    }

    public void SetBrush(BrushBase value)
    {
        
        this.pen.Brush = value.ToNativeBrush();
    }

    public DashStyleWrapper GetDashStyle()
    {
        
        return DashStyleExtensions.FromDashStyle(this.pen.DashStyle);
    }

    public void SetDashStyle(DashStyleWrapper value)
    {
        
        this.pen.DashStyle = DashStyleExtensions.ToDashStyle(value);
    }

    public float GetDashOffset()
    {
        
        return this.pen.DashOffset;
    }

    public void SetDashOffset(float value)
    {
        
        this.pen.DashOffset = value;
    }

    /// <summary>
    /// Returns the pen's DashPattern result with no conversion, and SetDashPattern likewise passes
    /// the array straight to the pen.
    /// </summary>
    public float[] GetDashPattern()
    {
        
        return this.pen.DashPattern;
    }

    public void SetDashPattern(float[] value)
    {
        
        this.pen.DashPattern = value;
    }

    public float[] GetCompoundArray()
    {
        
        return this.pen.CompoundArray;
    }

    public void SetCompoundArray(float[] value)
    {
        
        this.pen.CompoundArray = value;
    }
}
