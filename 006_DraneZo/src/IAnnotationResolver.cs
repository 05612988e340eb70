/// <summary>
/// Turns one RenderRequest into an AnnotationResult through a single Resolve method.
/// </summary>
internal interface IAnnotationResolver
{
    AnnotationResult Resolve(RenderRequest request);
}
