/// <summary>
/// Describes a point-kind spacing with X and Y and an optional Z kept in Thickness. It builds a
/// point-kind ColorValue8 whose display options carry those coordinates, the current position,
/// Thickness as the ratio and Style as the origin.
/// </summary>
internal sealed class SpatialPoint : SpacingBase
{
  public SpatialPoint(float X, float Y)
    : base(FillKind2.Point)
  {
    this.guzz = X;
    this._vertical = Y;
  }

  public SpatialPoint(float X, float Y, float Z)
    : base(FillKind2.Point)
  {
    this.guzz = X;
    this._vertical = Y;
    this.Thickness = Z;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override ColorValue8 CreateStyle()
  {
    ColorValue8 style = new ColorValue8();
    style.SetKind(PixelFormat3.Point);
    DisplayOptions2 options = new DisplayOptions2(this.guzz, this._vertical, this.Thickness);
    options.SetPositionX(this.Position.X);
    options.SetPositionY(this.Position.Y);
    options.SetRatio(this.Thickness);
    options.SetOrigin(this.Style);
    style.SetShade(options);
    return style;
  }
}
