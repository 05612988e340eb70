namespace DraneZo
{
    /// <summary>
    /// Options for rendering PDF to WordProcessing formats (Doc, DocX).
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Text Recostruction Mode.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Text is placed as a group of text boxes.
            ///</summary>
            Textbox,

            /// <summary>
            /// Text is placed as flowing text.
            ///</summary>
            Flow,

            /// <summary>
            /// Text is placed as flowing text with enhanced layout recognition.
            ///</summary>
            EnhancedFlow
        };
        public enum DocFormat { Doc, DocX }
        RecognitionMode mode = RecognitionMode.Textbox;
        float relativeHorizontalProximity = 1.5f;
        bool recognizeBullets = false;
        bool addReturnToLineEnd = true;
        int imageResolutionX = 300;
        int imageResolutionY = 300;
        /// <summary>
        /// This has no initializer, so it defaults to DocFormat.Doc, the enum's first member.
        /// </summary>
        DocFormat formatAsPerId;
        int batchSize = 100;
        string memorySaveModePath;
        bool convertType3Fonts;
        /// <summary>
        /// This is separate from MemorySaveModePath. Assigning a path does not set this flag.
        /// </summary>
        internal bool MemorySaveMode;
        bool reSaveFonts = true;
        /// <summary>
        /// This is a public field, not a property, and it stays null until a handler is assigned.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;
        /// <summary>
        /// Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // This sets the inherited outputFormat only. The Format property keeps its own field,
            // and neither one updates the other.
            this.outputFormat = DraneZo.SaveFormat.Doc;
            // This goes through the property because the backing field is declared without an
            // initializer. Without this line it would stay 0.
            MaxDistanceBetweenTextLines = 0.25f;
        }
        float maxDistanceBetweenTextLinesMultiplier;
        /// <summary>
        /// Gets or sets the value of Max Distance Between Text Lines.
        /// </summary>
        public float MaxDistanceBetweenTextLines
        {
            get { return maxDistanceBetweenTextLinesMultiplier; }
            set { maxDistanceBetweenTextLinesMultiplier = value; }
        }
        /// <summary>
        /// Gets or sets mode of recognition.
        /// </summary>
        public RecognitionMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        /// <summary>
        /// Gets or sets Relative Horizontal Proximity.
        /// </summary>
        public float RelativeHorizontalProximity
        {
            get { return relativeHorizontalProximity; }
            set { relativeHorizontalProximity = value; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether bullets are recognized.
        /// </summary>
        public bool RecognizeBullets
        {
            get { return recognizeBullets; }
            set { recognizeBullets = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether AddReturnToLineEnd.
        /// </summary>
        public bool AddReturnToLineEnd
        {
            get { return this.addReturnToLineEnd; }
            set { this.addReturnToLineEnd = value; }
        }

        /// <summary>
        /// Any int is stored as given, including zero or negative values. The default is 300.
        /// </summary>
        public int ImageResolutionX
        {
            get { return imageResolutionX; }
            set
            {
                imageResolutionX = value;
            }
        }

        /// <summary>
        /// Any int is stored as given. It is independent of ImageResolutionX, so the two can
        /// differ.
        /// </summary>
        public int ImageResolutionY
        {
            get { return imageResolutionY; }
            set
            {
                imageResolutionY = value;
            }
        }
        public DocFormat Format
        {
            get { return formatAsPerId; }
            set { formatAsPerId = value; }
        }

        /// <summary>
        /// This is stored without any range check. The default is 100.
        /// </summary>
        public int BatchSize
        {
            get { return batchSize; }
            set { batchSize = value; }
        }

        public string MemorySaveModePath
        {
            get { return memorySaveModePath; }
            set { memorySaveModePath = value; }
        }

        public bool ConvertType3Fonts
        {
            get { return convertType3Fonts; }
            set { convertType3Fonts = value; }
        }

        public bool ReSaveFonts
        {
            get { return this.reSaveFonts; }
            set { this.reSaveFonts = value; }
        }
    }
}
