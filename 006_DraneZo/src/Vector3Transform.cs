/*
 * Blends by giving a the saturation of b, then the luminance of b.
 */
using System.Numerics;

#nullable disable

internal sealed class Vector3Transform : ColorBlendBase
{
  protected override Vector3 BlendColors(Vector3 a, Vector3 b)
  {
    return this.SetLuminance(this.SetSaturation(a, this.GetSaturation(b)), this.GetLuminance(b));
  }
}
