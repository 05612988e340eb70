/// <summary>
/// Shading of kind 5 whose data PdfObjectFactory.fqbr builds from a page's nested object and the
/// image parameters. Note that vector is passed ahead of decode.
/// </summary>
internal sealed class ImageMaskTransformer : ShadingBase2
{
    public ImageMaskTransformer(AnnotatedPage page, IBufferOperations buffer, IAnnotationCollection2 annotations, int width, int height, int bitsPerComponent, double[] decode, IVector vector, byte[] data)
    {
        bswk(PdfObjectFactory.fqbr(page.__n21826b8fab7fbfe4f3fe3ae9().__n10233bd7c0f5e06ca6539c37(), buffer, annotations, width, height, bitsPerComponent, vector, decode, data, out bswh));
    }

    internal override ShadingKind GetShadingKind()
    {
        return (ShadingKind)5;
    }
}
