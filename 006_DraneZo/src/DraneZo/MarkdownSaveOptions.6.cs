namespace DraneZo
{
    /// <summary>
    /// Markdown save settings
    /// </summary>
    public class MarkdownSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Used to extract information about vector drawings.
        /// <remarks>Default flag = false</remarks>
        /// </summary>
        public bool ExtractVectorGraphics { get; set; }

        /// <summary>
        /// Used to extract information about an area as a svg tag.
        /// <remarks>Default flag = null</remarks>
        /// </summary>
        public Rectangle AreaToExtract { get; set; }

        /// <summary>
        /// Enables conversion of subscript and superscript text.
        /// </summary>
        public bool SubscriptAndSuperscriptConversion { get; set; }


        private string m_ResourcesDirectoryName;

        /// <summary>
        /// Used to set a path to resource directory.
        /// <remarks>Default value = empty string</remarks>
        /// </summary>
        public string ResourcesDirectoryName
        {
            get => m_ResourcesDirectoryName;
            set => m_ResourcesDirectoryName = value;
        }

        /// <summary>
        /// The resolved resource path is kept apart from ResourcesDirectoryName and is reachable
        /// only through the two internal accessors below. Nothing here derives one from the other.
        /// </summary>
        private string ResourceFullPath { get; set; }

        internal string GetResourcesPath() => ResourceFullPath;
        internal void SetResourcesPath(string value) => ResourceFullPath = value;

        /// <summary>
        /// Use the html image tag for images.
        /// </summary>
        public bool UseImageHtmlTag { get; set; } = false;

        /// <summary>
        /// Dropping line ends inside the same paragraph.
        /// </summary>
        public LineBreakStyle LineBreakStyle { get; set; }

        /// <summary>
        /// How you would like to mark emphasis:
        /// underscore ("_") or asterisk ("*")
        /// </summary>
        public EmphasisStyle EmphasisStyle { get; set; }

        /// <summary>
        /// What style of heading markers should be used:
        /// ATX style or Setext style
        /// </summary>
        public HeadingStyle HeadingStyle { get; set; }

        /// <summary>
        /// Allowed levels of headings.
        /// </summary>
        public DraneZo.PdfToMarkdown.HeadingLevels HeadingLevels { get; set; }
        /// <summary>
        /// What strategy of heading markers should be used:
        /// On TableOfContents, on headingText, for all text, automatic choice
        /// </summary>
        public HeadingRecognitionStrategy HeadingRecognitionStrategy { get; set; }

        /// <summary>
        /// Constructor for MarkdownSaveOptions class.
        /// </summary>
        public MarkdownSaveOptions()
        {
            ExtractVectorGraphics = false;
            // Starts as an empty string rather than null. The setter stores any value as given,
            // null included, without checks.
            ResourcesDirectoryName = string.Empty;
            // Marks these options as Markdown through the base-class field; this constructor is
            // the only place shown that sets it.
            m_SaveFormat = SaveFormat.Markdown;
            // Default heading detection and line-break handling are automatic, emphasis uses
            // asterisks, and headings use ATX style. Callers can override all of these.
            this.HeadingRecognitionStrategy = DraneZo.HeadingRecognitionStrategy.Auto;
            this.LineBreakStyle = DraneZo.LineBreakStyle.Auto;
            this.EmphasisStyle = DraneZo.EmphasisStyle.Asterisk;
            this.HeadingStyle = DraneZo.HeadingStyle.Atx;
            // On by default, unlike ExtractVectorGraphics. AreaToExtract stays null and
            // HeadingLevels is not assigned here.
            this.SubscriptAndSuperscriptConversion = true;
        }


    }
}
