namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options for saving a file
    /// </summary>
    public interface ISaveOptions : IOptions
    {
        /// <summary>
        /// Gets file type
        /// </summary>
        FileType Type { get; }
    }
}
