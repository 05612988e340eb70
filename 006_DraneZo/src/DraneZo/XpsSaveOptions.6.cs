namespace DraneZo
{
    /// <summary>
    /// Options that control how a PDF is exported to XPS.
    /// </summary>
    /// <example>
    /// <code>
    /// // Use XpsSaveOptions
    /// XpsSaveOptions saveOptions = new XpsSaveOptions();
    /// // Open document
    /// Document document = new Document(inPath);
    /// // Save output
    /// document.Save(outPath, saveOptions);
    /// </code>
    /// </example>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {

        /// <summary>
        /// Gets or sets the SaveTransparentTexts.
        /// </summary>
        public bool SaveTransparentTexts { get; set; }

        /// <summary>
        /// The default of 100 matches XpsLoadOptions. The setter stores any value with no range
        /// check, zero and negatives included.
        /// </summary>
        int batchSize = 100;
        /// <summary>
        /// Gets or sets the BatchSize.
        /// </summary>
        /// <example>
        /// <code>
        /// using (var input = new FileStream(dataDir + "input.pdf", FileMode.Open))
        /// using (var output = new FileStream(dataDir + "output.xps", FileMode.Create))
        /// {
        ///     var document = new Document(input);
        ///
        ///     // Initialize the options and set some properties
        ///     var options = new XpsSaveOptions
        ///     {
        ///         // Set the size of the batches for processing
        ///         BatchSize = 74
        ///     };
        ///
        ///     // Save the document
        ///     document.Save(output, options);
        /// }
        /// </code>
        /// </example>
        public int BatchSize { get { return batchSize; } set { batchSize = value; } }

        /// <summary>
        /// Starts null. The setter stores the name as given, without checking that such a font
        /// exists.
        /// </summary>
        string defaultFont;
        /// <summary>
        /// Gets or sets the default font that will be used when rendering the document.
        /// </summary>
        /// <example>
        /// <code>
        /// // Initialize a new Document from an existing PDF and configure the options
        /// Document pdfDocument = new Document(dataDir + "input.pdf");
        /// // Initialize the options and set some properties
        /// var options = new XpsSaveOptions
        /// {
        ///     // Set the default font
        ///     DefaultFont = "ariel"
        /// };
        /// // Save the document
        /// pdfDocument.Save(dataDir + "output.xps", options);
        /// </code>
        /// </example>
        public string DefaultFont { get { return defaultFont; } set { defaultFont = value; } }

        /// <summary>
        /// Defaults to true, so embedded TrueType fonts are used unless a caller turns this off.
        /// </summary>
        bool useEmbeddedTrueTypeFonts = true;
        /// <summary>
        /// Gets or sets a value indicating whether embedded TrueType fonts are used when rendering XPS documents.
        /// </summary>
        /// <example>
        /// <code>
        /// // Initialize a new Document from an existing PDF and configure the options
        /// Document pdfDocument = new Document(dataDir + "input.pdf");
        /// // Initialize the options and set some properties
        /// var options = new XpsSaveOptions
        /// {
        ///     // Set the flag
        ///     UseEmbeddedTrueTypeFonts = true
        /// };
        /// // Save the document
        /// pdfDocument.Save(dataDir + "output.xps", options);
        /// </code>
        /// </example>
        public bool UseEmbeddedTrueTypeFonts { get { return useEmbeddedTrueTypeFonts; } set { useEmbeddedTrueTypeFonts = value; } }

        /// <summary>
        /// Obsolete gives only a warning, so code that sets this still compiles. The value is still
        /// stored and defaults to true.
        /// </summary>
        bool useNewImagingEngine = true;
        /// <summary>
        /// Gets or sets a flag for using new imaging engine.
        /// </summary>
        [System.Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine { get { return useNewImagingEngine; } set { useNewImagingEngine = value; } }
        /// <summary>
        /// Initializes a new instance of the <see cref="XpsSaveOptions"/> class.
        /// </summary>
        /// <example>
        /// <code>
        /// // Create an instance of the XpsSaveOptions class
        /// XpsSaveOptions oxps = new XpsSaveOptions();
        /// </code>
        /// </example>
        public XpsSaveOptions()
        {
            // Assigned after the base constructor runs, so this overrides any format the base set.
            SaveFormat = SaveFormat.Xps;
        }
    }
}
