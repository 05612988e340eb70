namespace GalnoRas.Watermark.Internal
{
    using System;

    /// <summary>
    /// Represents watermarking results.
    /// </summary>
    public class WatermarkResult : IProcessingStatistics
    {
        /// <summary>
        /// Initializes a new instance of the WatermarkResult class.
        /// </summary>
        /// <param name="sourceDocumentSize">The size of the source document in bytes.</param>
        /// <param name="processingTime">The time spent for processing.</param>
        /// <param name="finalDocumentSize">The size of the final document in bytes.</param>
        /// <param name="numberWatermarksApplied">The number of watermarks successfully applied to the document.</param>
        public WatermarkResult(long sourceDocumentSize, TimeSpan processingTime, long finalDocumentSize, int numberWatermarksApplied)
        {
            // Values are stored exactly as passed, with no range checks. Both sizes are in bytes.
            SourceDocumentSize = sourceDocumentSize;
            ProcessingTime = processingTime;
            FinalDocumentSize = finalDocumentSize;
            // Private setters make the result read-only to callers once it is constructed.
            NumberWatermarksApplied = numberWatermarksApplied;
        }
        /// <summary>
        /// Gets the size of the source document in bytes.
        /// </summary>
        public long SourceDocumentSize { get; private set; }
        /// <summary>
        /// Gets the time spent for processing.
        /// </summary>
        public TimeSpan ProcessingTime { get; private set; }
        /// <summary>
        /// Gets the size of the final document in bytes.
        /// </summary>
        public long FinalDocumentSize { get; private set; }
        /// <summary>
        /// Gets the number of watermarks successfully applied to the document.
        /// </summary>
        public int NumberWatermarksApplied { get; private set; }
    }
}
