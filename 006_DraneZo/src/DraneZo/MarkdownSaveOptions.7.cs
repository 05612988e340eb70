namespace DraneZo
{
    /// <summary>
    /// Class representing the Markdown conversion Options.
    /// </summary>
    public class MarkdownSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Only SetStoredText writes this field and only GetStoredText reads it; it stays null
        /// until SetStoredText is called.
        /// </summary>
        private string documentFileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkdownSaveOptions"/> class.
        /// </summary>
        public MarkdownSaveOptions()
        {
            // AreaToExtract, UseImageHtmlTag and HeadingLevels are not assigned here, so they keep
            // their type defaults (false for UseImageHtmlTag).
            ExtractVectorGraphics = false;
            // Starts as an empty string rather than null.
            ResourcesDirectoryName = string.Empty;
            // Sets the inherited output format; no other member of this class changes it.
            OutputFormat = SaveFormat.Markdown;
            HeadingRecognitionStrategy = HeadingRecognitionStrategy.Auto;
            LineBreakStyle = LineBreakStyle.Auto;
            EmphasisStyle = EmphasisStyle.Asterisk;
            HeadingStyle = HeadingStyle.Atx;
            // bool properties default to false, so this assignment is what makes the conversion
            // enabled by default, as its summary says; removing it turns the conversion off.
            SubscriptAndSuperscriptConversion = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether enable vector graphics extractor flag.  
        /// </summary>
        public bool ExtractVectorGraphics { get; set; }

        /// <summary>
        /// Gets or sets the rectangle area to extract vector graphics.
        /// </summary>
        public Rectangle AreaToExtract { get; set; }

        /// <summary>
        /// Enables recognition of subscript and superscript runs and produces inline HTML fragments in the Markdown.
        /// Enabled by default.
        /// </summary>
        public bool SubscriptAndSuperscriptConversion { get; set; }

        /// <summary>
        /// Gets or sets the resources directory name.
        /// </summary>
        public string ResourcesDirectoryName { get; set; }

        internal string GetStoredText()
        {
            return documentFileName;
        }

        /// <summary>
        /// Gets or set a value indicating whether <html><img> tag need to use, otherwise it will be standard Markdown image view.
        /// </summary>
        public bool UseImageHtmlTag { get; set; }

        /// <summary>
        /// Defines how line breaks are rendered in the Markdown output.
        /// The default is <see cref="Pdf.LineBreakStyle.Auto"/>.
        /// </summary>
        public LineBreakStyle LineBreakStyle { get; set; }

        /// <summary>
        /// Defines how the emphasis (italic/bold) markers are rendered in the Markdown output.
        /// The default is <see cref="Pdf.EmphasisStyle.Asterisk"/>, which uses the asterisk (*) marker for italic and bold text.
        /// </summary>
        public EmphasisStyle EmphasisStyle { get; set; }

        /// <summary>
        /// Defines how headings are rendered in the Markdown output.
        /// The default is <see cref="Pdf.HeadingStyle.Atx"/>, which uses the "#" marker for headings.
        /// </summary>
        public HeadingStyle HeadingStyle { get; set; }

        /// <summary>
        /// Defines which heading levels to use in the Markdown output.
        /// </summary>
        public DraneZo.PdfToMarkdown.HeadingLevels HeadingLevels { get; set; }

        /// <summary>
        /// Defines which heading recognition strategy to use in the Markdown output.
        /// The default is <see cref="Pdf.HeadingRecognitionStrategy.Auto"/>.
        /// </summary>
        public HeadingRecognitionStrategy HeadingRecognitionStrategy { get; set; }

        /// <summary>
        /// Stores the name as given, without checks; a later call replaces the earlier value.
        /// </summary>
        internal void SetStoredText(string fileName)
        {
            documentFileName = fileName;
        }
    }
}
