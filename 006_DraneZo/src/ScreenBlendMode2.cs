/*
 * Screen blending of a source over a backdrop. Each color channel becomes b + s - b*s and alpha
 * becomes 1 - (1-ab)(1-as), taken either as separate floats or as Vector4 values.
 */
using System.Numerics;
using System.Runtime.CompilerServices;

internal sealed class ScreenBlendMode2 : TransformBase
{
    public override void Transform(float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, out float red, out float green, out float blue, out float alpha)
    {
        // With inputs in 0..1 the result stays in 0..1 and is never darker than either input; 0.5
        // and 0.5 give 0.75.
        red = backdropRed + sourceRed - (backdropRed * sourceRed);
        green = backdropGreen + sourceGreen - (backdropGreen * sourceGreen);
        blue = backdropBlue + sourceBlue - (backdropBlue * sourceBlue);
        alpha = 1f - (1f - backdropAlpha) * (1f - sourceAlpha);
    }

    public override System.Numerics.Vector4 Transform(System.Numerics.Vector4 backdrop, System.Numerics.Vector4 source)
    {
        float alpha = backdrop.W;
        float sourceAlpha = source.W;
        Vector3 backRGB = new Vector3(backdrop.X, backdrop.Y, backdrop.Z);
        Vector3 sourceRGB = new Vector3(source.X, source.Y, source.Z);
        var color = backRGB + sourceRGB - backRGB * sourceRGB;
        float a = 1.0f - (1.0f - alpha) * (1.0f - sourceAlpha);
        return new System.Numerics.Vector4(color, a);
    }
}
