namespace DraneZo.Text
{
    /// <summary>
    /// Represents text search options
    /// </summary>
    public sealed class TextSearchOptions : TextOptions
    {
        /// <summary>
        /// Left false by the rectangle-only constructor; the combined constructor sets it after
        /// chaining.
        /// </summary>
        private bool isRegularExpressionUsed;
        private bool limitToPageBounds;
        private Rectangle rectangle;
        /// <summary>
        /// Null until SetGraphicBounds is called. The getter returns the same array reference, so
        /// changes made through it by either side are shared.
        /// </summary>
        private Rectangle[] bboxes;
        private bool useFontEngineEncoding;
        private bool ignoreShadowText;
        /// <summary>
        /// Reachable only through the internal accessors below. It stays false unless set, since no
        /// constructor touches it.
        /// </summary>
        private bool includeHiddenText;
        private bool logTextExtractionErrors;
        private bool ignoreResourceFontErrors;
        private bool searchForTextRelatedGraphics;
        /// <summary>
        /// No constructor sets this field or graphicElementCount, so every new instance starts at
        /// false and 0.
        /// </summary>
        private bool ignoreGraphicElements;
        private bool searchInAnnotations;
        /// <summary>
        /// Stored without any range check, so zero or negative values pass through unchanged. With
        /// the documented default of 250, the described trimming keeps 125 tokens.
        /// </summary>
        private int storedGraphicElementsMaxCount;
        private int graphicElementCount;

        /// <summary>
        /// Creates a text search option object
        /// </summary>
        /// <param name="isRegularExpressionUsed">If it is true, then regular expressions would be used while processing search</param>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
            // Starts as Rectangle.Empty rather than null, unlike TextReplaceOptions, whose
            // rectangle stays null until assigned.
            this.rectangle = DraneZo.Rectangle.Empty;
            // Both non-chaining constructors repeat these two defaults. A changed default has to
            // be edited in both places to keep the documented values of true and 250.
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Creates a text search option object
        /// </summary>
        /// <param name="rectangle">The rectangle area to which the search should be limited</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            this.isRegularExpressionUsed = false;
            this.rectangle = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Creates a text search option object
        /// </summary>
        /// <param name="rectangle">The rectangle area to which the search should be limited</param>
        /// <param name="isRegularExpressionUsed">If it is true, then regular expressions would be used while processing search</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            // Chaining runs the rectangle constructor first, which forces the flag to false, so
            // this body must overwrite it afterwards.
            this.isRegularExpressionUsed = isRegularExpressionUsed;
        }

        /// <summary>
        /// If true, then regular expressions would be used while processing search
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return this.isRegularExpressionUsed; }
            set { this.isRegularExpressionUsed = value; }
        }

        /// <summary>
        /// If it is true then the search text result rectangles will be clipped by page boundaries
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return this.limitToPageBounds; }
            set { this.limitToPageBounds = value; }
        }

        /// <summary>
        /// The special rectangle property in which search is desired
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.rectangle; }
            set { this.rectangle = value; }
        }

        internal DraneZo.Rectangle[] GetGraphicBounds()
        {
            return this.bboxes;
        }

        /// <summary>
        /// Keeps the caller's array without copying it. Passing null returns the field to its unset
        /// state.
        /// </summary>
        internal void SetGraphicBounds(DraneZo.Rectangle[] bboxes)
        {
            this.bboxes = bboxes;
        }

        /// <summary>
        /// If it is true then the text encoding defined in the font software would be used. It is false by default.
        /// Normally you don't need to change this option. This option is used only in the situations where there are 
        /// some uncommon fonts having some strange encoding, so you could extract the text but you get strange results.
        /// In this case use this option and the results could probably be better. But you shouldn't worry about the extremely
        /// rare case where users have PDF files with fonts having some strange encoding.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return this.useFontEngineEncoding; }
            set { this.useFontEngineEncoding = value; }
        }

        /// <summary>
        /// When this option is set to true, text searching would not use filtering to remove shadow text from search results.
        /// </summary>
        public bool IgnoreShadowText
        {
            get { return this.ignoreShadowText; }
            set { this.ignoreShadowText = value; }
        }

        /// <summary>
        /// When this option is set to true, any possible errors occurred during text extraction is logged.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return this.logTextExtractionErrors; }
            set { this.logTextExtractionErrors = value; }
        }

        /// <summary>
        /// When this option is set to true, any errors occurred during text search due to missing resource fonts are ignored.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return this.ignoreResourceFontErrors; }
            set { this.ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// When this option is set to true, the search for text in graphics would be performed.
        /// Please, pay attention - enabling this option may affect the performance in a negative way because of the text offset calculation.
        /// Default value is true.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get { return this.searchForTextRelatedGraphics; }
            set { this.searchForTextRelatedGraphics = value; }
        }

        /// <summary>
        /// This option defines the number of scanned graphic tokens that would be used to search for text in graphics.
        /// If text search is over and found tokens are equal to StoredGraphicElementsMaxCount, then the tokens will be cleared starting from the end
        /// of PDF content stream till the number of remaining tokens is equal to StoredGraphicElementsMaxCount / 2
        /// Default value is 250.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get { return this.storedGraphicElementsMaxCount; }
            set { this.storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// When this option is set to true, then search text also in annotations. Default value is false.
        /// Please, pay attention - turning this option on may affect the negatively the performance.
        /// Also, any text added by methods of Document class will not be searchable because it is also added as an annotation to a page.
        /// Therefore, we do not recommend to use this option with text added by methods of Document class.
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return this.searchInAnnotations; }
            set { this.searchInAnnotations = value; }
        }

        /// <summary>
        /// Internal only, with no public property exposing this flag.
        /// </summary>
        internal bool GetIgnoreGraphicElements()
        {
            return this.ignoreGraphicElements;
        }

        internal void SetIgnoreGraphicElements(bool ignoreGraphicElements)
        {
            this.ignoreGraphicElements = ignoreGraphicElements;
        }

        internal int GetGraphicElementCount()
        {
            return this.graphicElementCount;
        }

        /// <summary>
        /// Plain storage with no validation. The value is whatever the last caller set, starting at
        /// 0.
        /// </summary>
        internal void SetGraphicElementCount(int graphicElementCount)
        {
            this.graphicElementCount = graphicElementCount;
        }

        internal bool GetIncludeHiddenText()
        {
            return this.includeHiddenText;
        }

        internal void SetIncludeHiddenText(bool includeHiddenText)
        {
            this.includeHiddenText = includeHiddenText;
        }
    }
}
