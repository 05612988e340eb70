namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents pager with page index saved
    /// </summary>
    public interface IPager
    {
        /// <summary>
        /// Gets page numbers
        /// </summary>
        int[] Pages { get; }
    }
}
