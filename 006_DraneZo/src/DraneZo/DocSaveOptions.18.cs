using System.IO;
using System.Xml.Serialization;
using System.IO.Compression;

namespace DraneZo
{
    /// <summary> 
    /// Represents options how to save the document when saving document to MS Word Processing file formats (doc, docx).
    /// </summary> 

    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        #region PipelineOptions
        /// <summary>
        /// Textbox is also the enum's first member, so the explicit initializer matches the
        /// unassigned default.
        /// </summary>
        private RecognitionMode mode = RecognitionMode.Textbox;
        private bool recognizeBullets;
        /// <summary>
        /// Left unassigned, this is DocFormat.Doc, the first member of the enum.
        /// </summary>
        private DocFormat format;

        /// <summary>
        /// This is null until a path is assigned. The property hands back whatever was stored.
        /// </summary>
        private string memorySaveModePath;

        /// <summary>
        /// This defaults to 1.5, and the setter accepts any float.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;
        private bool addReturnToLineEnd = true;
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        internal bool internalOption;
        private int batchSize = 100;
        /// <summary>
        /// This 0 is only seen before the constructor body runs. Callers get 0.25 unless they set
        /// it.
        /// </summary>
        private float maxDistanceBetweenTextLines = 0;
        private bool convertType3Fonts;
        /// <summary>
        /// This is a public field rather than a property, and it stays null unless a handler is
        /// assigned.
        /// </summary>
        public ConversionProgressEventHandler CustomProgressHandler;
        private bool reSaveFonts = true;

        /// <summary> 
        /// Format the document as.
        /// </summary> 
        public DocFormat Format { get => format; set => format = value; }

        /// <summary> 
        /// Gets or sets a value depending on which the recognition of the original document objects will be performed.
        /// </summary>
        /// <remarks> Currently the property is a stub, left for servicing utility implementation. For further releases -
        /// will be fully developed.</remarks>
        public RecognitionMode Mode { get => mode; set => mode = value; }

        /// <summary> 
        /// Gets or sets a value that determines how much space should be between lines of text to consider them separate text blocks.
        /// </summary>
        public float RelativeHorizontalProximity { get => relativeHorizontalProximity; set => relativeHorizontalProximity = value; }
        
        /// <summary> 
        /// Gets or sets a value that determines the maximum distance between text lines to consider them a single paragraph.
        /// </summary>
        public float MaxDistanceBetweenTextLines { get => maxDistanceBetweenTextLines; set => maxDistanceBetweenTextLines = value; }

        /// <summary> 
        /// Gets or sets a value depending on which the bullets must be recognized during the conversion.
        /// </summary>
        public bool RecognizeBullets { get => recognizeBullets; set => recognizeBullets = value; }
        
        /// <summary>
        /// Set it to false if you need to add graphic element to each text fragment which has its own position. The default is true.
        /// Adding an image for each character in a text page. Suitable for text rotated at some angle.
        /// </summary>
        public bool AddReturnToLineEnd { get => addReturnToLineEnd; set => addReturnToLineEnd = value; }

        /// <summary> 
        /// Gets or sets a value of the image target resolution X.
        /// </summary>
        public int ImageResolutionX
        {
            // Any int, including zero or negative, is stored unchanged.
            get => imageResolutionX; set =>imageResolutionX = value;
        }
        
        /// <summary> 
        /// Gets or sets a value of the image target resolution Y.
        /// </summary>
        public int ImageResolutionY
        {
            // This is stored independently of ImageResolutionX, so the two can differ.
            get => imageResolutionY; set =>imageResolutionY = value;
        }
    /// <summary>
    /// A number of pages processed in each batch. This is used to control memory consumption loading only the required pages. It may influence the process performance.
    /// </summary>
        public int BatchSize
        {
            get => batchSize;
            // The setter does no range check, so zero or negative values pass through as given.
            set => batchSize = value;
        }

    /// <summary>
    /// Gets or sets the MemorySaveModePath property.
    /// Allows to specify the hard disk storage directory to save the temporary data in the low memory save mode. By default is empty.
    /// </summary>
        public string MemorySaveModePath
        {
            get => memorySaveModePath;
            set => memorySaveModePath = value;
        }
      
        /// <summary>
        /// Gets or sets a value for obtaining the converted text as images (useful for type 3 fonts).
        /// </summary>
        public bool ConvertType3Fonts { get => convertType3Fonts; set => convertType3Fonts = value; }
    /// <summary>
    /// Gets or sets the ReSaveFonts property.
    /// </summary>
    public bool ReSaveFonts { get => reSaveFonts; set => reSaveFonts = value; }

    #endregion // PipelineOptions
    /// <summary>
    /// Defines permissible formats for saving MS Word Processing file.
    /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// Compound File Binary Format (.doc).
            /// </summary>
            Doc,
            /// <summary>
            /// Office Open XML WordprocessingML Format (.docx).
            /// </summary>
            DocX
        };

        /// <summary>
        /// Defines permissible modes for text recognition.
        /// Currently the property is a stub, left for servicing utility implementation. For further releases - will be fully developed.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Each text paragraph created as separate textbox.
            /// </summary>
            Textbox,
            /// <summary>
            /// The paragraph text flow in one textbox.
            /// </summary>
            Flow,
            /// <summary>
            /// Enhanced text flow without non-breaking spaces.
            /// </summary>
            EnhancedFlow

        }

        /// <summary>
        /// Base construction runs first, so anything the base constructor sets up is in place
        /// before the two assignments below.
        /// </summary>
        public DocSaveOptions():base()
        {
            this.hcuo = SaveFormat.Doc;
            // This overrides the field initializer of 0, so a new instance starts at 0.25. It goes
            // through the property, which stores the value as given.
            MaxDistanceBetweenTextLines = 0.25f;
        }
    }
}
