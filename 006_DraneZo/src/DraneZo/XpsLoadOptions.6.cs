namespace DraneZo
{
    /// <summary>
    /// Provides options that control how a PDF file is created from a XPS file.
    /// </summary>
    /// <example>
    /// <code>
    /// // Use XpsLoadOptions
    /// XpsLoadOptions loadOptions = new XpsLoadOptions();
    /// // Open document
    /// Document document = new Document(inPath, loadOptions);
    /// // Save output
    /// document.Save(outPath);
    /// </code>
    /// </example>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Gets or sets the BatchSize.
        /// </summary>
        /// <example>
        /// <code>
        /// using (var inputXps = new FileStream(dataDir + "input.xps", FileMode.Open))
        /// using (var outputPdf = new FileStream(dataDir + "output.pdf", FileMode.Create))
        /// {
        ///     var options = new XpsLoadOptions { BatchSize = 74 };
        ///
        ///     using (var document = new Document(inputXps, options))
        ///     {
        ///         // Do the job
        ///         // ...
        ///
        ///         // Save the PDF output
        ///         document.Save(outputPdf);
        ///     }
        /// }
        /// </code>
        /// </example>
        public int BatchSize { get; set; } = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="XpsLoadOptions"/> class.
        /// </summary>
        /// <example>
        /// <code>
        /// using (var inputXps = new FileStream(dataDir + "input.xps", FileMode.Open))
        /// using (var outputPdf = new FileStream(dataDir + "output.pdf", FileMode.Create))
        /// {
        ///     var options = new XpsLoadOptions();
        ///
        ///     using (var document = new Document(inputXps, options))
        ///     {
        ///         // Do the job
        ///         // ...
        ///
        ///         // Save the PDF output
        ///         document.Save(outputPdf);
        ///     }
        /// }
        /// </code>
        /// </example>
        public XpsLoadOptions()
        {
            // The format is fixed here, not passed in, so every instance describes XPS input.
            // BatchSize is not checked: it starts at 100, and zero or negative values are stored
            // as given.
            FileFormat = DraneZo.LoadFormat.XPS;
        }
    }
}
