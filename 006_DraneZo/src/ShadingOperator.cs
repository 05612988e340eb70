/// <summary>
/// Radial shading built through PdfObjectFactory.fqbo, which also fills bswh through its out
/// parameter before the result is passed to bswk. One constructor takes the dictionary from the
/// page; the other receives it directly.
/// </summary>
internal sealed class ShadingOperator : ShadingBase2
{
    public ShadingOperator(AnnotatedPage page, IBufferOperations colorSpace, IAnnotationCollection2 resources, IVector vector, double[] values)
    {
        bswk(PdfObjectFactory.fqbo(page.__n21826b8fab7fbfe4f3fe3ae9().__n10233bd7c0f5e06ca6539c37(), colorSpace, resources, vector, values, out bswh));
    }

    public ShadingOperator(IDictionaryMap dictionary, IBufferOperations colorSpace, IAnnotationCollection2 resources, IVector vector, double[] values)
    {
        bswk(PdfObjectFactory.fqbo(dictionary, colorSpace, resources, vector, values, out bswh));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override ShadingKind GetOperatorKind()
    {
        return ShadingKind.Radial;
    }
}
