/// <summary>
/// Reads the list of IProviderSource annotations and adds one more.
/// </summary>
internal interface IAnnotationHolder
{
    System.Collections.Generic.List<IProviderSource> GetAnnotations();
    void AddAnnotation(IProviderSource annotation);
}
