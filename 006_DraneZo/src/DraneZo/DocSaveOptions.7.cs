using System;
using DraneZo.Facades;


namespace DraneZo
{
    /// <summary>
    /// Class DocSaveOptions.
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// With no initializer this starts at RecognitionMode.Textbox, the member valued 0.
        /// </summary>
        private RecognitionMode mode;
        /// <summary>
        /// The default is 1.5, and the setter stores the value without checking it.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;
        private bool recognizeBullets;
        private bool addReturnToLineEnd = true;
        /// <summary>
        /// Both axes default to 300 and are kept separately, so changing one leaves the other as it
        /// was. Neither setter checks the range of the value.
        /// </summary>
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        /// <summary>
        /// With no initializer this starts at DocFormat.Doc, the member valued 0.
        /// </summary>
        private DocFormat format;
        /// <summary>
        /// The default is 100. The setter stores any int as given, so zero or negative values are
        /// not rejected here.
        /// </summary>
        private int batchSize = 100;
        /// <summary>
        /// This stays null until a path is assigned.
        /// </summary>
        private string memorySaveModePath;
        private bool convertType3Fonts;
        private bool reSaveFonts = true;
        internal bool conversionFlag;
        /// <summary>
        /// The zero this field starts with does not last, because the constructor sets 0.25 on
        /// every new instance.
        /// </summary>
        private float maxDistanceBetweenTextLines;
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public RecognitionMode Mode { get => mode; set => mode = value; }
        /// <summary>
        /// Gets or sets the relative horizontal proximity.
        /// </summary>
        /// <value>The relative horizontal proximity.</value>
        public float RelativeHorizontalProximity
        {
            get => relativeHorizontalProximity;
            set => relativeHorizontalProximity = value;
        }
        /// <summary>
        /// Gets or sets the max distance between text lines.
        /// </summary>
        /// <value>The max distance between text lines.</value>
        public float MaxDistanceBetweenTextLines { get => maxDistanceBetweenTextLines; set => maxDistanceBetweenTextLines = value; }
        /// <summary>
        /// Gets or sets a value indicating whether [recognize bullets].
        /// </summary>
        /// <value><c>true</c> if [recognize bullets]; otherwise, <c>false</c>.</value>
        public bool RecognizeBullets { get => recognizeBullets; set => recognizeBullets = value; }
        /// <summary>
        /// Gets or sets a value indicating whether [add return to line end].
        /// </summary>
        /// <value><c>true</c> if [add return to line end]; otherwise, <c>false</c>.</value>
        public bool AddReturnToLineEnd
        {
            get => addReturnToLineEnd;
            set => addReturnToLineEnd = value;
        }
        /// <summary>
        /// Gets or sets the image resolution x.
        /// </summary>
        /// <value>The image resolution x.</value>
        public int ImageResolutionX
        {
            get => imageResolutionX;
            set => imageResolutionX = value;
        }
        /// <summary>
        /// Gets or sets the image resolution y.
        /// </summary>
        /// <value>The image resolution y.</value>
        public int ImageResolutionY
        {
            get => imageResolutionY;
            set => imageResolutionY = value;
        }
        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public DocFormat Format
        {
            get => format;
            set => format = value;
        }
        /// <summary>
        /// Gets or sets the size of the batch.
        /// </summary>
        /// <value>The size of the batch.</value>
        public int BatchSize
        {
            get => batchSize;
            set => batchSize = value;
        }
        /// <summary>
        /// Gets or sets the memory save mode path.
        /// </summary>
        /// <value>The memory save mode path.</value>
        public string MemorySaveModePath { get => memorySaveModePath; set => memorySaveModePath = value; }
        /// <summary>
        /// Gets or sets a value indicating whether [convert type3 fonts].
        /// </summary>
        /// <value><c>true</c> if [convert type3 fonts]; otherwise, <c>false</c>.</value>
        public bool ConvertType3Fonts { get => convertType3Fonts; set => convertType3Fonts = value; }
        /// <summary>
        /// Gets or sets a value indicating whether [re save fonts].
        /// </summary>
        /// <value><c>true</c> if [re save fonts]; otherwise, <c>false</c>.</value>
        public bool ReSaveFonts { get => reSaveFonts; set => reSaveFonts = value; }
        /// <summary>
        /// The custom progress handler
        /// </summary>
        public ConversionProgressEventHandler CustomProgressHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // Every instance gets hhcf set to SaveFormat.Doc. Nothing else in this class assigns
            // it.
            hhcf = DraneZo.SaveFormat.Doc;
            // This goes through the property, and it overrides the field's zero, so a new instance
            // always reports 0.25.
            MaxDistanceBetweenTextLines = 0.25f;
        }

        /// <summary>
        /// Enum DocFormat
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// The doc
            /// </summary>
            Doc = 0,
            /// <summary>
            /// The doc x
            /// </summary>
            DocX = 1
        }

        /// <summary>
        /// Enum RecognitionMode
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// The textbox
            /// </summary>
            Textbox = 0,
            /// <summary>
            /// The flow
            /// </summary>
            Flow = 1,
            /// <summary>
            /// The enhanced flow
            /// </summary>
            EnhancedFlow = 2
        }
    }
}
