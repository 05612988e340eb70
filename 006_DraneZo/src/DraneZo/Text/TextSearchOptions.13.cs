namespace DraneZo.Text
{
    /// <summary>
    /// Class provides various options for TextSearch process,
    /// such as IsRegularExpressionUsed etc.
    /// </summary>
    public sealed class TextSearchOptions : Text.TextOptions
    {
        #region Fields
        private bool m_isRegularExpressionUsed;
        /// <summary>
        /// No constructor sets this, so it starts at the bool default of false, as the property
        /// comment says.
        /// </summary>
        private bool m_limitToPageBounds;
        private Rectangle m_rectangle;
        private Rectangle[] m_absoluteCoordsBoxes;
        private bool m_useFontEngineEncoding;
        private bool m_ignoreShadowText;
        private bool m_ignoreInvisibleText;
        private bool m_logTextExtractionErrors;
        private bool m_ignoreResourceFontErrors;
        private bool m_searchForTextRelatedGraphics;
        private bool m_isAnnotationsTextNeeded;
        private bool m_searchInAnnotations = false;
        private int m_storedGraphicElementsMaxCount;
        private int m_maxCharactersPerChunk;
        #endregion //Fields

        #region Constructors
        /// <summary>
        /// Create instance of TextSearchOptions with specified IsRegularExpressionUsed value.
        /// If true than FSearchPattern is considered to be regular expression
        /// </summary>
        /// <param name="isRegularExpressionUsed">isRegularExpressionUsed value.</param>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            m_isRegularExpressionUsed = isRegularExpressionUsed;
            // Rectangle.Empty stands for "no area given"; the rectangle constructors store the
            // caller's value instead.
            m_rectangle = Rectangle.Empty;
            // These two defaults are repeated in the rectangle constructor, and the two-argument
            // constructor gets them through chaining, so change both places together.
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Create instance of TextSearchOptions with rectangle.
        /// Specified rectangle defines an area, where one want to find matches.
        /// Only matches inside rectangle will be found
        /// </summary>
        /// <param name="rectangle">rectangle value.</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            m_isRegularExpressionUsed = false;
            m_rectangle = rectangle;
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Create instance of TextSearchOptions with rectangle and specified IsRegularExpressionUsed value.
        /// Specified rectangle defines an area, where one want to find matches.
        /// Only matches inside rectangle will be found
        /// </summary>
        /// <param name="rectangle">rectangle value.</param>
        /// <param name="isRegularExpressionUsed">isRegularExpressionUsed value.</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            // Runs after this(rectangle), which sets this flag to false, so this assignment must
            // stay last or the argument would be lost.
            m_isRegularExpressionUsed = isRegularExpressionUsed;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Get or sets IsRegularExpressionUsed value.
        /// Default is false.
        /// If true than FSearchPattern is considered to be regular expression
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return m_isRegularExpressionUsed; }
            set { m_isRegularExpressionUsed = value; }
        }

        /// <summary>
        /// Gets or sets LimitToPageBounds value.
        /// Default is false.
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return m_limitToPageBounds; }
            set { m_limitToPageBounds = value; }
        }
        
        /// <summary>
        /// Gets or sets Rectangle value.
        /// If specified then only matches inside rectangle will be found
        /// </summary>
        public Rectangle Rectangle
        {
            get { return m_rectangle; }
            set { m_rectangle = value; }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, and it is null until SetSearchRectangles is
        /// called; no constructor sets it.
        /// </summary>
        internal Rectangle[] GetSearchRectangles()
        {
            return m_absoluteCoordsBoxes;
        }

        /// <summary>
        /// Keeps the caller's array reference, so later changes to its elements are seen by this
        /// instance.
        /// </summary>
        internal void SetSearchRectangles(Rectangle[] boxes)
        {
            m_absoluteCoordsBoxes = boxes;
        }

        /// <summary>
        /// Gets or sets UseFontEngineEncoding value.
        /// If true font's engine decoding used to decode text of this page
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return m_useFontEngineEncoding; }
            set { m_useFontEngineEncoding = value; }
        }

        /// <summary>
        /// Gets or sets IgnoreShadowText value.
        /// If True then text which is considered to be "shadow" text will be skipped
        /// </summary>
        public bool IgnoreShadowText
        {
            get { return m_ignoreShadowText; }
            set { m_ignoreShadowText = value; }
        }

        /// <summary>
        /// Gets or sets LogTextExtractionErrors value.
        /// If true then text extraction errors will be logged
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return m_logTextExtractionErrors; }
            set { m_logTextExtractionErrors = value; }
        }

        /// <summary>
        /// Gets or sets IgnoreResourceFontErrors value.
        /// If true then resource font errors will be ignored
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return m_ignoreResourceFontErrors; }
            set { m_ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Gets or sets SearchForTextRelatedGraphics value.
        /// If true than search for graphics containing text will be performed
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get { return m_searchForTextRelatedGraphics; }
            set { m_searchForTextRelatedGraphics = value; }
        }

        /// <summary>
        /// Gets or sets StoredGraphicElementsMaxCount value.
        /// When searching for text-related graphics then elements which form the graphic
        /// are stored until the moment when it is clear if there is text or not.
        /// StoredGraphicElementsMaxCount limits the number of such stored graphic elements.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            // The setter does no range check; zero or negative values are stored as given.
            get { return m_storedGraphicElementsMaxCount; }
            set { m_storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// Gets or sets SearchInAnnotations value.
        /// If true than specified string will be searched not only in page contents, but also in annotations text
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        public bool SearchInAnnotations
        {
            get { return m_searchInAnnotations; }
            set { m_searchInAnnotations = value; }
        }

        /// <summary>
        /// Reads m_isAnnotationsTextNeeded, a field separate from m_searchInAnnotations; setting
        /// one never changes the other.
        /// </summary>
        internal bool GetExtraFlag()
        {
            return m_isAnnotationsTextNeeded;
        }

        internal void SetExtraFlag(bool value)
        {
            m_isAnnotationsTextNeeded = value;
        }

        /// <summary>
        /// Returns 0 unless SetExtraValue was called, since no constructor sets this field.
        /// </summary>
        internal int GetExtraValue()
        {
            return this.m_maxCharactersPerChunk;
        }

        internal void SetExtraValue(int value)
        {
            this.m_maxCharactersPerChunk = value;
        }

        /// <summary>
        /// Reads m_ignoreInvisibleText, which is false unless SetUnknownFlag was called; no public
        /// property exposes it.
        /// </summary>
        internal bool GetUnknownFlag()
        {
            return m_ignoreInvisibleText;
        }

        internal void SetUnknownFlag(bool value)
        {
            m_ignoreInvisibleText = value;
        }
        #endregion //Properties
    }
}
