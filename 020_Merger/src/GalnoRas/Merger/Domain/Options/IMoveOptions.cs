namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents move pages options
    /// </summary>
    public interface IMoveOptions : IOptions
    {
        /// <summary>
        /// Gets moving page number index
        /// </summary>
        int PageNumberToMove { get; }

        /// <summary>
        /// Gets new page number index
        /// </summary>
        int NewPageNumber { get; }
    }
}
