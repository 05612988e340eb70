namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents settings that are used to preview a Presentation document to a stream or another stream container
    /// </summary>
    public class PresentationPreviewOptions : PreviewOptions
    {
        /// <summary>
        /// Default resolution for page preview
        /// </summary>
        public const uint DefaultResolution = 300;

        /// <summary>
        /// Gets and sets resolution for page preview
        /// </summary>
        public uint Resolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationPreviewOptions"/> class.
        /// </summary>
        /// <param name="createPageStream">Callback function that gives a stream for writing a preview data</param>
        /// <param name="releasePageStream">Callback function that will called after saving a preview data into a stream</param>
        public PresentationPreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
            : base(createPageStream, releasePageStream)
        {
            // Starts at DefaultResolution, 300, twice the PDF default of 150. Being uint, it
            // cannot hold a negative value, so a signed number must be converted before it is
            // assigned.
            this.Resolution = DefaultResolution;
        }
    }
}
