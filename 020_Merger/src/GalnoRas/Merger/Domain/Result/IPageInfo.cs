namespace GalnoRas.Merger.Domain.Result
{
    /// <summary>
    /// Represents info about page
    /// </summary>
    public interface IPageInfo
    {
        /// <summary>
        /// Gets real page number
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Gets the visibility flag of the page
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets page original width in points
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Gets page original height in points
        /// </summary>
        int Height { get; }
    }
}
