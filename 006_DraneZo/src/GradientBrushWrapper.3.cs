/*
 * Wraps a GDI+ LinearGradientBrush behind the program's BrushBase type and forwards every property
 * and transform call to the one brush it holds. Public constructors build that brush from
 * converted rectangle, point, color and angle arguments, and the internal constructor adopts an
 * existing brush, which Clone relies on. Values in the program's own types pass through converter
 * calls on the way in and out, and the wrapper owns the brush until Dispose.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GradientBrushWrapper : BrushBase
{
    /// <summary>
    /// Set only by a constructor and never replaced, so every call below acts on the same GDI+
    /// object.
    /// </summary>
    private System.Drawing.Drawing2D.LinearGradientBrush brush;

    [System.Runtime.CompilerServices.SpecialName]
    internal override Brush CreateBrush()
    {
        // Hands out the held brush itself, so drawing with it reflects later changes made through
        // this wrapper, and it stops working once Dispose runs.
        return brush;
    }

    internal GradientBrushWrapper(System.Drawing.Drawing2D.LinearGradientBrush brush)
    {
        // Adopts the given brush without copying it; from then on the wrapper owns and disposes
        // it.
        this.brush = brush;
    }

    public GradientBrushWrapper(wfc rect, wfc point, pzr color1, pzr color2)
    {
        brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect.fylf(), point.fylf(), color1.ebnd(), color2.ebnd());
    }

    public GradientBrushWrapper(tks rect, pzr color1, pzr color2, sso angle)
    {
        brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect.fiai(), color1.ebnd(), color2.ebnd(), uvp.fpzh(angle));
    }

    public GradientBrushWrapper(tks rect, pzr color1, pzr color2, float angle, bool isAngleScalable)
    {
        // When isAngleScalable is true, GDI+ lets the brush's transform affect the gradient angle.
        brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect.fiai(), color1.ebnd(), color2.ebnd(), angle, isAngleScalable);
    }

    public override object Clone()
    {
        // GDI+ clones the brush, so the copy has its own colors, blend and transform and can be
        // disposed on its own.
        return new GradientBrushWrapper((System.Drawing.Drawing2D.LinearGradientBrush)brush.Clone());
    }

    public override void Dispose()
    {
        brush.Dispose();
    }

    public pzr[] GetColors()
    {
        return jhy.cpec(brush.LinearColors);
    }

    public void SetColors(pzr[] value)
    {
        // GDI+ expects exactly two colors here, the start and end colors of the gradient.
        brush.LinearColors = jhy.cpeb(value);
    }

    public tks GetRectangle()
    {
        return new tks(brush.Rectangle);
    }

    public bool GetGammaCorrection()
    {
        return brush.GammaCorrection;
    }

    public void SetGammaCorrection(bool value)
    {
        brush.GammaCorrection = value;
    }

    public eug GetBlend()
    {
        return new eug(brush.Blend);
    }

    public void SetBlend(eug value)
    {
        brush.Blend = value.boxk();
    }

    public void SetSigmaBellShape(float focus)
    {
        // GDI+ takes focus from 0 to 1 as the position of the peak color along the gradient; the
        // one-argument forms use full scale.
        brush.SetSigmaBellShape(focus);
    }

    public void SetSigmaBellShape(float focus, float scale)
    {
        brush.SetSigmaBellShape(focus, scale);
    }

    public void SetBlendTriangularShape(float focus)
    {
        brush.SetBlendTriangularShape(focus);
    }

    public void SetBlendTriangularShape(float focus, float scale)
    {
        brush.SetBlendTriangularShape(focus, scale);
    }

    public wvn GetInterpolationColors()
    {
        return new wvn(brush.InterpolationColors);
    }

    public void SetInterpolationColors(wvn value)
    {
        brush.InterpolationColors = value.ganf();
    }

    public mcj GetWrapMode()
    {
        return myf.dmdj(brush.WrapMode);
    }

    public void SetWrapMode(mcj value)
    {
        brush.WrapMode = myf.dmdi(value);
    }

    public jua GetTransform()
    {
        return new jua(brush.Transform);
    }

    public void SetTransform(jua value)
    {
        brush.Transform = value.crus();
    }

    public void ResetTransform()
    {
        brush.ResetTransform();
    }

    public void MultiplyTransform(jua matrix)
    {
        // Without an order argument GDI+ prepends the matrix.
        brush.MultiplyTransform(matrix.crus());
    }

    public void MultiplyTransform(jua matrix, muv order)
    {
        brush.MultiplyTransform(matrix.crus(), wdw.fyhb(order));
    }

    public void TranslateTransform(float dx, float dy)
    {
        brush.TranslateTransform(dx, dy);
    }

    public void TranslateTransform(float dx, float dy, muv order)
    {
        brush.TranslateTransform(dx, dy, wdw.fyhb(order));
    }

    public void ScaleTransform(float sx, float sy)
    {
        brush.ScaleTransform(sx, sy);
    }

    public void ScaleTransform(float sx, float sy, muv order)
    {
        brush.ScaleTransform(sx, sy, wdw.fyhb(order));
    }

    public void RotateTransform(float angle)
    {
        brush.RotateTransform(angle);
    }

    public void RotateTransform(float angle, muv order)
    {
        brush.RotateTransform(angle, wdw.fyhb(order));
    }
}
