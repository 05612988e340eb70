/*
 * Blends two straight-alpha RGBA colors with an overlay-style formula on premultiplied channels.
 * One overload takes and returns separate floats, the other takes and returns Vector4 values, and
 * both use the same arithmetic.
 */
using DraneZo;
using System;
using System.Numerics;

#nullable disable
internal sealed class ColorBlender6 : TransformBase
{
  public override void Transform(
    float red1,
    float green1,
    float blue1,
    float alpha1,
    float red2,
    float green2,
    float blue2,
    float alpha2,
    out float red,
    out float green,
    out float blue,
    out float alpha)
  {
    float alphaA = alpha1;
    float alphaB = alpha2;
    // Inputs are premultiplied, and the branch is chosen by the first color, e.g. with both alphas
    // 1, x 0.25 and y 0.5, 2x is 0.5 <= 1, so the result is 2·0.25·0.5 = 0.25.
    Func<float, float, float> overlay = (x, y) => 2f * x <= alphaA ? 2f * x * y + x * (1f - alphaB) + y * (1f - alphaA) : x * (1f + alphaB) + y * (1f + alphaA) - alphaA * alphaB - 2f * x * y;
    red = overlay(red1 * alphaA, red2 * alphaB);
    green = overlay(green1 * alphaA, green2 * alphaB);
    blue = overlay(blue1 * alphaA, blue2 * alphaB);
    // Color channels are left premultiplied; alpha is the union aA + aB − aA·aB, so 0.5 and 0.5
    // give 0.75.
    alpha = alphaA + alphaB - alphaA * alphaB;
  }

  public override Vector4 Transform(Vector4 first, Vector4 second)
  {
    float alphaA = first.W;
    float alphaB = second.W;
    Func<float, float, float> func = (x, y) =>
    {
      if (2f * x <= alphaA)
        return 2f * x * y + x * (1f - alphaB) + y * (1f - alphaA);
      return x * (1f + alphaB) + y * (1f + alphaA) - alphaA * alphaB - 2f * x * y;
    };
    Vector3 vector3_1 = new Vector3(first.X, first.Y, first.Z) * alphaA;
    Vector3 vector3_2 = new Vector3(second.X, second.Y, second.Z) * alphaB;
    float num1 = func(vector3_1.X, vector3_2.X);
    float num2 = func(vector3_1.Y, vector3_2.Y);
    float num3 = func(vector3_1.Z, vector3_2.Z);
    return new Vector4(num1, num2, num3, alphaA + alphaB - alphaA * alphaB);
  }
}
