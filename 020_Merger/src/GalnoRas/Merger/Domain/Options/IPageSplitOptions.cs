namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents page split options
    /// </summary>
    public interface IPageSplitOptions : ISplitOptions, IPageOptions
    {
        /// <summary>
        /// Gets page split mode
        /// </summary>
        PageSplitMode Mode { get; }
    }
}
