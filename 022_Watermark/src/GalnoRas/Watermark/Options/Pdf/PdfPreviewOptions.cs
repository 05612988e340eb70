namespace GalnoRas.Watermark.Options.Pdf
{
    /// <summary>
    /// Represents settings that are used to preview a PDF document to a stream or another stream container
    /// </summary>
    public class PdfPreviewOptions : PreviewOptions
    {
        /// <summary>
        /// Default resolution for page preview
        /// </summary>
        public const int DefaultResolution = 150;

        /// <summary>
        /// Gets and sets resolution for page preview
        /// </summary>
        public int Resolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPreviewOptions"/> class.
        /// </summary>
        /// <param name="createPageStream">Callback function that gives a stream for writing a preview data</param>
        /// <param name="releasePageStream">Callback function that will called after saving a preview data into a stream</param>
        public PdfPreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
            : base(createPageStream, releasePageStream)
        {
            // Starts at DefaultResolution, 150. The type is int here, unlike the uint and float
            // resolutions of the presentation and word-processing preview options, so each keeps
            // its own value and type.
            this.Resolution = DefaultResolution;
        }
    }
}
