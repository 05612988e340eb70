namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes the result of resizing annotation on a page.
    /// </summary>
    public class ResizeAnnotationResult : Result
    {
        
    }
}
