using System;

/// <summary>Represents a linear axial gradient.</summary>
internal sealed class LinearGradientFill2 : GradientBase, IBoundedElement, IPathCollection, IDocumentState, IPaint, IDisposable
{
    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;
    private float angle;
    private bool isReversed;

    /// <summary>
    /// Initializes a new instance of the <see cref="LinearGradientFill2" /> class.
    /// </summary>
    /// <param name="rect">Rectangular area</param>
    /// <param name="gradientStops">Gradient stops</param>
    public LinearGradientFill2(System.Drawing.RectangleF rect, IColorSetting[] gradientStops)
      : base(FillKind.LinearGradient)
    {
        this.SetBounds(rect);
        this.SetGradientStops(gradientStops);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LinearGradientFill2" /> class.
    /// </summary>
    /// <param name="rect">Rectangular area</param>
    /// <param name="angle">Rotation angle</param>
    /// <param name="repeat">If true - repeat gradient (Extend Gradient)</param>
    /// <param name="gradientStops">Gradient stops</param>
    /// <param name="tileMode">Tile mode</param>
    public LinearGradientFill2(System.Drawing.RectangleF rect, float angle, bool repeat, IColorSetting[] gradientStops, TileMode tileMode)
      : base(FillKind.LinearGradient)
    {
        this.SetBounds(rect);
        this.angle = angle;
        this.isReversed = repeat;
        this.SetGradientStops(gradientStops);
        this.SetLayout(tileMode);
    }

    private LinearGradientFill2()
      : base(FillKind.LinearGradient)
    {
    }

    /// <summary>Gets gradient rectangle</summary>
    public System.Drawing.RectangleF GetBounds() {
        return this.bounds;
    }

    public void SetBounds(System.Drawing.RectangleF value) {
        this.bounds = value;
    }

    internal bool GetIsReversed() {
        return this.isReversed;
    }

    internal void SetIsReversed(bool value) {
        this.isReversed = value;
    }

    public float GetOpacity() {
        return this.angle;
    }

    public void SetOpacity(float value) {
        this.angle = value;
    }
}
