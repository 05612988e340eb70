/// <summary>
/// Premultiplies color components by alpha.
/// </summary>
internal sealed class AffineTransformer2 : MatrixTransformBase
{
#pragma warning disable 1591
    /// <summary>
    /// Only a to d are read; e to h are ignored. Example: (0.8, 0.4, 0.2, 0.5) gives (0.4, 0.2,
    /// 0.1, 0.5).
    /// </summary>
    public override void __n7102807eefa71fabad004834(
#pragma warning restore 1591
        float a,
        float b,
        float c,
        float d,
        float e,
        float f,
        float g,
        float h,
        out float i,
        out float j,
        out float k,
        out float l)
    {
        // Premultiply the color components by alpha
        i = a * d;
        j = b * d;
        k = c * d;

        // Keep the alpha value
        l = d;
    }

#pragma warning disable 1591
    /// <summary>
    /// b is not read; W is the alpha and passes through unchanged.
    /// </summary>
    public override Vector4 __n7102807eefa71fabad004834(
#pragma warning restore 1591
        Vector4 a,
        Vector4 b)
    {
        // Take the alpha value
        float alpha = a.W;
        // Premultiply the color by alpha
        Vector3 color = new
            Vector3(a.gzol, a.Y, a.gzon);
        Vector3 maskColor = color * alpha;
        return new Vector4(maskColor, alpha);
    }
}
