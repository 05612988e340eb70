using GalnoRas.Merger.Domain.Common;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options for spliting a file
    /// </summary>
    public interface ISplitOptions : IOptions
    {
        /// <summary>
        /// Gets delegate method to create split file stream
        /// </summary>
        CreateSplitStream CreateStream { get; }

        /// <summary>
        /// Gets delegate method to release split file stream
        /// </summary>
        ReleaseSplitStream ReleaseStream { get; }

        /// <summary>
        /// Validates the split options
        /// </summary>
        /// <param name="fileType">File type</param>
        void Validate(FileType fileType);

        /// <summary>
        /// Gets the file path for current index
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="extension">Extension of the file</param>
        /// <returns>File path</returns>
        string GetPathByIndex(int index, string extension);
    }
}
