/*
 * Holds an ellipse as a centre and two radii, and reports its kind as Ellipse. The bounds method
 * turns these into an axis-aligned box, then passes it through the inherited TransformBounds.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class EllipseShape : GeometryBase
{
  private float centerX;
  private float centerY;
  private float radiusX;
  private float radiusY;

  public EllipseShape()
  {
  }

  public float GetCenterX() => this.centerX;

  public void SetCenterX(float value) => this.centerX = value;

  public float GetCenterY() => this.centerY;

  public void SetCenterY(float value) => this.centerY = value;

  public float GetRadiusX() => this.radiusX;

  public void SetRadiusX(float value) => this.radiusX = value;

  public float GetRadiusY() => this.radiusY;

  public void SetRadiusY(float value) => this.radiusY = value;

  [SpecialName]
  public override GeometryKind GetBorder() => GeometryKind.Ellipse;

  public override RectangleF __nf2c2aceab2d812cd7cda6eed()
  {
    // The box spans the centre minus the radius to the centre plus the radius; centre (10,5) with
    // radii 4 and 2 gives x 6, y 3, width 8, height 4.
    RectangleF bounds = new RectangleF(this.centerX - this.radiusX, this.centerY - this.radiusY, this.radiusX * 2f, this.radiusY * 2f);
    return this.TransformBounds(bounds);
  }
}
