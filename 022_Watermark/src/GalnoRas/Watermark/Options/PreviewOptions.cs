namespace GalnoRas.Watermark.Options
{
    /// <summary>
    /// Represents settings that are used to preview a document to a stream or another stream container
    /// </summary>
    public class PreviewOptions
    {
        /// <summary>
        /// Gets and sets image width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets and sets image height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets and sets page numbers that should present in preview
        /// </summary>
        public int[] PageNumbers { get; set; }

        /// <summary>
        /// Gets and sets preview output format
        /// </summary>
        public PreviewFormats PreviewFormat { get; set; }

        /// <summary>
        /// Gets and sets callback function that gives a stream for writing a preview data
        /// </summary>
        public CreatePageStream CreatePageStream { get; set; }

        /// <summary>
        /// Gets and sets callback function that will called after saving a preview data into a stream
        /// </summary>
        public ReleasePageStream ReleasePageStream { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewOptions"/> class.
        /// </summary>
        /// <param name="createPageStream">Callback function that gives a stream for writing a preview data</param>
        public PreviewOptions(CreatePageStream createPageStream)
        {
            // This overload leaves ReleasePageStream null, so no callback is set for after a page
            // is written. Width and Height stay 0, PageNumbers null, and PreviewFormat PNG, the
            // first enum member.
            this.CreatePageStream = createPageStream;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewOptions"/> optimized version of class.
        /// </summary>
        /// <param name="createPageStream">Callback function that gives a stream for writing a preview data</param>
        /// <param name="releasePageStream">Callback function that will called after saving a preview data into a stream</param>
        public PreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
        {
            // Both callbacks are stored as given with no null check, so either may be null. The
            // format-specific preview options all pass through this overload.
            this.CreatePageStream = createPageStream;
            this.ReleasePageStream = releasePageStream;
        }

        /// <summary>
        /// document preview formats
        /// </summary>
        public enum PreviewFormats
        {
            /// <summary>
            /// PNG
            /// </summary>
            PNG,
            /// <summary>
            /// Jpeg
            /// </summary>
            JPEG,
            /// <summary>
            /// Bmp
            /// </summary>
            BMP,
        }
    }
}
