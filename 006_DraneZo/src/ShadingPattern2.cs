/// <summary>
/// Shading whose PDF object comes from PdfObjectFactory, built either from a page's resource
/// dictionary or from a given dictionary map, and handed to Initialize. The factory also sets
/// objectId. Kind reports ShadingKind.multiply.
/// </summary>
internal sealed class ShadingPattern2 : ShadingBase2
{
    public ShadingPattern2(
        AnnotatedPage font, IBufferOperations outputStream, IAnnotationCollection2 typeCollection, IVector matrixStore, double[] durationAndTime) 
    {
        Initialize(
            PdfObjectFactory.Create(
                font.GetResources().GetDictionary(), outputStream, 
                typeCollection, matrixStore, durationAndTime, out objectId));
    }

    public ShadingPattern2(
        IDictionaryMap image, IBufferOperations outputStream, IAnnotationCollection2 typeCollection, IVector matrixStore, double[] durationAndTime)
    {
        Initialize(
            PdfObjectFactory.Create(image, outputStream, typeCollection, matrixStore, durationAndTime, out objectId));
    }

    internal override ShadingKind Kind() => ShadingKind.multiply;
}
