/*
 * Blends a source color over a destination color with the source-over rule. It takes straight
 * color and alpha and returns color already multiplied by the resulting alpha. The vector overload
 * reads X, Y and Z as red, green and blue, and W as alpha.
 */
using System.Numerics;

internal sealed class ColorBlender3 : TransformBase {
 public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float destRed, float destGreen, float destBlue, float destAlpha, out float red, out float green, out float blue, out float alpha) {
  // Example: source red 1 at alpha 0.5 over destination red 0 at alpha 1 gives red 0.5 and alpha
  // 1.
  red = sourceAlpha * sourceRed + destAlpha * destRed * (1f - sourceAlpha);
  green = sourceAlpha * sourceGreen + destAlpha * destGreen * (1f - sourceAlpha);
  blue = sourceAlpha * sourceBlue + destAlpha * destBlue * (1f - sourceAlpha);
  alpha = sourceAlpha + destAlpha * (1f - sourceAlpha);
 }
 public override System.Numerics.Vector4 Transform(Vector4 source, Vector4 destination) {
  float w = source.W;
  float w2 = destination.W;
  Vector3 xyz = new Vector3(source.X, source.Y, source.Z);
  Vector3 vector = new Vector3(destination.X, destination.Y, destination.Z);
  return new Vector4(xyz * w + vector * (w2 * (1f - w)), w + w2 * (1f - w));
 }
}
