using System.Diagnostics.CodeAnalysis;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a set of optional parameters for search text operation.
    /// see <see cref="TextFragmentAbsorber"/> - the way to extract a text on PDF page.
    /// see <see cref="TextAbsorber"/> - the way to extract a text on entire PDF document.
    /// </summary>
    public sealed class TextSearchOptions : TextOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchOptions"/> class
        /// with default rectangle = <see cref="DraneZo.Rectangle.Empty"/></summary>
        /// <param name="isRegularExpressionUsed">Indicates whether the text passed as
        /// searching pattern should be handled as regular expression
        /// or not(all special symbols will be escaped).</param>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            isRegularExpressionUsed_ = isRegularExpressionUsed;

            // Every constructor must repeat these three assignments. Without them the field
            // defaults would leave the rectangle unset, related-graphics search off and the
            // element limit at zero.
            rectangle_ = Rectangle.Empty;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = DEFAULT_STORED_GRAPHIC_ELEMENTS_MAX_COUNT_;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchOptions"/> class.
        /// Indicates that the text passt as searching pattern should not be handled as regular expression
        /// and searches for a string.
        /// </summary>
        /// <param name="rectangle">The rectangle to search text within.</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            // Regex handling is off here. The two-argument constructor relies on this running
            // first and then overwrites the flag.
            isRegularExpressionUsed_ = false;
            // The rectangle is stored as passed, with no fallback to Rectangle.Empty as in the
            // bool-only constructor.
            rectangle_ = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = DEFAULT_STORED_GRAPHIC_ELEMENTS_MAX_COUNT_;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchOptions"/> class.
        /// </summary>
        /// <param name="rectangle">The rectangle to search text within.</param>
        /// <param name="isRegularExpressionUsed">Indicates whether the text passed as
        /// searching pattern should be handled as regular expression
        /// or not(all special symbols will be escaped).</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            // This runs after this(rectangle) has set the flag to false, so the value passed here
            // replaces it.
            isRegularExpressionUsed_ = isRegularExpressionUsed;
        }

        /// <summary>
        /// Gets or sets whether text should be handled as regular expression or not.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return this.isRegularExpressionUsed_; }
            set { this.isRegularExpressionUsed_ = value; }
        }

        /// <summary>
        /// Gets or sets if the replacement text should exceeds bounds of the page.
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return this.limitToPageBounds_; }
            // This starts false, since no constructor assigns it.
            set { this.limitToPageBounds_ = value; }
        }

        /// <summary>
        /// Gets or sets a rectangle where text we are looking for.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.rectangle_; }
            set { this.rectangle_ = value; }
        }

        internal DraneZo.Rectangle[] GetSearchRegions()
        {
            // This returns the stored array itself, which is null until SetSearchRegions is
            // called. Changes to its elements are seen by this object.
            return this.rectangles_;
        }

        internal void SetSearchRegions(DraneZo.Rectangle[] value)
        {
            // This keeps the caller's array reference rather than a copy. These regions are held
            // apart from the Rectangle property, and setting one leaves the other unchanged.
            this.rectangles_ = value;
        }

        /// <summary>
        /// Indicates whether the font engine encoding should be used (default behaviour) or the one described in PDF document.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return this.useFontEngineEncoding_; }
            // This starts false, since no constructor assigns it.
            set { this.useFontEngineEncoding_ = value; }
        }

        /// <summary>
        /// Gets or sets a <see cref="IgnoreShadowText"/> property.
        /// Ignore text which is out of bounds or is behind another elements like images or vector objects
        /// </summary>
        /// <value>Default <see cref="IgnoreShadowText"/> = <value>false</value>.</value>
        public bool IgnoreShadowText
        {
            get { return this.ignoreShadowText_; }
            set { this.ignoreShadowText_ = value; }
        }

        /// <summary>
        /// Indicates whether the text absorber should remove the corresponding texts for which the exception occurred.
        /// false by default.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return this.logTextExtractionErrors_; }
            set { this.logTextExtractionErrors_ = value; }
        }

        /// <summary>
        /// Indicates whether TextAbsorber will rethrow an exception if occurred during extracting texts from resources, i.e. if Fonts value is not valid.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return this.ignoreResourceFontErrors_; }
            set { this.ignoreResourceFontErrors_ = value; }
        }

        /// <summary>
        /// Indicates whether text absorber should find Text related Graphic Elements.
        /// Graphic Elements will be present in Graphics collection if true. 
        /// In another case - collection will be empty.
        /// default true.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get { return this.searchForTextRelatedGraphics_; }
            set { this.searchForTextRelatedGraphics_ = value; }
        }

        /// <summary>
        /// Gets or sets the maximum amount of the characters that are acceptable to process.
        /// </summary>
        /// <remarks>In the futures this property will be extended for sum of values of different types of symbols.</remarks>
        public int StoredGraphicElementsMaxCount
        {
            get { return this.storedGraphicElementsMaxCount_; }
            // There is no range check, so zero or negative counts are stored as given.
            set { this.storedGraphicElementsMaxCount_ = value; }
        }

        /// <summary>
        /// Gets or sets whether the search should be performed in the annotations.
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return this.searchInAnnotations_; }
            set { this.searchInAnnotations_ = value; }
        }

        internal bool GetExcludeFromSearchFlag()
        {
            return this.excludeFromSearch_;
        }

        internal void SetExcludeFromSearchFlag(bool value)
        {
            // The flag starts false and can only be changed from inside the assembly.
            this.excludeFromSearch_ = value;
        }

        internal int GetResultLimit()
        {
            return this.resultLimit_;
        }

        internal void SetResultLimit(int value)
        {
            // The limit starts at zero, since no constructor sets it.
            this.resultLimit_ = value;
        }

        internal bool GetIgnoreHiddenText()
        {
            return this.ignoreHiddenText_;
        }

        internal void SetIgnoreHiddenText(bool value)
        {
            // This is internal only, unlike IgnoreShadowText, and the flag starts false.
            this.ignoreHiddenText_ = value;
        }

        /// <summary>
        /// Every constructor assigns this cap to StoredGraphicElementsMaxCount.
        /// </summary>
        private const int DEFAULT_STORED_GRAPHIC_ELEMENTS_MAX_COUNT_ = 250;

        private bool isRegularExpressionUsed_;
        private bool limitToPageBounds_;
        private Rectangle rectangle_;
        private Rectangle[] rectangles_;
        private bool useFontEngineEncoding_;
        private bool ignoreShadowText_;
        private bool ignoreHiddenText_;
        private bool logTextExtractionErrors_;
        private bool ignoreResourceFontErrors_;
        private bool searchForTextRelatedGraphics_;
        private bool excludeFromSearch_;
        private bool searchInAnnotations_;
        private int storedGraphicElementsMaxCount_;
        private int resultLimit_;
    }
}
