using DraneZo;

namespace DraneZo.Text
{
    /// <summary>
    /// Class represents text search settings.
    /// </summary>
    public sealed class TextSearchOptions : TextOptions
    {
        #region Constructors
        /// <summary>
        /// Creates an instance of the <see cref="TextSearchOptions"/>.
        /// </summary>
        /// <param name="isRegularExpressionUsed">true - use regex in search, false - not using the regex.</param>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            // Rectangle.Empty is stored when no area is given, so this constructor never leaves
            // Rectangle at the field default.
            this._isRegularExpressionUsed = isRegularExpressionUsed;
            this._rectangle = Rectangle.Empty;
            // Graphics search is on and capped at 250 here and in the rectangle constructor. Keep
            // both in step, since the field defaults would otherwise be false and 0.
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Creates an instance of the <see cref="TextSearchOptions"/> with Rectangle Search.
        /// </summary>
        /// <param name="rectangle">The rectangle defining the page area where the search should be done.</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            // Search is plain text unless the two-argument constructor overrides it afterwards.
            this._isRegularExpressionUsed = false;
            this._rectangle = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Creates an instance of the <see cref="TextSearchOptions"/> with Rectangle Search.
        /// </summary>
        /// <param name="rectangle">The rectangle defining the page area where the search should be done.</param>
        /// <param name="isRegularExpressionUsed">true - use regex in search, false - not using the regex.</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed):this(rectangle)
        {
            // The call to this(rectangle) runs first and turns regex off. This assignment must
            // come after it to take effect.
            this._isRegularExpressionUsed = isRegularExpressionUsed;
        }
        #endregion

        #region Fields & Properties

        /// <summary>
        /// Fields not set by a constructor start at false, 0 or null. Every flag except graphics
        /// search is off, and the search rectangle array stays null until SetSearchRectangles is
        /// called.
        /// </summary>
        private bool _isRegularExpressionUsed;
        private bool _limitToPageBounds;
        private Rectangle _rectangle;
        private Rectangle[] _searchRectangles;
        private bool _useFontEngineEncoding;
        private bool _ignoreShadowText;
        private bool _extraSearchFlag;
        private bool _logTextExtractionErrors;
        private bool _ignoreResourceFontErrors;
        private bool _searchForTextRelatedGraphics;
        private bool _enableExtraSearch;
        private bool _searchInAnnotations;
        private int _storedGraphicElementsMaxCount;
        private int _secondaryCount;

        /// <summary>
        /// true - use regex in search; false - not using the regex.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return _isRegularExpressionUsed; }
            set { _isRegularExpressionUsed = value; }
        }

        /// <summary>
        /// Limit the search to page bounds;
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return _limitToPageBounds; }
            set { _limitToPageBounds = value; }
        }

        /// <summary>
        /// Gets the rectangle defining the page area where the search should be done.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle= value; }
        }

        /// <summary>
        /// Returns the stored array reference, which is null if it was never set. Changes made
        /// through this reference change these options.
        /// </summary>
        internal Rectangle[] GetSearchRectangles()
        {
            return _searchRectangles;
        }

        /// <summary>
        /// Keeps the reference as passed, without copying it, and accepts null.
        /// </summary>
        internal void SetSearchRectangles(Rectangle[] searchRectangles)
        {
            _searchRectangles = searchRectangles;
        }

        /// <summary>
        /// Gets or sets value indicating whether PdfFontEngine will select the encoding from PdfFontEngine rather than from the TrueType font.
        /// By default this value is set to false, which corresponds to the general extraction result in the code.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return _useFontEngineEncoding; }
            set { _useFontEngineEncoding = value; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether shadow text operators (text rendering mode 7) are ignored during text
        /// extraction. By default this value is false, which corresponds to the general extraction result in the code.
        /// </summary>
        public bool IgnoreShadowText
        {
            get { return _ignoreShadowText; }
            set { _ignoreShadowText = value; }
        }

        /// <summary>
        /// Logging text extraction errors. This can be useful if text extraction is not desired for certain fonts and the user wants to check whether there are also other problems.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return _logTextExtractionErrors; }
            set { _logTextExtractionErrors = value; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether errors related to resource fonts are ignored. 
        /// By default this value is false.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return _ignoreResourceFontErrors; }
            set { _ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Settings to find also not directly matching text but already drawn by graphics operators as boxes, lines, color etc.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            // Unlike the other flags, this one is on by default because both constructors set it.
            get { return _searchForTextRelatedGraphics; }
            set { _searchForTextRelatedGraphics = value; }
        }

        /// <summary>
        /// Maximum graphical element count which can be found(see <see cref="SearchForTextRelatedGraphics"/>). After increasing 
        /// <c>StoredGraphicElementsMaxCount</c> search results performance might change because of the increased number of iterations.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get { return _storedGraphicElementsMaxCount; }
            // Stored without checks, so zero or negative values are kept as given.
            set { _storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether contents of annotations' appearance streams should be searched within.
        /// By default this value is false. 
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return _searchInAnnotations; }
            set { _searchInAnnotations = value; }
        }

        /// <summary>
        /// The extra-search state and the secondary count are internal only and default to false
        /// and 0. Within this class, only these setters change them.
        /// </summary>
        internal bool GetEnableExtraSearch()
        {
            return _enableExtraSearch;
        }

        internal void SetEnableExtraSearch(bool enableExtraSearch)
        {
            _enableExtraSearch = enableExtraSearch;
        }

        internal int GetSecondaryCount()
        {
            return _secondaryCount;
        }

        internal void SetSecondaryCount(int secondaryCount)
        {
            _secondaryCount = secondaryCount;
        }

        internal bool GetExtraSearchFlag()
        {
            return _extraSearchFlag;
        }

        internal void SetExtraSearchFlag(bool extraSearchFlag)
        {
            _extraSearchFlag = extraSearchFlag;
        }

        #endregion
    }
}
