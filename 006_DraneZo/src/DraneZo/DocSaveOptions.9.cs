namespace DraneZo
{
    /// <summary>
    /// Options for saving PDF to DOC file.
    /// </summary>
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Recognition mode of DOCX.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Converts pdf to docx and supports large size files.
            /// </summary>
            Textbox,
            /// <summary>
            /// Converts pdf to docx and tries to create tables out of textboxes.
            /// </summary>
            Flow,
            /// <summary>
            /// Converts pdf to docx and more advanced way create tables out of textboxes.
            /// </summary>
            EnhancedFlow
        }

        /// <summary>
        /// Specify save format: "Doc", "DocX". Default value is "Doc".
        /// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// doc format.
            /// </summary>
            Doc,
            /// <summary>
            /// DocX format.
            /// </summary>
            DocX
        }

        /// <summary>
        /// Unset, so it holds the enum's zero value, Textbox.
        /// </summary>
        private RecognitionMode _mode;
        /// <summary>
        /// Starts at 1.5, the default stated on RelativeHorizontalProximity.
        /// </summary>
        private float relativeHorizontalProximity = 1.5f;
        private bool addReturnToLineEnd = true;
        /// <summary>
        /// The horizontal and vertical resolutions are stored separately, both starting at 300;
        /// changing one leaves the other as it was.
        /// </summary>
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        private bool _recognizeBullets = false;
        /// <summary>
        /// Unset, so it holds the enum's zero value, Doc, the documented default.
        /// </summary>
        private DocFormat _format;
        /// <summary>
        /// Defaults to 100 operators per batch; the setter stores any value, including zero or a
        /// negative number, without a range check.
        /// </summary>
        private int _batchSize = 100;
        /// <summary>
        /// Null means no disk folder has been given for memory-saving mode.
        /// </summary>
        private string _memorySaveModePath = null;
        /// <summary>
        /// Internal and without a public property, so it can be set only from within this assembly;
        /// it defaults to false.
        /// </summary>
        internal bool _insertBlankPageOnFailure = false;
        private bool _convertType3Fonts = false;
        /// <summary>
        /// Starts at 0 but is always overwritten in the constructor; change the default there, not
        /// here.
        /// </summary>
        private float _maxDistanceBetweenTextLines = 0;
        private bool _reSaveFonts = true;
         
        /// <summary>
        /// Initializes a new instance of the <see cref="DocSaveOptions"/> class.
        /// </summary>
        public DocSaveOptions()
        {
            // The inherited SaveFormat is set to Doc so that it agrees with Format, which also
            // starts as Doc.
            this.SaveFormat = Pdf.SaveFormat.Doc;
            // This replaces the field's initial 0, so every instance built through this
            // constructor starts with 0.25 as its line-end height.
            MaxDistanceBetweenTextLines = 0.25f;
        }

        /// <summary>
        /// Gets or sets recognition mode of DOC.
        /// </summary>
        public DocSaveOptions.RecognitionMode Mode { get => _mode; set => _mode = value; }
        /// <summary>
        /// Gets or sets the relative horizontal proximity. Default value is 1.5.
        /// </summary>
        public float RelativeHorizontalProximity { get => relativeHorizontalProximity; set => relativeHorizontalProximity = value; }

        /// <summary>
        /// Gets or sets Height value, used to determine line-end in output file.
        /// </summary>
        public float MaxDistanceBetweenTextLines { get => _maxDistanceBetweenTextLines; set => _maxDistanceBetweenTextLines = value; }

        /// <summary>
        /// Gets and sets the value in enabling/diabling ability to recognise bullets.
        /// </summary>
        public bool RecognizeBullets { get => _recognizeBullets; set => _recognizeBullets = value; }

        /// <summary>
        /// With this property, we can set the return to line end option before saving.
        /// </summary>
        public bool AddReturnToLineEnd { get => addReturnToLineEnd; set => addReturnToLineEnd = value; }

        /// <summary>
        /// Gets or sets the resolution of document images.
        /// </summary>
        public int ImageResolutionX { get => imageResolutionX; set => imageResolutionX = value; }

        /// <summary>
        /// Gets or sets the resolution of document images.
        /// </summary>
        public int ImageResolutionY { get => imageResolutionY; set => imageResolutionY = value; }

        /// <summary>
        /// Specify save format. Default value is DraneZo.DocSaveOptions.DocFormat.Doc.
        /// </summary>
        public DocFormat Format { get => _format; set => _format = value; }

        /// <summary>
        /// Gets or sets the batch size for processing operators. Conversion is performed by processing content stream operator loop.
        /// After given size of operator requests, the loop is broken and further conversion is moved to a separate worker.
        /// The loop itself is called again until all operators of the page will be processed.
        /// By default, value is 100.
        /// </summary>
        /// <example>
        /// The following code sample illustrates how to set the batch size.
        /// <code>
	    /// PdfConverter pdfConverter = new PdfConverter();
        ///
        /// pdfConverter.BindPdf("C:/Sample/input.pdf");
        /// DocSaveOptions saveOptions = new DocSaveOptions();
        /// saveOptions.BatchSize = 50;
        ///
        /// Stream imageStream = new FileStream("C:/Sample/output.doc", FileMode.Create);
        ///
        /// pdfConverter.Convert(imageStream, saveOptions);
        /// pdfConverter.Close();
        /// imageStream.Close();
        /// </code>
        /// </example>
        public int BatchSize { get => _batchSize; set => _batchSize = value; }

        /// <summary>
        /// Gets or sets the path to save the document on disk while converting from PDF to save memory.
        /// By default, value is null.
        /// </summary>
        /// <example>
        /// The following code sample illustrates how to use it.
        /// <code>
        /// PdfConverter pdfConverter = new PdfConverter();
        /// 
        /// pdfConverter.BindPdf("C:/Sample/input.pdf");
        /// DocSaveOptions saveOptions = new DocSaveOptions();
        /// saveOptions.MemorySaveModePath = "C:/Sample/";
        ///
        /// Stream imageStream = new FileStream("C:/Sample/output.doc", FileMode.Create);
        /// 
        /// pdfConverter.Convert(imageStream, saveOptions);
        /// pdfConverter.Close();
        /// imageStream.Close();
        /// </code>
        /// </example>
        public string MemorySaveModePath { get => _memorySaveModePath; set => _memorySaveModePath = value; }
        /// <summary>
        /// Convert type 3 fonts to type truetype fonts.
        /// </summary>
        public bool ConvertType3Fonts { get => _convertType3Fonts; set => _convertType3Fonts = value; }

        /// <summary>
        /// Exposes _reSaveFonts, which defaults to true.
        /// </summary>
        public bool ReSaveFonts { get => _reSaveFonts; set => _reSaveFonts = value; }

        /// <summary>
        /// Represents a handler for tracking the progress of a conversion operation.
        /// </summary>
        /// <remarks>Use this handler to monitor progress during long-running conversion tasks, such as
        /// converting files or data formats. The handler is typically assigned before starting the conversion and will
        /// be invoked at regular intervals to report progress updates. This allows user interfaces or other consumers
        /// to display feedback on the conversion status.</remarks>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;
    }
}
