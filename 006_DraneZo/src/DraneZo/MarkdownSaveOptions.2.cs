namespace DraneZo
{
    /// <summary>
    /// A plain settings holder: every setter stores its value unchecked, so range or null checks
    /// fall to the code that reads these options.
    /// </summary>
    public class MarkdownSaveOptions : UnifiedSaveOptions
    {
        private bool extractVectorGraphics;
        private global::DraneZo.Rectangle areaToExtract;
        private bool subscriptAndSuperscriptConversion;
        private string resourcesDirectoryName;
        private string outputDirectory;
        private bool useImageHtmlTag;
        private global::DraneZo.LineBreakStyle lineBreakStyle;
        private global::DraneZo.EmphasisStyle emphasisStyle;
        private global::DraneZo.HeadingStyle headingStyle;
        private global::DraneZo.HeadingLevels headingLevels;
        private global::DraneZo.HeadingRecognitionStrategy headingRecognitionStrategy;

        /// <summary>
        /// UseImageHtmlTag, AreaToExtract and HeadingLevels are not assigned here and keep their
        /// field defaults, so images use the inline Markdown form unless the flag is turned on.
        /// </summary>
        public MarkdownSaveOptions()
        {
            ExtractVectorGraphics = false;
            // Starts as an empty string rather than null, so a fresh instance returns an empty
            // name.
            ResourcesDirectoryName = string.Empty;
            // Fixes the save format of these options to Markdown; no public member here changes
            // it.
            hivw = global::DraneZo.SaveFormat.Markdown;
            HeadingRecognitionStrategy = global::DraneZo.HeadingRecognitionStrategy.Auto;
            LineBreakStyle = global::DraneZo.LineBreakStyle.Auto;
            EmphasisStyle = global::DraneZo.EmphasisStyle.Asterisk;
            HeadingStyle = global::DraneZo.HeadingStyle.Atx;
            // Subscript and superscript conversion is on by default, while vector graphics
            // extraction is off.
            SubscriptAndSuperscriptConversion = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the vector graphics should be extracted. Default value is <see langword="false"/>.
        /// </summary>
        public bool ExtractVectorGraphics
        {
            get { return extractVectorGraphics; }
            set { extractVectorGraphics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the area to extract
        /// </summary>
        public global::DraneZo.Rectangle AreaToExtract
        {
            get { return areaToExtract; }
            set { areaToExtract = value; }
        }

        /// <summary>
        /// Gets or sets whether the text formatting with subscript/superscript conversion is turned ON/OFF.
        /// </summary>
        public bool SubscriptAndSuperscriptConversion
        {
            get { return subscriptAndSuperscriptConversion; }
            set { subscriptAndSuperscriptConversion = value; }
        }

        /// <summary>
        /// Gets or sets the directory name to store resources (like images).
        /// </summary>
        public string ResourcesDirectoryName
        {
            get { return resourcesDirectoryName; }
            // A null value is accepted and replaces the empty default.
            set { resourcesDirectoryName = value; }
        }

        /// <summary>
        /// Not set by the constructor, so this returns null until SetOutputDirectory has been
        /// called. It is internal and kept apart from ResourcesDirectoryName.
        /// </summary>
        internal string GetOutputDirectory() { return outputDirectory; }

        /// <summary>
        /// Stores the value as given, with no check, so null or an empty string is kept.
        /// </summary>
        internal void SetOutputDirectory(string directory) { outputDirectory = directory; }

        /// <summary>
        /// Gets or sets a value indicating whether should use &lt;img&gt; html tag or keep default markdown inline format.
        /// </summary>
        public bool UseImageHtmlTag
        {
            get { return useImageHtmlTag; }
            set { useImageHtmlTag = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating how line breaks are rendered in Markdown output.
        /// </summary>
        public global::DraneZo.LineBreakStyle LineBreakStyle
        {
            get { return lineBreakStyle; }
            set { lineBreakStyle = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the style used for emphasized text (italic/bold) in Markdown output.
        /// </summary>
        public global::DraneZo.EmphasisStyle EmphasisStyle
        {
            get { return emphasisStyle; }
            set { emphasisStyle = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the heading syntax used in Markdown output.
        /// </summary>
        public global::DraneZo.HeadingStyle HeadingStyle
        {
            get { return headingStyle; }
            set { headingStyle = value; }
        }

        /// <summary>
        /// Gets or sets the heading levels that may be rendered in Markdown output.
        /// </summary>
        public global::DraneZo.HeadingLevels HeadingLevels
        {
            get { return headingLevels; }
            set { headingLevels = value; }
        }

        /// <summary>
        /// Gets or sets the strategy used to recognize Markdown headings.
        /// </summary>
        public global::DraneZo.HeadingRecognitionStrategy HeadingRecognitionStrategy
        {
            get { return headingRecognitionStrategy; }
            set { headingRecognitionStrategy = value; }
        }
    }
}
