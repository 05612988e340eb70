using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Save options for the Pdf to Doc converter
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Left at the enum default, so a new instance uses RecognitionMode.Textbox until Mode is
        /// set. Textbox is declared as 0, so renumbering the enum would change this default.
        /// </summary>
        private RecognitionMode mode;
        private float relativeHorizontalProximity = 1.5f;
        private bool recognizeBullets;
        private bool addReturnToLineEnd = true;
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        /// <summary>
        /// Left at the enum default, so output starts as DocFormat.Doc, which is declared as 0.
        /// This field is separate from the SaveFormat set in the constructor, and neither one
        /// updates the other here.
        /// </summary>
        private DocFormat format;
        private int batchSize = 100;
        /// <summary>
        /// This stays null unless a caller sets it. The setter below accepts null or empty paths
        /// unchanged.
        /// </summary>
        private string memorySaveModePath;
        private bool convertType3Fonts;
        internal bool internalOption;
        private float maxDistanceBetweenTextLines;
        /// <summary>
        /// This defaults to true, unlike ConvertType3Fonts and RecognizeBullets, which start false.
        /// </summary>
        private bool reSaveFonts = true;

        /// <summary>
        /// Handler that receives conversion progress notifications.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // This is fixed to Doc whatever Format is later set to. Changing Format to DocX does
            // not touch SaveFormat.
            SaveFormat = SaveFormat.Doc;
            // This goes through the property instead of a field initializer, so the backing field
            // stays 0 until the constructor runs.
            MaxDistanceBetweenTextLines = 0.25F;
        }

        /// <summary>
        /// Default document mode flow.
        /// </summary>
        public RecognitionMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Property that we use to set the relative horizontal proximity.
        /// If text fragments are separated by a space but the value of this parameter is less than a given value we consider these text fragments as ONE text fragment.
        /// </summary>
        public float RelativeHorizontalProximity
        {
            get { return relativeHorizontalProximity; }
            set { relativeHorizontalProximity = value; }
        }

        /// <summary>
        /// Gets or sets the maximal distance between text lines.
        /// </summary>
        public float MaxDistanceBetweenTextLines
        {
            get { return maxDistanceBetweenTextLines; }
            set { maxDistanceBetweenTextLines = value; }
        }

        /// <summary>
        /// Property that we use to set the saving of bullets.
        /// If this parameter is set to true then we insert bullet symbols for recognized bullets.
        /// </summary>
        public bool RecognizeBullets
        {
            get { return recognizeBullets; }
            set { recognizeBullets = value; }
        }

        /// <summary>
        /// Gets or sets the add return to line end.
        /// false - paragraphs are kept separate by a CR. In this case any other figures cannot float next to a paragraph;
        /// true - the paragraphs are separated by CR/LF control codes and figures can float next to paragraphs. 
        /// </summary>
        public bool AddReturnToLineEnd
        {
            get { return addReturnToLineEnd; }
            set { addReturnToLineEnd = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal resolution of output images.
        /// </summary>
        public int ImageResolutionX
        {
            get { return imageResolutionX; }
            // The value is stored unchecked. It defaults to 300, like ImageResolutionY, and the
            // two axes are set independently.
            set { imageResolutionX = value; }
        }

        /// <summary>
        /// Gets or sets the vertical resolution of output images.
        /// </summary>
        public int ImageResolutionY
        {
            get { return imageResolutionY; }
            set { imageResolutionY = value; }
        }

        /// <summary>
        /// Gets or sets output format.
        /// </summary>
        public DocFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Gets or sets the size of batch.
        /// </summary>
        /// <value>The size of the batch.</value>
        public int BatchSize
        {
            get { return batchSize; }
            // The value is stored unchecked, so zero or negative batch sizes are kept as given.
            set { batchSize = value; }
        }

        /// <summary>
        /// Gets or sets the temp folder path.
        /// </summary>
        public string MemorySaveModePath
        {
            get { return memorySaveModePath; }
            set { memorySaveModePath = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to convert type3 fonts
        /// </summary>
        public bool ConvertType3Fonts
        {
            get { return convertType3Fonts; }
            set { convertType3Fonts = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to resave document fonts to fix issues with incorrect or invalid fonts
        /// </summary>
        public bool ReSaveFonts
        {
            get { return reSaveFonts; }
            set { reSaveFonts = value; }
        }

        /// <summary>
        /// Document output format.
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// The doc format.
            /// </summary>
            Doc = 0,

            /// <summary>
            /// The doc x format.
            /// </summary>
            DocX = 1
        }

        /// <summary>
        /// Document recognition mode.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// The textbox.
            /// </summary>
            Textbox = 0,

            /// <summary>
            /// The flow.
            /// </summary>
            Flow = 1,

            /// <summary>
            /// The enhanced flow.
            /// </summary>
            EnhancedFlow = 2
        }
    }
}
