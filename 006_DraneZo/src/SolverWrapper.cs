/// <summary>
/// Both constructors pass an object taken from the page, the buffer, the annotations, the vector
/// and, in the second constructor, a value array to PdfObjectFactory.fqbl. fqbl also fills bswh,
/// and its result is handed to bswk. The reported kind is always FunctionBased.
/// </summary>
internal sealed class SolverWrapper : ShadingBase2
{
    public SolverWrapper(AnnotatedPage page, IBufferOperations buffer, IAnnotationCollection2 annotations, IVector vector)
    {
        bswk(PdfObjectFactory.fqbl(page.__n21826b8fab7fbfe4f3fe3ae9().__n10233bd7c0f5e06ca6539c37(), buffer, annotations, vector, out bswh));
    }

    public SolverWrapper(AnnotatedPage page, IBufferOperations buffer, IAnnotationCollection2 annotations, IVector vector, double[] values)
    {
        bswk(PdfObjectFactory.fqbl(page.__n21826b8fab7fbfe4f3fe3ae9().__n10233bd7c0f5e06ca6539c37(), buffer, annotations, vector, values, out bswh));
    }

    internal override ShadingKind GetResultKind()
    {
        return ShadingKind.FunctionBased;
    }
}
