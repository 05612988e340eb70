namespace GalnoRas.Watermark.Options.Email
{
    /// <summary>
    /// Holds various parameters that may be used to alter email preview.
    /// </summary>
    public class EmailPreviewOptions : PreviewOptions
    {
        /// <summary>
        /// Default preview resolution value in DPI.
        /// </summary>
        public const float DefaultResolution = 96F;

        /// <summary>
        /// Initializes the instance of <see cref="EmailPreviewOptions"/>.
        /// </summary>
        /// <param name="createPageStream">Page stream factory method.</param>
        /// <param name="releasePageStream">Page stream release method.</param>
        public EmailPreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
            : base(createPageStream, releasePageStream)
        {
            // Defaults to 96 DPI, unlike the 300 DPI default for diagram previews.
            Resolution = DefaultResolution;
        }

        /// <summary>
        /// Gets or sets preview resolution value in DPI.
        /// </summary>
        public float Resolution { get; set; }
    }
}
