namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes result of saving annotation text..
    /// </summary>
    public class SaveAnnotationTextResult : Result
    {
        
    }
}
