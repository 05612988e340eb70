using System;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo
{
    /// <summary>
    /// Provides options for converting PDF to DOC format.
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Specifies Convert engine's text recognition algorythm.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Textbox mode - convert PDF page's artifacts to separate textboxes
            /// </summary>
            Textbox,
            /// <summary>
            /// Flow mode - use PDF TextFragments as source for text frames
            /// </summary>
            Flow,
            /// <summary>
            /// Enhanced flow mode - use text fragments as source for text frames with additional analyzis for recognizing table and list
            /// </summary>
            EnhancedFlow
        }

        /// <summary>
        /// Specifies the format of the result document.
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// The result document is DOC format.
            /// </summary>
            Doc,
            /// <summary>
            /// The result document is DOCX format.
            /// </summary>
            DocX,
        }

        /// <summary>
        /// Enum fields start at their first member, so Mode is Textbox and Format is Doc until set.
        /// RecognizeBullets and ConvertType3Fonts start false.
        /// </summary>
        private RecognitionMode mode;
        private bool recognizeBullets;
        private DocFormat format;
        /// <summary>
        /// Defaults to 1.5. No setter in this class checks its input, so zero, negative or NaN
        /// values are stored as given.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;
        private bool addReturnToLineEnd = true;
        /// <summary>
        /// X and Y resolution are independent fields, both 300 DPI by default. Setting one leaves
        /// the other unchanged.
        /// </summary>
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        private int batchSize = 100;
        /// <summary>
        /// Null until assigned. The setter does not check the path or create the directory.
        /// </summary>
        private string memorySaveModePath;
        private bool convertType3Fonts;
        /// <summary>
        /// Never assigned in this class, so it stays false unless other code in the assembly sets
        /// it.
        /// </summary>
        internal bool internalEnabled;

        /// <summary>
        /// Handler for the conversion progress events.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

        /// <summary>
        /// If true then all fonts used in source pdf document replaces with
        /// newly created by DraneZo fonts.
        /// </summary>
        private bool reSaveFonts = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // Set the format of the document to Doc.
            base.SaveFormat = SaveFormat.Doc;
            // How close lines in a paragraph should be to be joined in the result DOC document.
            MaxDistanceBetweenTextLines = 0.25f;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this 0 is always replaced by the
        /// 0.25 the constructor assigns. The effective default is therefore 0.25, not 0.
        /// </summary>
        private float maxDistanceBetweenTextLines=0f;
        /// <summary>
        /// Mode of the Conversion. It define an algorithm of textboxes arrangements in the result DOC.
        /// </summary>
        public RecognitionMode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }

        /// <summary>
        /// Percentage of possible relative horizontal proximity between textboxes (in flow mode)- the greater it is, the more likely textboxes turn out to be in one paragraph.
        /// </summary>
        public float RelativeHorizontalProximity
        {
            get
            {
                return relativeHorizontalProximity;
            }
            set
            {
                this.relativeHorizontalProximity = value;
            }
        }

        /// <summary>
        /// Relative distance between text lines in one paragraph.
        /// </summary>
        public float MaxDistanceBetweenTextLines
        {
            get { return maxDistanceBetweenTextLines; }
            set { maxDistanceBetweenTextLines = value; }
        }


        /// <summary>
        /// Enables/disables recognizing of the bulleted lists from PDF.
        /// </summary>
        public bool RecognizeBullets
        {
            get
            {
                return this.recognizeBullets;
            }
            set
            {
                this.recognizeBullets = value;
            }
        }

        /// <summary>
        /// If true then all lines will be ended with formatting marks in the result document.
        /// Otherwise - ony end of paragraphs will be marked.
        /// </summary>
        public bool AddReturnToLineEnd
        {
            get
            {
                return addReturnToLineEnd;
            }
            set
            {
                addReturnToLineEnd = value;
            }
        }

        /// <summary>
        /// DPI of the images inserted while converting PDF to DOC. Resolution X.
        /// </summary>
        public int ImageResolutionX
        {
            get
            {
                return imageResolutionX;
            }
            set
            {
                imageResolutionX = value;
            }
        }

        /// <summary>
        /// DPI of the images inserted while converting PDF to DOC. Resolution Y.
        /// </summary>
        public int ImageResolutionY
        {
            get
            {
                return imageResolutionY;
            }
            set
            {
                imageResolutionY = value;
            }
        }

        /// <summary>
        /// This setter stores only the local field and does not touch base.SaveFormat, which the
        /// constructor set to Doc. The two values are held separately, so choosing DocX here leaves
        /// SaveFormat unchanged.
        /// </summary>
        public DocFormat Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        /// <summary>
        /// Represents a quantity of pages, that will be converted at once (100 by default).
        /// </summary>
        public int BatchSize
        {
            get { return batchSize; }
            // Any int is accepted here, including zero or negative values. The default is 100
            // pages per batch.
            set {
                batchSize = value;
            }
        }

        /// <summary>
        /// If set while converting massive pdf files massive files there is a possibility that 
        /// <c>Out of memory exception</c> could be thrown. So to improve performance
        /// you could use this parameter to specify directory that will be used to 
        /// create temporary document where all changes will be saved and that will be used to load result
        /// pages when needed instead of keeping them in memory during conversion.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether fonts should be re saved.
        /// By default it is true.
        /// </summary>
        public bool ReSaveFonts
        {
            // Defaults to true, unlike the other boolean options here.
            get { return this.reSaveFonts; }
            set { this.reSaveFonts = value; }
        }
}
}
