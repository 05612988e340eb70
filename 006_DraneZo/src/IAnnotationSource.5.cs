/// <summary>
/// Annotation contract exposing its data and region, with separate visibility and printability
/// tests.
/// </summary>
internal interface IAnnotationSource
{
    AnnotationData GetData();
    AnnotationRegion GetRegion();
    bool IsVisible();
    bool IsPrintable();
}
