/// <summary>
/// Builds a free-form mesh shading object in the page's document object store from the bit widths,
/// function, decode array and data. It passes the object to Initialize and stores it in
/// ShadingObject through the out argument.
/// </summary>
internal sealed class MeshBuffer : ShadingBase2
{
    public MeshBuffer(AnnotatedPage page, IBufferOperations operations, IAnnotationCollection2 annotations, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFlag, double[] decode, IVector function, byte[] data)
    {
        Initialize(PdfObjectFactory.CreateMeshShading(page.GetDocument().GetObjectStore(), operations, annotations, bitsPerCoordinate, bitsPerComponent, bitsPerFlag, function, decode, data, out ShadingObject));
    }

    internal override ShadingKind Kind()
    {
        return ShadingKind.FreeFormMesh;
    }
}
