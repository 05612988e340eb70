using GalnoRas.Merger.Domain.Common;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents preview options
    /// </summary>
    public interface IPreviewOptions : IPageOptions
    {
        /// <summary>
        /// Gets or sets width of page
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets or sets height of page
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Gets page image mode
        /// </summary>
        PreviewMode Mode { get; }

        /// <summary>
        /// Gets delegate method to create page stream
        /// </summary>
        CreatePageStream CreateStream { get; }

        /// <summary>
        /// Gets delegate method to release page stream
        /// </summary>
        ReleasePageStream ReleaseStream { get; }

        /// <summary>
        /// Validates the preview option
        /// </summary>
        /// <param name="fileType">File type</param>
        void Validate(FileType fileType);

        /// <summary>
        /// Gets the file path for current page number
        /// </summary>
        /// <param name="pageNumber">Page number</param>
        /// <param name="extension">Extension </param>
        /// <returns>File path</returns>
        string GetPathByPageNumber(int pageNumber, string extension);
    }
}
