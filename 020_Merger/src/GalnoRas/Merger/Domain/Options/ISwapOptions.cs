namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents swap pages options
    /// </summary>
    public interface ISwapOptions : IOptions
    {
        /// <summary>
        /// Gets first page number index
        /// </summary>
        int FirstPageNumber { get; }

        /// <summary>
        /// Gets second page number index
        /// </summary>
        int SecondPageNumber { get; }
    }
}
