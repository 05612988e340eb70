/*
 * Pairs a System.Drawing.Color with a float width as an IColorSetting; the constructor sets both,
 * and the setters can replace either.
 */
using DraneZo;
using System.Numerics;

internal sealed class
#nullable disable
ColorStop3 : IColorSetting
{
  private System.Drawing.Color color;
  private float width;

  public ColorStop3(System.Drawing.Color color, float width)
  {
    this.SetColor(color);
    this.SetWidth(width);
  }

  public System.Drawing.Color GetColor() => this.color;

  public void SetColor(System.Drawing.Color value) => this.color = value;

  public float GetWidth() => this.width;

  public void SetWidth(float value) => this.width = value;
}
