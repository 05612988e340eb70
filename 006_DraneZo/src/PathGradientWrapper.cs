using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Wraps a <see cref="PathGradientBrush"/> that defines how the gradient is drawn.
/// </summary>
internal sealed class PathGradientWrapper : BrushBase2
{
  /// <summary>
  /// Every member delegates to this brush, so the wrapper owns it and disposes it in Dispose.
  /// </summary>
  private PathGradientBrush pathBrush;

  /// <summary>
  /// Takes ownership of an existing brush without copying it; Clone relies on this to wrap the copy
  /// it makes.
  /// </summary>
  internal PathGradientWrapper(PathGradientBrush brush)
  {
    this.pathBrush = brush;
  }

  /// <summary>
  /// The points outline the gradient boundary, and the wrap mode is converted to the GDI+
  /// enumeration before the brush is built.
  /// </summary>
  public PathGradientWrapper(PointValue4[] points, WrapModeKind wrapMode)
  {
    PointF[] bounds = GdiConversions.ToPointFArray(points);
    this.pathBrush = new PathGradientBrush(bounds, WrapModeExtensions.ToWrapMode(wrapMode));
  }

  /// <summary>
  /// The brush is built from the wrapped GraphicsPath rather than from a point list.
  /// </summary>
  public PathGradientWrapper(PathWrapper path)
  {
    this.pathBrush = new PathGradientBrush(path.GetPath());
  }

  internal override Brush GetBrush()
  {
    // The live brush is returned rather than a copy, so changes made through it show in this
    // wrapper, and disposing it disposes the wrapper's brush.
    Brush brush = this.pathBrush;
    return brush;
  }

  /// <summary>
  /// Creates a copy of this <see cref="PathGradientBrush"/>.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  /// <returns>Copy of the <see cref="PathGradientBrush" /> object.</returns>
  public override object Clone()
  {
    // The GDI+ brush is cloned and the copy is wrapped, so the clone has its own native brush and
    // can be disposed on its own.
    object obj = new PathGradientWrapper((PathGradientBrush) this.pathBrush.Clone());
    return obj;
  }

  /// <summary>
  /// Releases all resources used by this <see cref="Brush"/>.
  /// </summary>
  public override void Dispose()
  {
    this.pathBrush.Dispose();
  }

  public ColorValue GetCenterColor()
  {
    ColorValue color = new ColorValue(this.pathBrush.CenterColor);
    return color;
  }

  public void SetCenterColor(ColorValue color)
  {
    this.pathBrush.CenterColor = color.ToColor();
  }

  public ColorValue[] GetSurroundColors()
  {
    // The surround colors are converted into a new wrapper array, so editing the returned array
    // does not change the brush; call SetSurroundColors to apply changes.
    ColorValue[] colorArray = GdiConversions.ToWrapperArray(this.pathBrush.SurroundColors);
    ColorValue[] colorArray1 = colorArray;
    return colorArray1;
  }

  public void SetSurroundColors(ColorValue[] colors)
  {
    // GDI+ throws if more colors are given than the path has points.
    Color[] surroundColors = GdiConversions.ToColorArray(colors);
    this.pathBrush.SurroundColors = surroundColors;
  }

  public PointValue4 GetCenterPoint()
  {
    PointValue4 point = new PointValue4(this.pathBrush.CenterPoint);
    return point;
  }

  public void SetCenterPoint(PointValue4 point)
  {
    // Moving the center point changes where CenterColor is drawn and does not change the boundary
    // path.
    this.pathBrush.CenterPoint = point.cepb();
  }

  public FloatRect GetBounds() => new FloatRect(this.pathBrush.Rectangle);

  /// <summary>
  /// Gets or sets a <see cref="T:System.Drawing.Drawing2D.Blend" /> object that defines a weighting function for the gradient colors.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.Blend" />
  public BlendWrapper GetBlend()
  {
    // This wraps the blend the brush returns, so later edits to the wrapper take effect only after
    // SetBlend.
    BlendWrapper blend = new BlendWrapper(this.pathBrush.Blend);
    return blend;
  }

  public void SetBlend(BlendWrapper blend) => this.pathBrush.Blend = blend.GetBlend();

  /// <summary>
  /// Sets blend factors and corresponding positions for a multipoint gradient, making the gradient behave like a bell curve.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  /// <param name="focus">Position of the focus point for the bell curve.</param>
  public void ApplySigmaBellShape(float focus) => this.pathBrush.SetSigmaBellShape(focus);

  /// <summary>
  /// The scale, from 0 to 1, sets the peak intensity at the focus; the one-argument overload uses
  /// full intensity.
  /// </summary>
  public void ApplySigmaBellShape(float focus, float scale) => this.pathBrush.SetSigmaBellShape(focus, scale);

  /// <summary>
  /// Sets blend factors and corresponding positions for a multipoint gradient, making the gradient fall off between the center and the surrounding colors following a triangular blend curve.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  /// <param name="focus">Position of the focus point for the triangular blend.</param>
  public void ApplyBlendTriangularShape(float focus) => this.pathBrush.SetBlendTriangularShape(focus);

  /// <summary>
  /// The scale sets how much of the center color is used at the focus, in the range 0 to 1.
  /// </summary>
  public void ApplyBlendTriangularShape(float focus, float scale) => this.pathBrush.SetBlendTriangularShape(focus, scale);

  /// <summary>
  /// Gets or sets a <see cref="T:System.Drawing.Drawing2D.ColorBlend" /> object that defines a multicolor gradient.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  public ColorBlendHolder GetInterpolationColors()
  {
    ColorBlendHolder colors = new ColorBlendHolder(this.pathBrush.InterpolationColors);
    return colors;
  }

  /// <summary>
  /// Setting interpolation colors replaces the Blend weighting, because GDI+ uses only one of the
  /// two at a time.
  /// </summary>
  public void SetInterpolationColors(ColorBlendHolder colors) => this.pathBrush.InterpolationColors = colors.Blend();

  /// <summary>
  /// Gets or sets a copy <see cref="Matrix"/> that defines a local geometric transform for this <see cref="PathGradientBrush"/> object.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.Matrix" />
  public MatrixWrapper2 GetTransform()
  {
    // GDI+ returns a copy of the matrix, so editing the returned matrix does not change the brush;
    // call SetTransform to apply it.
    MatrixWrapper2 matrix = new MatrixWrapper2(this.pathBrush.Transform);
    return matrix;
  }

  public void SetTransform(MatrixWrapper2 matrix) => this.pathBrush.Transform = matrix.GetMatrix();

  public void ClearTransform() => this.pathBrush.ResetTransform();

  public void MultiplyByTransform(MatrixWrapper2 matrix) => this.pathBrush.MultiplyTransform(matrix.GetMatrix());

  /// <summary>
  /// The order decides whether the matrix is applied before or after the current transform, and the
  /// results differ for non-commuting matrices.
  /// </summary>
  public void MultiplyByTransform(MatrixWrapper2 matrix, MatrixOrder2 order) => this.pathBrush.MultiplyTransform(matrix.GetMatrix(), MatrixOrderConverter.gskd(order));

  public void TranslateBy(float dx, float dy) => this.pathBrush.TranslateTransform(dx, dy);

  public void TranslateBy(float dx, float dy, MatrixOrder2 order)
  {
    this.pathBrush.TranslateTransform(dx, dy, MatrixOrderConverter.gskd(order));
  }

  public void ScaleBy(float sx, float sy) => this.pathBrush.ScaleTransform(sx, sy);

  public void ScaleBy(float sx, float sy, MatrixOrder2 order)
  {
    this.pathBrush.ScaleTransform(sx, sy, MatrixOrderConverter.gskd(order));
  }

  /// <summary>
  /// Rotates the local geometric transformation by the specified amount.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  /// <param name="angle">Angle of rotation.</param>
  public void RotateBy(float angle) => this.pathBrush.RotateTransform(angle);

  public void RotateBy(float angle, MatrixOrder2 order) => this.pathBrush.RotateTransform(angle, MatrixOrderConverter.gskd(order));

  /// <summary>
  /// Gets or sets the focus scales for the gradient region.
  /// </summary>
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  /// <value>Gradient focus scale</value>
  public PointValue4 GetFocusScales()
  {
    PointValue4 scales = new PointValue4(this.pathBrush.FocusScales);
    return scales;
  }

  /// <summary>
  /// Each scale, from 0 to 1, shrinks the area filled solidly with the center color; 0,0 leaves
  /// only the center point.
  /// </summary>
  public void SetFocusScales(PointValue4 scales) => this.pathBrush.FocusScales = scales.cepb();

  /// <summary>
  /// Gets or sets a <see cref="T:System.Drawing.Drawing2D.WrapMode" /> enumeration that indicates the wrap mode for this <see cref="T:System.Drawing.Brush" />.
  /// </summary>
  /// <seealso cref="T:System.Drawing.SolidBrush" />
  /// <seealso cref="T:System.Drawing.Drawing2D.LinearGradientBrush" />
  /// <seealso cref="T:System.Drawing.TextureBrush" />
  /// <seealso cref="T:System.Drawing.Drawing2D.WrapMode" />
  /// <seealso cref="T:System.Drawing.Drawing2D.PathGradientBrush" />
  public WrapModeKind GetWrapMode()
  {
    WrapModeKind wrapMode = WrapModeExtensions.ToInternalWrapMode(this.pathBrush.WrapMode);
    return wrapMode;
  }

  public void SetWrapMode(WrapModeKind wrapMode) => this.pathBrush.WrapMode = WrapModeExtensions.ToWrapMode(wrapMode);
}
