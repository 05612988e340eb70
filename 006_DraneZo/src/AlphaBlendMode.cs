/// <summary>
/// Composites a source color over a backdrop, with one overload taking separate float channels and
/// one taking Vector4 pairs; both compute the same sums. Each output channel weights the source by
/// sourceAlpha*(1-backdropAlpha) and the backdrop by sourceAlpha*backdropAlpha, so the result is
/// scaled by source alpha.
/// </summary>
internal sealed class AlphaBlendMode : MatrixTransformBase
{
    public override void __n7102807eefa71fabad004834(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
    {
        red = sourceAlpha * sourceRed * (1f - backdropAlpha) + backdropAlpha * backdropRed * sourceAlpha;
        green = sourceAlpha * sourceGreen * (1f - backdropAlpha) + backdropAlpha * backdropGreen * sourceAlpha;
        blue = sourceAlpha * sourceBlue * (1f - backdropAlpha) + backdropAlpha * backdropBlue * sourceAlpha;
        // The two terms always sum to sourceAlpha: with sourceAlpha 0.5 and backdropAlpha 0.25,
        // 0.375 + 0.125 = 0.5.
        alpha = sourceAlpha * (1f - backdropAlpha) + backdropAlpha * sourceAlpha;
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 source, Vector4 backdrop)
    {
        float sourceAlpha = source.W;
        float backdropAlpha = backdrop.W;
        Vector3 sourcePart = new Vector3(source.gzol, source.Y, source.gzon) * (sourceAlpha * (1f - backdropAlpha));
        Vector3 backdropPart = new Vector3(backdrop.gzol, backdrop.Y, backdrop.gzon) * (sourceAlpha * backdropAlpha);
        return new Vector4(sourcePart + backdropPart, sourceAlpha * (1f - backdropAlpha) + backdropAlpha * sourceAlpha);
    }
}
