using DraneZo.Facades;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Provides functionality to set attributes to Microsoft Word save.
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Represents the recognition mode for <see cref="DocSaveOptions"/>.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// All text elements are gathered into one textbox per page.
            /// </summary>
            Textbox,

            /// <summary>
            /// Text is reflowed according to lines and paragraphs.
            /// </summary>
            Flow,
            
            /// <summary>
            /// As in <see cref="RecognitionMode.Flow"/>, but the table recognition is improved,
            /// and hyperlinks recognition.
            /// </summary>
            EnhancedFlow
        }

        /// <summary>
        /// Represents supported formats for conversion.
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// Listed first, so it is the value 0: the format field has no initializer, and a new
            /// instance keeps Doc until Format is set.
            /// </summary>
            Doc,
            /// <summary>
            /// Any later member would follow this one, so reordering or inserting before it changes
            /// the default and the stored numeric value of existing members.
            /// </summary>
            DocX
        }

        /// <summary>
        /// Indicates whether to recognize bullets in enumerations.
        /// </summary>
        private bool recognizeBullets;

        /// <summary>
        /// Gets or sets a DOCX or DOC save format for the converted file.
        /// </summary>
        private DocFormat format;

        /// <summary>
        /// Image Resolutions
        /// </summary>
        private int imageResolutionX = 300;

        /// <summary>
        /// Image Resolutions
        /// </summary>
        private int imageResolutionY = 300;

        /// <summary>
        /// Represents the path to the folder for storing temporary files during conversion when the <see cref="IPipelineOptions.MemorySaveMode"/> is set to true.
        /// </summary>
        private string memorySaveModePath;

        /// <summary>
        /// Indicates present settings on saving Type3 fonts as partial outlines.
        /// Default value is false
        /// </summary>
        private bool convertType3Fonts;

        /// <summary>
        /// Divide the number of pages being processed by this value to determine the number of batches.
        /// Default value is 100.
        /// If value is 0 then it means that all pages of the document will be processed as one batch. 
        /// </summary>
        private int batchSize = 100;

        internal bool internalFlag;

        /// <summary>
        /// Indicates whether to re-save fonts extracted from the source <see cref="Pdf.Document"/> during conversion.
        /// </summary>
        private bool reSaveFonts = true;

        /// <summary>
        /// Specifies a maximum distance between two lines of text, before they are considered paragraphs.
        /// </summary>
        private float maxDistanceBetweenTextLines;

        /// <summary>
        /// The defalut value is 1.5.
        /// The horizontal distance between text elements not more than <see cref="RelativeHorizontalProximity"/> * font size is considered being in the same line.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;

        /// <summary>
        /// The defalut value is true.
        /// If it is set to true, after each text line that does not end with sentence delimiter sign a word is added.
        /// </summary>
        private bool addReturnToLineEnd = true;

        /// <summary>
        /// The recognition mode.
        /// </summary>
        private RecognitionMode mode;

        /// <summary>
        /// Fields left without initializers keep the language defaults: Mode is Textbox, Format is
        /// Doc, and RecognizeBullets and ConvertType3Fonts are false.
        /// </summary>
        public DocSaveOptions()
        {
            // This sets the inherited SaveFormat only. It is separate from Format, and nothing
            // shown here keeps the two in step when Format changes afterwards.
            this.SaveFormat = SaveFormat.Doc;
            // The backing field has no initializer, so this is the only place 0.25 is set. Without
            // this line a new instance would start at 0. It goes through the property, so any
            // setter logic added later also applies to the default.
            this.MaxDistanceBetweenTextLines = 0.25f;
        }

        /// <summary>
        /// Represents the recognition mode for <see cref="DocSaveOptions"/>.
        /// </summary>
        public RecognitionMode Mode
        {
            // Returns Textbox until assigned, because Textbox is the first enum member.
            get
            {
                return mode;
            }
            set
            {
                // No check is made here, so an integer cast to RecognitionMode outside the
                // declared members is stored as it is.
                mode = value;
            }
        }

        /// <summary>
        /// The defalut value is 1.5.
        /// The horizontal distance between text elements not more than <see cref="RelativeHorizontalProximity"/> * font size is considered being in the same line.
        /// </summary>
        public float RelativeHorizontalProximity { get => relativeHorizontalProximity; set => relativeHorizontalProximity = value; }

        /// <summary>
        /// Defalut value is 0.25
        /// Specifies a maximum distance (in points) between two lines of text, before they are considered paragraphs.
        /// This factor is multiplied with the font's line height to get the actual maximum distance between lines, 
        /// expressed in points. If no line spacing is present in the text it is evaluated automatically.
        /// </summary>
        public float MaxDistanceBetweenTextLines { get => maxDistanceBetweenTextLines; set => maxDistanceBetweenTextLines = value; }

        /// <summary>
        /// Indicates whether to recognize bullets in enumerations.
        /// </summary>
        public bool RecognizeBullets { get => recognizeBullets; set => recognizeBullets = value; }

        /// <summary>
        /// The defalut value is true.
        /// If it is set to true, after each text line that does not end with sentence delimiter sign a word is added.
        /// </summary>
        public bool AddReturnToLineEnd { get => addReturnToLineEnd; set => addReturnToLineEnd = value; }

        /// <summary>
        /// Image Resolutions
        /// </summary>
        public int ImageResolutionX { get => imageResolutionX; set => imageResolutionX = value; }

        /// <summary>
        /// Image Resolutions
        /// </summary>
        public int ImageResolutionY { get => imageResolutionY; set => imageResolutionY = value; }

        /// <summary>
        /// Gets or sets a DOCX or DOC save format for the converted file.
        /// </summary>
        public DocFormat Format { get => format; set => format = value; }

        /// <summary>
        /// Divide the number of pages being processed by this value to determine the number of batches.
        /// Default value is 100.
        /// If value is 0 then it means that all pages of the document will be processed as one batch. 
        /// </summary>
        public int BatchSize { get => batchSize; set => batchSize = value; }

        /// <summary>
        /// Represents the path to the folder for storing temporary files during conversion when the <see cref="IPipelineOptions.MemorySaveMode"/> is set to true.
        /// </summary>
        public string MemorySaveModePath { get => memorySaveModePath; set => memorySaveModePath = value; }

        /// <summary>
        /// Indicates present settings on saving Type3 fonts as partial outlines.
        /// Default value is false
        /// </summary>
        public bool ConvertType3Fonts { get => convertType3Fonts; set => convertType3Fonts = value; }

        /// <summary>
        /// Indicates whether to re-save fonts extracted from the source <see cref="Pdf.Document"/> during conversion.
        /// </summary>
        public bool ReSaveFonts { get => reSaveFonts; set => reSaveFonts = value; }

        /// <summary>
        /// This is a public field, not a property, so it stays null until a caller assigns a
        /// handler, and code reading it must allow for null.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;
    }
}
