/*
 * Blends a source over a backdrop by taking, per colour channel, the larger of
 * source-over-backdrop and backdrop-over-source. Alpha becomes 1 minus the product of both
 * transparencies. Channels are added without scaling by their own alpha, so they act as
 * premultiplied values.
 */
using System;

#nullable enable

internal sealed class ScreenBlender : TransformBase
{
    public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
    {
        float sourceRemainder = 1f - sourceAlpha;
        float backdropRemainder = 1f - backdropAlpha;
        // Example: sourceRed 0.5 with alpha 0.5 over backdropRed 0.2 with alpha 1 gives
        // max(0.5*0.2+0.5, 0*0.5+0.2) = 0.6, and alpha 1-0.5*0 = 1.
        resultRed = Math.Max(sourceRemainder * backdropRed + sourceRed, backdropRemainder * sourceRed + backdropRed);
        resultGreen = Math.Max(sourceRemainder * backdropGreen + sourceGreen, backdropRemainder * sourceGreen + backdropGreen);
        resultBlue = Math.Max(sourceRemainder * backdropBlue + sourceBlue, backdropRemainder * sourceBlue + backdropBlue);
        resultAlpha = 1f - sourceRemainder * backdropRemainder;
    }

    public override System.Numerics.Vector4 Transform(
        System.Numerics.Vector4 source,
        System.Numerics.Vector4 backdrop)
    {
        float sourceAlpha = source.W;
        float backdropAlpha = backdrop.W;
        System.Numerics.Vector3 sourceColor = new System.Numerics.Vector3(source.X, source.Y, source.Z);
        System.Numerics.Vector3 backdropColor = new System.Numerics.Vector3(backdrop.X, backdrop.Y, backdrop.Z);
        // Vector form of the same formula, with Vector3.Max applied to all three channels at once.
        return new System.Numerics.Vector4(System.Numerics.Vector3.Max(backdropColor * (1f - sourceAlpha) + sourceColor, sourceColor * (1f - backdropAlpha) + backdropColor), 1f - (1f - sourceAlpha) * (1f - backdropAlpha));
    }
}
