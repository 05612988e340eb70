/*
 * Adapts a System.Drawing LinearGradientBrush to the BrushBase2 abstraction. Each member converts
 * the program's wrapper types to their GDI+ counterparts, or back again, and forwards to the
 * brush. Getters build a new wrapper around the brush property's value on each call.
 */
using System.Drawing;

#nullable disable

#pragma warning disable CS1591, CS0419, CS0105, CS1573, CS1570, CS0067, CS8618, CS0169, CS0649, CS3001

internal sealed class GradientBrushAdapter : BrushBase2
{
  /// <summary>
  /// The adapter owns this brush. Dispose releases it, and GetBrush hands out the same instance.
  /// </summary>
  private System.Drawing.Drawing2D.LinearGradientBrush brush;

  /// <summary>
  /// Wraps the given brush directly without cloning it, so the caller and the adapter share one
  /// brush.
  /// </summary>
  internal GradientBrushAdapter(System.Drawing.Drawing2D.LinearGradientBrush brush) => this.brush = brush;

  public GradientBrushAdapter(PointValue4 point1, PointValue4 point2, ColorValue color1, ColorValue color2)
  {
    // The gradient runs from point1 in color1 to point2 in color2.
    this.brush = new System.Drawing.Drawing2D.LinearGradientBrush(point1.ToPointF(), point2.ToPointF(), color1.ToColor(), color2.ToColor());
  }

  public GradientBrushAdapter(FloatRect rect, ColorValue color1, ColorValue color2, GradientModeValue mode)
  {
    // The wrapper mode is converted to a LinearGradientMode, which sets the gradient's direction
    // across the rectangle.
    this.brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect.ToRectangleF(), color1.ToColor(), color2.ToColor(), GradientStyleExtensions.ToLinearGradientMode(mode));
  }

  public GradientBrushAdapter(FloatRect rect, ColorValue color1, ColorValue color2, float angle, bool isAngleScaleable)
  {
    // The angle is in degrees clockwise from the x-axis. isAngleScaleable makes the angle follow
    // the brush's transform.
    this.brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect.ToRectangleF(), color1.ToColor(), color2.ToColor(), angle, isAngleScaleable);
  }

  internal override System.Drawing.Brush GetBrush() => (System.Drawing.Brush) this.brush;

  /// <summary>
  /// Clones the underlying brush, so the copy can be changed or disposed independently of this
  /// adapter.
  /// </summary>
  public override object Clone() => (object) new GradientBrushAdapter((System.Drawing.Drawing2D.LinearGradientBrush) ((Brush) this.brush).Clone());

  public override void Dispose() => ((Brush) this.brush).Dispose();

  /// <summary>
  /// LinearColors holds the gradient's starting and ending colors.
  /// </summary>
  public ColorValue[] GetColors() => GdiConversions.ToWrapperArray(this.brush.LinearColors);

  public void SetColors(ColorValue[] colors) => this.brush.LinearColors = GdiConversions.ToColorArray(colors);

  public FloatRect GetRectangle() => new FloatRect(this.brush.Rectangle);

  public bool GetGammaCorrection() => this.brush.GammaCorrection;

  public void SetGammaCorrection(bool value) => this.brush.GammaCorrection = value;

  public BlendWrapper GetBlend() => new BlendWrapper(this.brush.Blend);

  public void SetBlend(BlendWrapper blend) => this.brush.Blend = blend.GetBlend();

  /// <summary>
  /// In GDI+, focus must lie between 0 and 1. It places the peak of the bell-shaped falloff along
  /// the gradient.
  /// </summary>
  public void SetSigmaBellShape(float focus) => this.brush.SetSigmaBellShape(focus);

  /// <summary>
  /// Scale, also between 0 and 1, sets how much of the ending color is reached at the focus point.
  /// </summary>
  public void SetSigmaBellShape(float focus, float scale) => this.brush.SetSigmaBellShape(focus, scale);

  public void SetBlendTriangularShape(float focus) => this.brush.SetBlendTriangularShape(focus);

  public void SetBlendTriangularShape(float focus, float scale) => this.brush.SetBlendTriangularShape(focus, scale);

  public ColorBlendHolder GetInterpolationColors() => new ColorBlendHolder(this.brush.InterpolationColors);

  public void SetInterpolationColors(ColorBlendHolder colorBlend) => this.brush.InterpolationColors = colorBlend.Blend();

  /// <summary>
  /// Wrap modes are translated between the wrapper enum and GDI+ WrapMode in both directions.
  /// </summary>
  public WrapModeKind GetWrapMode() => WrapModeExtensions.ToInternalWrapMode(this.brush.WrapMode);

  public void SetWrapMode(WrapModeKind wrapMode) => this.brush.WrapMode = WrapModeExtensions.ToWrapMode(wrapMode);

  /// <summary>
  /// The GDI+ Transform getter returns a copy, so editing the returned wrapper does not change the
  /// brush; use SetTransform or the transform methods instead.
  /// </summary>
  public MatrixWrapper2 GetTransform() => new MatrixWrapper2(this.brush.Transform);

  public void SetTransform(MatrixWrapper2 matrix) => this.brush.Transform = matrix.GetMatrix();

  public void ResetTransform() => this.brush.ResetTransform();

  public void MultiplyTransform(MatrixWrapper2 matrix) => this.brush.MultiplyTransform(matrix.GetMatrix());

  /// <summary>
  /// MatrixOrder2 is converted to GDI+ MatrixOrder, which decides whether the matrix is applied
  /// before or after the current transform.
  /// </summary>
  public void MultiplyTransform(MatrixWrapper2 matrix, MatrixOrder2 order) => this.brush.MultiplyTransform(matrix.GetMatrix(), MatrixOrderConverter.ToMatrixOrder(order));

  public void TranslateTransform(float dx, float dy) => this.brush.TranslateTransform(dx, dy);

  public void TranslateTransform(float dx, float dy, MatrixOrder2 order) => this.brush.TranslateTransform(dx, dy, MatrixOrderConverter.ToMatrixOrder(order));

  public void ScaleTransform(float sx, float sy) => this.brush.ScaleTransform(sx, sy);

  public void ScaleTransform(float sx, float sy, MatrixOrder2 order) => this.brush.ScaleTransform(sx, sy, MatrixOrderConverter.ToMatrixOrder(order));

  public void RotateTransform(float angle) => this.brush.RotateTransform(angle);

  public void RotateTransform(float angle, MatrixOrder2 order) => this.brush.RotateTransform(angle, MatrixOrderConverter.ToMatrixOrder(order));
}
