namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes result  of a reply changing.
    /// </summary>
    public class EditReplyResult : Result
    {
        
    }
}
