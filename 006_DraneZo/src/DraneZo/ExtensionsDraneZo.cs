namespace DraneZo
{
    /// <summary>
    /// Provides options that control how an XPS file is loaded by <see cref="T:DraneZo.Document" />.
    /// </summary>
    /// <example>
    /// The following example demonstrates how to load an XPS document with custom settings.
    /// <code language="csharp">
    /// // Load an XPS document
    /// Document doc = new Document(@"C:\Files\input.xps");
    /// 
    /// // Save the document to PDF format
    /// doc.Save(@"C:\output.pdf");
    /// </code>
    /// </example>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Fixes FileFormat to XPS for every instance; the batch size starts at 100.
        /// </summary>
        public XpsLoadOptions() 
        { 
            FileFormat = LoadFormat.XPS; 
        }

        /// <summary>
        /// Stored as given; zero or negative values are not rejected here.
        /// </summary>
        private int myBatchSize = 100;

        /// <summary>
        /// Gets or sets the size of the buffer while converting.
        /// </summary>
        public int BatchSize { get { return this.myBatchSize; } set { this.myBatchSize = value; } }
    }

    /// <summary>
    /// Provides options that control how a PDF document is converted to XPS format.
    /// </summary>
    /// <example>
    /// The following example demonstrates how to convert a PDF document to XPS format using custom save options.
    /// <code language="csharp">
    /// // Load a PDF document
    /// Document doc = new Document(@"C:\Files\input.pdf");
    ///
    /// // Create XPS save options and enable transparent text
    /// XpsSaveOptions options = new XpsSaveOptions
    /// {
    ///     SaveTransparentTexts = true
    /// };
    ///
    /// // Save the document in XPS format
    /// doc.Save(@"C:\output.xps", options);
    /// </code>
    /// </example>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Defaults are: new imaging engine on, embedded TrueType fonts on, transparent texts off,
        /// no default font (null) and a batch size of 100.
        /// </summary>
        private bool myUseNewImagingEngine = true;
        private string myDefaultFont;
        private bool myUseEmbeddedTrueTypeFonts = true;
        private bool mySaveTransparentTexts;
        /// <summary>
        /// Stored as given; zero or negative values are not rejected here.
        /// </summary>
        private int myBatchSize = 100;
        /// <summary>
        /// Initializes a new instance of the <see cref="XpsSaveOptions"/> class with default settings.
        /// </summary>
        public XpsSaveOptions() 
        { 
            // Set the output format to XPS when converting a PDF document using this save options.
            FileFormat = SaveFormat.Xps; 
        }

        /// <summary>
        /// Gets or sets a value indicating whether transparent text should be preserved during <c>PDF</c> to <c>XPS</c> conversion.
        /// </summary>
        /// <value>
        ///  Set to <c>true</c> to save transparent text; set to <c>false</c> to remove transparent text during conversion.
        /// The default value is <c>false</c>.
        /// </value>
        /// <example>
        /// The following example shows how to preserve transparent text during <c>PDF</c> to <c>XPS</c> conversion.
        /// <code language="csharp">
        /// // Load a PDF document
        /// Document doc = new Document(@"C:\Files\input.pdf");
        /// 
        /// // Create XPS save options
        /// XpsSaveOptions options = new XpsSaveOptions
        /// {
        ///     // Keep transparent text in the converted XPS file
        ///     SaveTransparentTexts = true
        /// };
        /// 
        /// // Convert the PDF document to XPS and save the result
        /// doc.Save(@"C:\output.xps", options);
        /// </code>
        /// </example>
        public bool SaveTransparentTexts { get { return this.mySaveTransparentTexts; } set { this.mySaveTransparentTexts = value; } }

        /// <summary>
        /// Gets or sets the size of the buffer while converting.
        /// </summary>
        public int BatchSize { get { return this.myBatchSize; } set { this.myBatchSize = value; } }

        /// <summary>
        /// Gets or sets the default font name used when required fonts are unavailable.
        /// </summary>
        /// <value>
        ///  A font name used as a fallback when the original document font is missing. The default behavior depends on the converter implementation.
        /// </value>
        /// <example>
        /// The following example sets a default font for the <c>PDF</c> to <c>XPS</c> conversion.
        /// <code language="csharp">
        /// // Create XPS save options and specify the fallback font
        /// var options = new XpsSaveOptions
        /// {
        ///     DefaultFont = "Arial"
        /// };
        /// 
        /// // Load the source PDF document
        /// Document doc = new Document(@"C:\source.pdf");
        /// 
        /// // Save the document as XPS using the configured save options
        /// doc.Save(@"C:\result.xps", options);
        /// </code>
        /// </example>
        public string DefaultFont { get { return this.myDefaultFont; } set { this.myDefaultFont = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to use embedded True Type Fonts (<c>TTF</c>) in the converted <c>X-P-S</c> document.
        /// </summary>
        /// <value>
        ///  <c>true</c> to use embedded <c>TTF</c> fonts;<c>false</c> to use non-built-in fonts.
        /// </value>
        /// <example>
        /// The following example shows how to convert a PDF document to X-P-S while preserving embedded <c>TTF</c> fonts.
        /// <code language="csharp">
        /// // Load the PDF file
        /// Document doc = new Document(@"c:\sample.pdf");
        /// 
        /// // Configure X-P-S save options
        /// XpsSaveOptions options = new XpsSaveOptions
        /// {
        ///     UseEmbeddedTrueTypeFonts = true
        /// };
        /// doc.Save(@"c:\result-TTF.xps", options);
        /// </code>
        /// </example>
        public bool UseEmbeddedTrueTypeFonts 
        { 
            get { return this.myUseEmbeddedTrueTypeFonts; } 
            set { this.myUseEmbeddedTrueTypeFonts = value; } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether the new imaging engine is used when rendering PDF images.
        /// </summary>
        /// <value>
        /// <c>true</c> to use the new imaging engine; otherwise, <c>false</c>.
        /// </value>
        [System.Obsolete("UseNewImagingEngine is deprecated", false)]
        public bool UseNewImagingEngine { get { return this.myUseNewImagingEngine; } set { this.myUseNewImagingEngine = value; } }
    }

    /// <summary>
    /// Provides options that control how an <c>XSL-FO</c> document is loaded and processed by the reader.
    /// </summary>
    /// <example>
    /// The following example sets <see cref="XslFoLoadOptions.ParsingErrorsHandlingType" /> to
    /// <see cref="F:DraneZo.XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore" />.
    /// <code language="csharp">
    /// XslFoLoadOptions loadOptions = new XslFoLoadOptions(xslFoFilePath);
    /// 
    /// loadOptions.ParsingErrorsHandlingType = XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore;
    /// </code>
    /// </example>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// TryIgnore is first, so it has the value zero and is the default of
        /// ParsingErrorsHandlingType. Reordering the members changes that default.
        /// </summary>
        public enum ParsingErrorsHandlingTypes { TryIgnore, ThrowExceptionImmediately, InvokeCustomHandler }
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;
        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions" /> class.
        /// </summary>
        public XslFoLoadOptions() { this.FileFormat = LoadFormat.XSLFO; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions" /> class using the specified <c>XSLT</c> resource path.
        /// </summary>
        /// <param name="xslFile">The <c>XSLT</c> resource. This value must not be <c>null</c>.</param>
        public XslFoLoadOptions(string xslFile) : base(xslFile) { this.FileFormat = LoadFormat.XSLFO; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions" /> class using the specified <c>XSLT</c> stream.
        /// </summary>
        /// <param name="xslStream">The <c>XSLT</c> stream. This value must not be <c>null</c>.</param>
        public XslFoLoadOptions(System.IO.Stream xslStream) : base(xslStream) { this.FileFormat = LoadFormat.XSLFO; }
        /// <summary>
        /// Null until set; the path is neither checked nor normalised on assignment.
        /// </summary>
        private string myBasePath;
        /// <summary>
        /// Gets or sets base path used to resolve relative URIs (e.g. images or other external resources).
        /// </summary>
        public string BasePath { get { return this.myBasePath; } set { this.myBasePath = value; } }
        /// <summary>
        /// Null until set. The list is kept by reference, so later changes to it are seen through
        /// these options.
        /// </summary>
        private System.Xml.Xsl.XsltArgumentList myXsltArgumentList;
        /// <summary>
        /// Gets or sets the <see cref="System.Xml.Xsl.XsltArgumentList" />.
        /// </summary>
        public System.Xml.Xsl.XsltArgumentList XsltArgumentList { get { return this.myXsltArgumentList; } set { this.myXsltArgumentList = value; } }
        internal string resolvedPath;
    }
}
