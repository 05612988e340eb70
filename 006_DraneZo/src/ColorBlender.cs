/*
 * Composites an upper color over a lower one: each channel is lower times lower alpha times (1 −
 * upper alpha), plus upper times upper alpha, and the alphas combine as their union.
 */
using System.Numerics;

/// <summary>
/// Non blend modes implementation based on https://www.w3.org/TR/compositing-1/
/// </summary>
internal sealed class ColorBlender : TransformBase
{
    public override void Transform(float cb, float b, float cs, float s, float bx, float cx, float dx, float s0, out float f, out float f0, out float f1, out float f2)
    {
        f = s * cb * (1f - s0) + s0 * bx;
        f0 = s * b * (1f - s0) + s0 * cx;
        f1 = s * cs * (1f - s0) + s0 * dx;
        f2 = s + s0 * (1f - s);
    }

    public override Vector4 Transform(Vector4 xa, Vector4 xb)
    {
        float a = xa.W;
        float w = xb.W;
        // Example: xa red at alpha 1 under xb blue at alpha 0.5 gives (0.5, 0, 0.5) with alpha 1.
        Vector3 vector = new Vector3(xa.X, xa.Y, xa.Z) * (a * (1f - w));
        Vector3 vector2 = new Vector3(xb.X, xb.Y, xb.Z) * w;
        return new Vector4(vector + vector2, a + w * (1f - a));
    }
}
