namespace DraneZo
{
    /// <summary>
    /// Options for converting PDF ducument to doc format.
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Starts as RecognitionMode.Textbox, the enum's zero value.
        /// </summary>
        private RecognitionMode mode;
        /// <summary>
        /// Default 1.5, as the property summary states.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;        
        private bool recognizeBullets;
        /// <summary>
        /// Defaults to true, so a line break is written after each text line unless this is turned
        /// off.
        /// </summary>
        private bool addReturnToLineEnd = true;
        /// <summary>
        /// Both resolutions default to 300; the setters store any value as given, including zero or
        /// negative ones.
        /// </summary>
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        /// <summary>
        /// Starts as DocFormat.Doc, the enum's zero value.
        /// </summary>
        private DocFormat format;
        private string memorySaveModePath;
        private bool convertType3Fonts;
        /// <summary>
        /// Default of 100 pages per batch; the setter stores any value as given.
        /// </summary>
        private int batchSize = 100;
        private bool reSaveFonts = true;
        internal bool LegacyFormatting;
        /// <summary>
        /// Left at 0 by the field; the constructor gives it 0.25.
        /// </summary>
        private float maxDistanceBetweenTextLines;

        /// <summary>
        /// Handler that receives conversion progress notifications.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

        /// <summary>
        /// Defines Document text recognition mode.
        /// </summary>
        public RecognitionMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Tells the maximal proximity between 2 lines so that to consider them to be in the same frame.(defult value = 1.5)
        /// </summary>
        public float RelativeHorizontalProximity
        {
            get { return relativeHorizontalProximity; }
            set { relativeHorizontalProximity = value; }
        }

        /// <summary>
        /// Gets or sets max distance between text lines to form new paragraph.
        /// </summary>        
        public float MaxDistanceBetweenTextLines
        {
            get { return maxDistanceBetweenTextLines; }
            set { maxDistanceBetweenTextLines = value; }
        }
        /// <summary>
        /// Indicates wether the bullets and numbering should be recognized and converted to MS Word lists.
        /// </summary>
        public bool RecognizeBullets
        {
            get { return recognizeBullets; }
            set { recognizeBullets = value; }
        }

        /// <summary>
        /// Extra settings for flow mode. If flag is set,the linebreak "&#x0013;" will be written after
        /// each drawn text-line for every page in Flow mode to be able to restore lines in conversion back.(default is True)
        /// </summary>
        public bool AddReturnToLineEnd
        {
            get { return addReturnToLineEnd; }
            set { addReturnToLineEnd = value; }
        }

        /// <summary>
        /// Image resolution while converting.
        /// </summary>
        public int ImageResolutionX
        {
            get { return imageResolutionX; }
            set { imageResolutionX = value; }
        }
        
        /// <summary>
        /// Image resolution while converting.
        /// </summary>
        public int ImageResolutionY
        {
            get { return imageResolutionY; }
            set { imageResolutionY = value; }
        }

        /// <summary>
        /// Output document format.
        /// </summary>
        public DocFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>        
        /// Defines how much pages to process at a batch. (Works only in Flow mode)
        /// </summary>
        public int BatchSize
        {
            get { return batchSize; }
            set { batchSize = value; }
        }

        /// <summary>
        /// Defines a temp directory for a intermediate pdf saving (safe mode). The intermediate files will deleted when process of conversion is completed. (Works only in Flow mode)
        /// </summary>
        public string MemorySaveModePath {
            get { return memorySaveModePath; }
            set { memorySaveModePath = value; }
        }

        /// <summary>
        /// Convert vector fonts on pages into raster fonts within TrueType fonts. Works only for Type 3 fonts; default is false.
        /// </summary>
        public bool ConvertType3Fonts
        {
            get { return convertType3Fonts; }
            set { convertType3Fonts = value; }
        }

        /// <summary>
        /// Resave MSO embedded fonts; default is True.
        /// </summary>
        public bool ReSaveFonts
        {
            get { return reSaveFonts; }
            set { reSaveFonts = value; }
        }

        /// <summary>
        /// Available Document formats.
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// Binary doc (Word 97-2003) format.
            /// </summary>
            Doc,
            /// <summary>
            /// Open XML (Word 2007) format.
            /// </summary>
            DocX
        }

        /// <summary>
        /// Available document text recognition modes.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Textbox is the first member, so it is the value a new instance starts with;
            /// reordering these members changes the default Mode.
            /// </summary>
            Textbox,
            Flow,
            EnhancedFlow
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // Always set to SaveFormat.Doc here, whichever value Format holds; Format starts as
            // DocFormat.Doc, the first member of that enum.
            hcfu = SaveFormat.Doc;
            // The paragraph gap default lives here, not on the field; without this line a new
            // instance would start at 0.
            MaxDistanceBetweenTextLines = 0.25f;
        }
    }
}
