#nullable enable

namespace DraneZo
{
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        
        
        private RecognitionMode mode;

        /// <summary>
        /// Recognition Mode.
        /// </summary>
        public RecognitionMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }
        
        
        /// <summary>
        /// Defaults to 1.5 unless set.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;

        /// <summary>
        /// Specifies how close the text paragraphs of the input document are located
        /// with respect to each other to be assigned to the same list (without bullet).
        /// </summary>
        public float RelativeHorizontalProximity
        {
            get
            {
                return relativeHorizontalProximity;
            }
            set
            {
                relativeHorizontalProximity = value;
            }
        }
        
        
        private float maxDistanceBetweenTextLines;

        /// <summary>
        /// The maximum distance between text lines when they belong to the same paragraph.
        /// </summary>
        public float MaxDistanceBetweenTextLines
        {
            get
            {
                return maxDistanceBetweenTextLines;
            }
            set
            {
                maxDistanceBetweenTextLines = value;
            }
        }
        
        
        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        private bool recognizeBullets;

        /// <summary>
        /// Whether to treat the bullets and numbered lists as Word markers or leave the items as text.
        /// </summary>
        public bool RecognizeBullets
        {
            get
            {
                return recognizeBullets;
            }
            set
            {
                recognizeBullets = value;
            }
        }
        
        
        private bool addReturnToLineEnd = true;

        /// <summary>
        /// Whether to add the carriage return after every text line.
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
        /// None of the setters in this class validate their values: zero or negative resolutions,
        /// batch sizes and distances are stored as given.
        /// </summary>
        private int imageResolutionX = 300;

        /// <summary>
        /// Output image resolution (by X)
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

        
        private int imageResolutionY = 300;

        /// <summary>
        /// Output image resolution (by Y)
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

        public DocSaveOptions()
        {
            // Sets hdgv to SaveFormat.Doc in every instance; it is not changed here when Format is
            // later set to DocX.
            hdgv = DraneZo.SaveFormat.Doc;
            // Overrides the field's zero default, so new options start at 0.25 rather than 0.
            this.MaxDistanceBetweenTextLines = 0.25f;
        }

        
        private DocFormat format;
        /// <summary>
        /// Output format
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
        /// Defaults to 100 unless set.
        /// </summary>
        private int batchSize = 100;

        /// <summary>
        /// Batch size
        /// </summary>
        public int BatchSize
        {
            get
            {
                return batchSize;
            }
            set
            {
                batchSize = value;
            }
        }

        
        /// <summary>
        /// Stays null until a path is assigned.
        /// </summary>
        private string memorySaveModePath = null;

        /// <summary>
        /// Path for temporary images for memory save mode.
        /// </summary>
        public string MemorySaveModePath
        {
            get
            {
                return memorySaveModePath;
            }
            set
            {
                memorySaveModePath = value;
            }
        }

        
        private bool convertType3Fonts = false;

        public bool ConvertType3Fonts
        {
            get
            {
                return this.convertType3Fonts;
            }
            set
            {
                this.convertType3Fonts = value;
            }
        }
        
        private bool reSaveFonts = true;

        public bool ReSaveFonts
        {
            get
            {
                return this.reSaveFonts;
            }
            set
            {
                this.reSaveFonts = value;
            }
        }

        internal bool internalFlag = false;

        /// <summary>
        /// A public field rather than a property, so it is null unless a caller assigns a handler.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

		/// <summary>
		/// Textbox is the first member and so the value 0, which makes it the default for Mode;
		/// reordering the members changes that default.
		/// </summary>
		public enum RecognitionMode
        {
            Textbox,
            Flow,
            EnhancedFlow
        }

        /// <summary>
        /// Doc is the value 0 and therefore the default for Format; reordering the members changes
        /// that default.
        /// </summary>
        public enum DocFormat
        {
            Doc,
            DocX
        }
    }
}
