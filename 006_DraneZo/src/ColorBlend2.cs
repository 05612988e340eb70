/*
 * Blends a source color with a backdrop by a darken-style rule. Each channel is first
 * premultiplied by its own alpha. The smaller of the two cross-weighted values is kept, and the
 * part of each side not covered by the other is added. Alpha combines as a union.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ColorBlend2 : MatrixTransformBase
{
    public override void __n7102807eefa71fabad004834(float b, float g, float r, float alpha, float bb, float bg, float br, float balpha, out float rb, out float rg, out float rr, out float ralpha)
    {
        // Example with x=1, y=0.25, alpha=1, balpha=0.5: min(0.5, 0.25) + 0.5 + 0 gives 0.75.
        Func<float, float, float> func = (float x, float y) => Math.Min(x * balpha, y * alpha) + x * (1f - balpha) + y * (1f - alpha);
        rb = func(b * alpha, bb * balpha);
        rg = func(g * alpha, bg * balpha);
        rr = func(r * alpha, br * balpha);
        ralpha = alpha + balpha - alpha * balpha;
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 a, Vector4 b)
    {
        float alpha = a.W;
        float alpha2 = b.W;
        Vector3 source = new Vector3(a.gzol, a.Y, a.gzon) * alpha;
        Vector3 backdrop = new Vector3(b.gzol, b.Y, b.gzon) * alpha2;
        Vector3 value = Vector3.Min(source * alpha2, backdrop * alpha) + source * (1f - alpha2) + backdrop * (1f - alpha);
        // Result channels stay premultiplied, because nothing divides them by alpha3.
        float alpha3 = alpha + alpha2 - alpha * alpha2;
        return new Vector4(value, alpha3);
    }
}
