namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes base result class containing fields common for all results.
    /// </summary>
    public class Result : IResult
    {
        
    }
}
