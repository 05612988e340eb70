namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents settings that are used to preview a Spreadhseet document to a stream or another stream container
    /// </summary>
    public class SpreadsheetPreviewOptions : PreviewOptions
    {
        /// <summary>
        /// Default resolution for worksheet preview
        /// </summary>
        public const int DefaultResolution = 96;

        /// <summary>
        /// Gets and sets resolution for worksheet preview
        /// </summary>
        public int Resolution { get; set; }

        /// <summary>
        /// Gets and sets a flag specifying whether to render only filled area or entire worksheet when generating thumbnails or rendering worksheets. The default value is false.
        /// </summary>
        public bool OnlyDataArea { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetPreviewOptions"/> class.
        /// </summary>
        /// <param name="createPageStream">Callback function that gives a stream for writing a preview data</param>
        /// <param name="releasePageStream">Callback function that will called after saving a preview data into a stream</param>
        public SpreadsheetPreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream)
            : base(createPageStream, releasePageStream)
        {
            // Starts at DefaultResolution, 96. Resolution is an int, as in the PDF preview
            // options. OnlyDataArea is not assigned here and keeps the bool default, false, so the
            // whole worksheet is the starting choice.
            this.Resolution = DefaultResolution;
        }
    }
}
