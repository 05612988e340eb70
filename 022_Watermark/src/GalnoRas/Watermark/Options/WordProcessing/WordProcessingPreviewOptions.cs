namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents settings that are used to preview a WordProcessing document to a stream or another stream container
    /// </summary>
    public class WordProcessingPreviewOptions : PreviewOptions
    {
        /// <summary>
        /// Default resolution for page preview
        /// </summary>
        public const float DefaultResolution = 96;

        /// <summary>
        /// Gets and sets resolution for page preview
        /// </summary>
        public float Resolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingPreviewOptions"/> class.
        /// </summary>
        /// <param name="createPageStream">Callback function that gives a stream for writing a preview data</param>
        /// <param name="releasePageStream">Callback function that will called after saving a preview data into a stream</param>
        public WordProcessingPreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
            : base(createPageStream, releasePageStream)
        {
            // Starts at DefaultResolution, 96, the same as for spreadsheets. The float type can
            // hold fractional resolutions such as 72.5, which the int and uint resolutions of the
            // other formats cannot.
            this.Resolution = DefaultResolution;
        }
    }
}
