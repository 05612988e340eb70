internal sealed class ColorBlendOperation : MatrixTransformBase
{
    public override void __n7102807eefa71fabad004834(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
    {
        // The source is premultiplied by its alpha and scaled by the backdrop's uncovered share.
        // For example, source red 1, source alpha 0.8 and backdrop alpha 0.5 give red 0.4 and
        // alpha 0.4.
        red = (1f - backdropAlpha) * sourceAlpha * sourceRed;
        green = (1f - backdropAlpha) * sourceAlpha * sourceGreen;
        blue = (1f - backdropAlpha) * sourceAlpha * sourceBlue;
        alpha = sourceAlpha * (1f - backdropAlpha);
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 source, Vector4 backdrop)
    {
        float num = source.W;
        float backdropAlpha = backdrop.W;
        // Same result as the scalar overload. The colour and the alpha are each multiplied by
        // sourceAlpha × (1 − backdropAlpha).
        float num2 = num * (1f - backdropAlpha);
        return new Vector4(new Vector3(source.gzol, source.Y, source.gzon) * num2, num2);
    }
}
