using DraneZo.DocumentParts;
using DraneZo.Interface;

namespace DraneZo
{
    /// <summary>
    ///  Class of save options for DOC format
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Represents the DOC format used
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// Format has no initializer, so it starts at this first member, value zero. Keep Doc
            /// first, or the default output becomes DocX.
            /// </summary>
            Doc,
            DocX
        }

        /// <summary>
        /// Handler for conversion progress per each page
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler = null;

        /// <summary>
        /// Defines the logic of merging text pieces into text boxes
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Members take their values by position. Inserting or reordering them changes the
            /// integers behind them, though Mode's default is named explicitly as Textbox.
            /// </summary>
            Textbox,
            Flow,
            EnhancedFlow
        }

        internal bool internalFlag;

        /// <summary>
        ///  Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // Marks these options as a DOC target on the shared base, before any caller changes
            // them.
            PdfFormat = SaveFormat.Doc;
            // The property has no initializer, so this constructor is the only place its default
            // of 0.25 points is set. Any new constructor must also set it, or it starts at zero.
            MaxDistanceBetweenTextLines = 0.25f;
        }

        /// <summary>
        ///  Gets or sets a value indicating the mode to determine text box by subsequent text pieces
        /// </summary>
        public RecognitionMode Mode { get; set; } = RecognitionMode.Textbox;

        /// <summary>
        /// Gets or sets the horizontal proximity of text fragments, relative to the font size.
        /// Default value is <c>1.5f</c>.
        /// </summary>
        public float RelativeHorizontalProximity { get; set; } = 1.5f;

        /// <summary>
        /// Gets or sets the maximum distance (in points) beyond which the lines should not be combined
        /// into single (EXPERIMENTAL).
        /// </summary>
        public float MaxDistanceBetweenTextLines { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether to recognize list bullets
        /// </summary>
        public bool RecognizeBullets { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether to output end of line \n
        /// </summary>
        public bool AddReturnToLineEnd { get; set; } = true;

        /// <summary>
        ///  Gets or sets the horizontal resolution for rendered images (dpi)
        /// </summary>
        public int ImageResolutionX { get; set; } = 300;

        /// <summary>
        ///  Gets or sets the vertical resolution for rendered images (dpi)
        /// </summary>
        public int ImageResolutionY { get; set; } = 300;

        /// <summary>
        ///  Gets or sets the format of resulting DOC file
        /// </summary>
        public DocFormat Format { get; set; }

        /// <summary>
        /// Gets or sets the batch size for memory saving mode. Default value is 100.
        /// </summary>
        public int BatchSize { get; set; } = 100;

        /// <summary>
        /// Switching to save result to temporary files and merging them after the conversion.
        /// </summary>
        public string MemorySaveModePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether convert type3 fonts.
        /// Default value is false.
        /// </summary>
        public bool ConvertType3Fonts { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to re-save fonts.
        /// </summary>
        /// <remarks>
        /// Default value is true.
        /// </remarks>
        public bool ReSaveFonts { get; set; } = true;

    }
}
