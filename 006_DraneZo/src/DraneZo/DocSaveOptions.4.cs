using System;

namespace DraneZo
{
    /// <summary>
    /// Allows to specify options for conversion to DOC format.
    /// </summary>
    public class DocSaveOptions: UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Left unassigned, so the mode starts as Textbox, the enum's zero value, as the Mode
        /// summary states.
        /// </summary>
        private RecognitionMode recognitionMode;
        /// <summary>
        /// Measured against font size rather than as an absolute distance: at a 12-point font the
        /// default 1.5 amounts to 18 points.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;
        /// <summary>
        /// Starts false, so bullets are recognized only when this is turned on.
        /// </summary>
        private bool recognizeBullets;
        private bool addReturnToLineEnd = true;
        /// <summary>
        /// Both resolutions start at 300, and their setters store any value unchecked, including
        /// zero or negative numbers.
        /// </summary>
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        /// <summary>
        /// This parameter is related to Doc format only. Defines conversion batch size (number of pages in one converted block), 
        /// default value is 100.
        /// </summary>
        private int batchSize = 100;
        /// <summary>
        /// Left unassigned, so the format starts as Doc, the enum's zero value.
        /// </summary>
        private DocFormat format;
        /// <summary>
        /// Null until set.
        /// </summary>
        private string memorySaveModePath;
        /// <summary>
        /// Starts false, so Type3 fonts are converted only when this is turned on.
        /// </summary>
        private bool convertType3Fonts;
        internal bool internalFlag;
        private float maxDistanceBetweenTextLines;
        /// <summary>
        /// This parameter is related to Doc format only. Defines whether to re-save documents fonts after conversion. Default 
        /// value = true.
        /// </summary>
        private bool reSaveFonts = true;
        /// <summary>
        /// Defines the conversion progress event handler.
        /// </summary>
        public ConversionProgressEventHandler CustomProgressHandler;
        /// <summary>
        /// Specify recognition mode for DOC save options.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Each text fragment is added to a separate text box of MS Word document.
            /// </summary>
            Textbox,
            /// <summary>
            /// Sequential algorithm of text recognition.
            /// </summary>
            Flow,
            /// <summary>
            /// Enhanced flow mode.
            /// </summary>
            EnhancedFlow
        }

        /// <summary>
        /// Defines the format of the resulting document
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// Document will be saved in DOC format
            /// </summary>
            Doc,
            /// <summary>
            /// Document will be saved in DOCX format
            /// </summary>
            DocX
        }

        /// <summary>
        /// A default constructor.
        /// </summary>
        public DocSaveOptions()
            : base()
        {
            // The base-class field is fixed to Doc here no matter what Format holds; Doc versus
            // DocX is chosen only through Format, which starts at Doc.
            hine = DraneZo.SaveFormat.Doc;
            // Unlike the other defaults, this one is set in the constructor body, so it is
            // assigned after base() returns; without this line the field would stay at 0.
            MaxDistanceBetweenTextLines = 0.25f;
        }

        /// <summary>
        /// Gets or sets recognition mode. Default value is RecognitionMode.Textbox
        /// </summary>
        public RecognitionMode Mode
        {
            get { return recognitionMode; }
            set { recognitionMode = value; }
        }

        /// <summary>
        /// Gets or sets relative horizontal proximity (in comparison with font size).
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
        /// Gets or sets a value indicatory that bullets in MS Word document must be recognized or not.
        /// </summary>
        public bool RecognizeBullets
        {
            get { return recognizeBullets; }
            set { recognizeBullets = value; }
        }

        /// <summary>
        /// Gets or sets a value indicatory that new line character at the end of MS Word document lines is needed or not.
        /// </summary>
        public bool AddReturnToLineEnd
        {
            get { return addReturnToLineEnd; }
            set { addReturnToLineEnd = value; }
        }

        /// <summary>
        /// Gets or sets horizontal images resolution.
        /// </summary>
        public int ImageResolutionX
        {
            get { return imageResolutionX; }
            set { imageResolutionX = value; }
        }

        /// <summary>
        /// Gets or sets vertical images resolution.
        /// </summary>
        public int ImageResolutionY
        {
            get { return imageResolutionY; }
            set { imageResolutionY = value; }
        }

        /// <summary>
        /// Gets or sets format of the document (doc or docx)
        /// </summary>
        public DocSaveOptions.DocFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        ///<summary>
        /// This parameter is related to Doc format only. Defines conversion batch size (number of pages in one converted block), 
        ///default value is 100.
        ///</summary>
        public int BatchSize
        {
            // Stored as given, with no check for zero or negative page counts.
            get { return batchSize; }
            set { batchSize = value; }
        }

        /// <summary>
        /// Gets or sets path for MemorySaveMode
        /// </summary>
        public string MemorySaveModePath
        {
            get { return memorySaveModePath; }
            set { memorySaveModePath = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is necessary to convert Type3 fonts in PDF document to 
        /// regular True Type fonts during conversion to MS Word documents.
        /// </summary>
        public bool ConvertType3Fonts
        {
            get { return convertType3Fonts; }
            set { convertType3Fonts = value; }
        }

        /// <summary>
        /// This parameter is related to Doc format only. Defines whether to re-save documents fonts after conversion. Default 
        /// value = true.
        /// </summary>
        public bool ReSaveFonts
        {
            get { return reSaveFonts; }
            set { reSaveFonts = value; }
        }
    }
}
