/// <summary>
/// Contract for one operation applied to a single annotation, returning nothing.
/// </summary>
internal interface IAnnotationFilter
{
    void Apply(IAnnotation annotation);
}
