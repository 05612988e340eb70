namespace GalnoRas.Merger.Domain.Result
{
    /// <summary>
    /// Represents info about merged document
    /// </summary>
    public interface IDocumentInfo
    {
        /// <summary>
        /// Gets document format type
        /// </summary>
        FileType Type { get; }

        /// <summary>
        /// Gets page infos
        /// </summary>
        IPageInfo[] Pages { get; }

        /// <summary>
        /// Gets page count
        /// </summary>
        int PageCount { get; }

        /// <summary>
        /// Gets document size
        /// </summary>
        long Size { get; }
    }
}
