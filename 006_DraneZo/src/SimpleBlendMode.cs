/*
 * Blends by ignoring the source colour. The result keeps the backdrop colour scaled by ba·(1 −
 * sa), in premultiplied form, and uses that same factor as the alpha.
 */
using System.Numerics;

internal sealed class SimpleBlendMode : TransformBase
{
    public override void Transform(float sourceR, float sourceG, float sourceB, float sourceAlpha, float backdropR, float backdropG, float backdropB, float backdropAlpha, out float resultR, out float resultG, out float resultB, out float resultAlpha)
    {
        // For example, sa 0.25, ba 1 and backdrop red 0.8 give red 0.6 and alpha 0.75.
        resultR = backdropAlpha * backdropR * (1f - sourceAlpha);
        resultG = backdropAlpha * backdropG * (1f - sourceAlpha);
        resultB = backdropAlpha * backdropB * (1f - sourceAlpha);
        resultAlpha = backdropAlpha * (1f - sourceAlpha);
    }

    public override Vector4 Transform(Vector4 source, Vector4 backdrop)
    {
        float sourceAlpha = source.W;
        float backdropAlpha = backdrop.W;
        return new Vector4(new Vector3(backdrop.X, backdrop.Y, backdrop.Z) * ((1f - sourceAlpha) * backdropAlpha), backdropAlpha * (1f - sourceAlpha));
    }
}
