/// <summary>
/// Exposes one parameterless getter that returns an IAnnotation.
/// </summary>
internal interface IAnnotationSource
{
    IAnnotation GetAnnotation();
}
