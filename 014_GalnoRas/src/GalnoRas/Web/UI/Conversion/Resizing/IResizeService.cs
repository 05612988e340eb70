namespace Galnoras.Web.UI.Conversion.Resizing
{
    /// <summary>
    /// IResizeService is publicly available interface of the Galnoras.Conversion API Resizing package.
    /// </summary>
    public interface IResizeService
    {
        /// <summary>
        /// Resize a file synchronously.
        /// </summary>
        /// <param name="sourceFile">The source file.</param>
        /// <param name="targetFileName">Name of the target file.</param>
        /// <param name="resizedFileType">Type of the resized file.</param>
        /// <param name="targetSize">Target size to resize.</param>
        /// <param name="options">Additional options for resizing features.</param>
        ConversionJobResult Resize(string sourceFile, string targetFileName, Galnoras.Common.FileType resizedFileType,
            DocumentSize targetSize, ResizeOptions options = null);

        /// <summary>
        /// Stream overload; it takes no target file name.
        /// </summary>
        ConversionJobResult Resize(ConversionStreamSource sourceStream, Galnoras.Common.FileType resizedFileType,
            DocumentSize targetSize, ResizeOptions options = null);

        /// <summary>
        /// Starts an asynchronous resize and returns the job id that ResizeJobResult and AbortJob
        /// take.
        /// </summary>
        string BeginResize(string sourceFile, string targetFileName, Galnoras.Common.FileType resizedFileType,
            DocumentSize targetSize, int timeout = 0, ResizeOptions options = null);

        /// <summary>
        /// Stream form of BeginResize; timeout comes before options, so a caller passing only
        /// options must name it.
        /// </summary>
        string BeginResize(ConversionStreamSource sourceStream, Galnoras.Common.FileType resizedFileType,
            DocumentSize targetSize, int timeout = 0, ResizeOptions options = null);

        /// <summary>
        /// Gets the result of a job started by BeginResize.
        /// </summary>
        ConversionJobResult ResizeJobResult(string jobId);

        /// <summary>
        /// Aborts a resize job by its id; the bool reports the outcome.
        /// </summary>
        bool AbortJob(string jobId);
    }
}
