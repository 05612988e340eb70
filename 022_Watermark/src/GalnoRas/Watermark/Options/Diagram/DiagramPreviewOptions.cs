namespace GalnoRas.Watermark.Options.Diagram
{
    /// <summary>
    /// Holds various parameters that may be used to alter diagram preview.
    /// </summary>
    public class DiagramPreviewOptions : PreviewOptions
    {
        /// <summary>
        /// Default preview resolution value in DPI.
        /// </summary>
        public const float DefaultResolution = 300F;

        /// <summary>
        /// Initializes the instance of <see cref="DiagramPreviewOptions"/>.
        /// </summary>
        /// <param name="createPageStream">Page stream factory method.</param>
        /// <param name="releasePageStream">Page stream release method.</param>
        public DiagramPreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
            : base(createPageStream, releasePageStream)
        {
            // Defaults to 300 DPI. HighQualityRendering is never assigned, so it starts false.
            Resolution = DefaultResolution;
        }

        /// <summary>
        /// Gets or sets preview resolution value in DPI.
        /// </summary>
        public float Resolution { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether high quality rendering is enabled,
        /// which produces better quality images, but takes extra time.
        /// </summary>
        public bool HighQualityRendering { get; set; }

    }
}
