/*
 * Blends a source color over a backdrop channel by channel, with the same formula in a
 * separate-float overload and a Vector4 overload. Each color channel is first premultiplied by its
 * alpha and then mixed by a piecewise function, and the outputs stay premultiplied. The result
 * alpha is sa + ba − sa·ba, so 0.5 over 0.5 gives 0.75.
 */
using System;
using System.Numerics;

internal sealed class AlphaCompositor : TransformBase
{
    public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
    {
        // With s and d premultiplied, s < sa adds sa·ba·min(1, (d/ba)/(1 − s/sa)) to s·(1 − ba) +
        // d·(1 − sa), with d/ba taken as 0 when ba is 0. For example, sa = ba = 1, s = 0.5 and d =
        // 0.25 give 0.5. When s equals sa the term saturates at sa·ba, except that d = 0 leaves
        // only s·(1 − ba). An s above sa returns 1.
        Func<float, float, float> func = (float s, float d) => (s == sourceAlpha && d == 0f) ? (s * (1f - backdropAlpha)) : ((s == sourceAlpha) ? (sourceAlpha * backdropAlpha + s * (1f - backdropAlpha) + d * (1f - sourceAlpha)) : ((s < sourceAlpha) ? (sourceAlpha * backdropAlpha * Math.Min(1f, (backdropAlpha == 0f ? 0f : d / backdropAlpha) * sourceAlpha / (sourceAlpha - s)) + s * (1f - backdropAlpha) + d * (1f - sourceAlpha)) : 1f));
        red = func(sourceRed * sourceAlpha, backdropRed * backdropAlpha);
        green = func(sourceGreen * sourceAlpha, backdropGreen * backdropAlpha);
        blue = func(sourceBlue * sourceAlpha, backdropBlue * backdropAlpha);
        alpha = sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha;
    }

    public override Vector4 Transform(Vector4 source, Vector4 backdrop)
    {
        Func<float, float, float> func = (float s, float d) => (s == source.W && d == 0f) ? (s * (1f - backdrop.W)) : ((s == source.W) ? (source.W * backdrop.W + s * (1f - backdrop.W) + d * (1f - source.W)) : ((s < source.W) ? (source.W * backdrop.W * Math.Min(1f, (backdrop.W == 0f ? 0f : d / backdrop.W) * source.W / (source.W - s)) + s * (1f - backdrop.W) + d * (1f - source.W)) : 1f));
        Vector3 vector = new Vector3(source.X, source.Y, source.Z) * source.W;
        Vector3 vector2 = new Vector3(backdrop.X, backdrop.Y, backdrop.Z) * backdrop.W;
        float x = func(vector.X, vector2.X);
        float y = func(vector.Y, vector2.Y);
        float z = func(vector.Z, vector2.Z);
        return new Vector4(x, y, z, source.W + backdrop.W - source.W * backdrop.W);
    }
}
