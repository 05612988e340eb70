/*
 * Turns bounds, a stored angle and an enabled flag into a linear gradient source, optionally with
 * geometry from the render context. Clone builds a new instance carrying the same angle and flag.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class Transform : IRenderable8
{
  private bool enabled;
  private Angle2 options = new Angle2();

  public Transform()
  {
  }

  public IRenderable8 Clone()
  {
    Transform copy = new Transform();
    copy.SetOptions(this.GetOptions());
    copy.SetEnabled(this.GetEnabled());
    return copy;
  }

  public LayoutBase2 Render(
    RectangleF bounds,
    RenderContext6 context,
    bool applyGeometry)
  {
    // The gradient takes the cosine of the angle, not the angle itself.
    LinearGradientSource gradient = new LinearGradientSource(bounds, this.GetOptions().GetCosine(), this.GetEnabled());
    if (applyGeometry)
      gradient.SetGeometry(GeometryFactory2.Create(context));
    return gradient;
  }

  [SpecialName]
  public bool HasTransparency() => false;

  public Angle2 GetOptions()
  {
    return this.options;
  }

  public void SetOptions(Angle2 value) => this.options = value;

  public bool GetEnabled()
  {
    return this.enabled;
  }

  public void SetEnabled(bool value) => this.enabled = value;
}
