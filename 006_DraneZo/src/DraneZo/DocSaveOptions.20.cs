/*
 * Holds the settings for saving as Doc or DocX, on top of UnifiedSaveOptions and the
 * IPipelineOptions contract. Each option lives in a private field whose initializer gives its
 * default. A property reads and writes that field directly, with no validation or side effects.
 * The constructor sets the inherited hbpv to SaveFormat.Doc and sets the text-line distance, so a
 * new instance needs no further setup calls. The two nested enums supply the choices for Format
 * and Mode.
 */
namespace DraneZo
{
    public class DocSaveOptions : DraneZo.UnifiedSaveOptions, DraneZo.IPipelineOptions
    {
        /// <summary>
        /// Never initialized, so it starts at the enum's zero value, RecognitionMode.Textbox.
        /// </summary>
        private DraneZo.DocSaveOptions.RecognitionMode mode;
        
        private float relativeHorizontalProximity = 1.5f;
        
        private bool recognizeBullets;
        
        private bool addReturnToLineEnd = true;
        
        private int imageResolutionX = 300;
        
        private int imageResolutionY = 300;
        
        /// <summary>
        /// Starts at DocFormat.Doc (0). Changing Format leaves the inherited hbpv set by the
        /// constructor unchanged.
        /// </summary>
        private DraneZo.DocSaveOptions.DocFormat format;
        
        private int batchSize = 100;
        
        private string memorySaveModePath;
        
        private bool convertType3Fonts;
        
        /// <summary>
        /// Only code in the same assembly can reach this flag, and no property exposes it. It is
        /// false unless that code sets it.
        /// </summary>
        internal bool isInternalEnabled;
        
        /// <summary>
        /// The field itself starts at 0, but the constructor assigns 0.25f through the property. A
        /// freshly built instance therefore reads 0.25, not 0.
        /// </summary>
        private float maxDistanceBetweenTextLines;
        
        /// <summary>
        /// This is a public field rather than an event or property, so callers assign or replace it
        /// directly. It stays null until a caller assigns a handler.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;
        
        private bool reSaveFonts = true;
        
        public DocSaveOptions()
        {
            // The output format is fixed here in the inherited field, independent of the DocFormat
            // value chosen later.
            this.hbpv = DraneZo.SaveFormat.Doc;
            this.MaxDistanceBetweenTextLines = 0.25f;
        }
        
        public DraneZo.DocSaveOptions.RecognitionMode Mode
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
        
        public float RelativeHorizontalProximity
        {
            get
            {
                return this.relativeHorizontalProximity;
            }
            
            set
            {
                this.relativeHorizontalProximity = value;
            }
        }
        
        public float MaxDistanceBetweenTextLines
        {
            get
            {
                return this.maxDistanceBetweenTextLines;
            }
            
            set
            {
                this.maxDistanceBetweenTextLines = value;
            }
        }
        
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
        
        public bool AddReturnToLineEnd
        {
            get
            {
                return this.addReturnToLineEnd;
            }
            
            set
            {
                this.addReturnToLineEnd = value;
            }
        }
        
        public int ImageResolutionX
        {
            get
            {
                return this.imageResolutionX;
            }
            
            set
            {
                this.imageResolutionX = value;
            }
        }
        
        public int ImageResolutionY
        {
            get
            {
                return this.imageResolutionY;
            }
            
            set
            {
                this.imageResolutionY = value;
            }
        }
        
        public DraneZo.DocSaveOptions.DocFormat Format
        {
            get
            {
                return this.format;
            }
            
            set
            {
                this.format = value;
            }
        }
        
        /// <summary>
        /// The setter accepts any int unchanged, including zero or negative values. The default is
        /// 100.
        /// </summary>
        public int BatchSize
        {
            get
            {
                return this.batchSize;
            }
            
            set
            {
                this.batchSize = value;
            }
        }
        
        /// <summary>
        /// Stays null until set. The setter stores whatever string it receives, null included.
        /// </summary>
        public string MemorySaveModePath
        {
            get
            {
                return this.memorySaveModePath;
            }
            
            set
            {
                this.memorySaveModePath = value;
            }
        }
        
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
        
        /// <summary>
        /// The numeric values are explicit, so the default field value of 0 always maps to Doc.
        /// </summary>
        public enum DocFormat
        {
            
            Doc = 0,
            
            DocX = 1,
        }
        
        /// <summary>
        /// Textbox is 0, so it is the mode any unset RecognitionMode field holds.
        /// </summary>
        public enum RecognitionMode
        {
            
            Textbox = 0,
            
            Flow = 1,
            
            EnhancedFlow = 2,
        }
    }
}
