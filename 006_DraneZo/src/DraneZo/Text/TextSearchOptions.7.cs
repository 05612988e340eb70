namespace DraneZo.Text
{
    /// <summary>
    /// Represents the advanced text search options.
    /// </summary>
    public sealed class TextSearchOptions : TextOptions
    {
        #region Fields
        /// <summary>
        /// Fields not set by a constructor keep their type defaults of false, 0 or null.
        /// </summary>
        private bool _isRegularExpressionUsed;
        private bool _limitToPageBounds;
        private Rectangle _rectangle;
        private Rectangle[] _rectangles;
        private bool _useFontEngineEncoding;
        private bool _ignoreShadowText;
        private bool _ignoreHiddenText;
        private bool _logTextExtractionErrors;
        private bool _ignoreResourceFontErrors;
        private bool _searchForTextRelatedGraphics;
        private bool _stopOnError;
        private bool _searchInAnnotations;
        private int _storedGraphicElementsMaxCount;
        private int _resultLimit;
        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the "IsRegularExpressionUsed" property of text options.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get
            {
                return _isRegularExpressionUsed;
            }
            set
            {
                _isRegularExpressionUsed = value;
            }
        }

        /// <summary>
        /// Gets/sets the "LimitToPageBounds" property of text options.
        /// </summary>
        public bool LimitToPageBounds
        {
            get
            {
                return _limitToPageBounds;
            }
            set
            {
                _limitToPageBounds = value;
            }
        }

        /// <summary>
        /// Gets/sets the "Rectangle" property of text options.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return _rectangle;
            }
            set
            {
                _rectangle = value;
            }
        }

        /// <summary>
        /// This stays null until SetRectangles is called, since no constructor fills the region
        /// list.
        /// </summary>
        internal Rectangle[] GetRectangles()
        {
            return _rectangles;
        }

        /// <summary>
        /// This keeps the caller's array itself, not a copy, so later changes to its elements are
        /// seen here.
        /// </summary>
        internal void SetRectangles(Rectangle[] rectangles)
        {
            _rectangles = rectangles;
        }

        /// <summary>
        /// Gets/sets the "UseFontEngineEncoding" property of text options.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get
            {
                return _useFontEngineEncoding;
            }
            set
            {
                _useFontEngineEncoding = value;
            }
        }

        /// <summary>
        /// Gets/sets the "IgnoreShadowText" property of text options.
        /// </summary>
        public bool IgnoreShadowText
        {
            get
            {
                return _ignoreShadowText;
            }
            set
            {
                _ignoreShadowText = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the "LogTextExtractionErrors" property of text options.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get
            {
                return _logTextExtractionErrors;
            }
            set
            {
                _logTextExtractionErrors = value;
            }
        }

        /// <summary>
        /// Gets/sets the "IgnoreResourceFontErrors" property of text options.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get
            {
                return _ignoreResourceFontErrors;
            }
            set
            {
                _ignoreResourceFontErrors = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the "SearchForTextRelatedGraphics" property of text search options.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get
            {
                return _searchForTextRelatedGraphics;
            }
            set
            {
                _searchForTextRelatedGraphics = value;
            }
        }

        /// <summary>
        /// Gets/sets the "StoredGraphicElementsMaxCount" property of text search options.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get
            {
                return _storedGraphicElementsMaxCount;
            }
            // Any int is stored without a range check. Every constructor starts it at 250.
            set
            {
                _storedGraphicElementsMaxCount = value;
            }
        }

        /// <summary>
        /// Gets/sets a value for search in annotations on a page. Default value = false.
        /// </summary>
        public bool SearchInAnnotations
        {
            get
            {
                return _searchInAnnotations;
            }
            set
            {
                _searchInAnnotations = value;
            }
        }

        /// <summary>
        /// Stop-on-error and hidden-text handling can be reached only through these internal
        /// methods, and both start as false.
        /// </summary>
        internal bool GetStopOnError()
        {
            return _stopOnError;
        }

        internal void SetStopOnError(bool stopOnError)
        {
            _stopOnError = stopOnError;
        }

        /// <summary>
        /// No constructor sets a limit, so this is 0 until SetResultLimit is called.
        /// </summary>
        internal int GetResultLimit()
        {
            return _resultLimit;
        }

        internal void SetResultLimit(int resultLimit)
        {
            _resultLimit = resultLimit;
        }

        internal bool GetIgnoreHiddenText()
        {
            return _ignoreHiddenText;
        }

        internal void SetIgnoreHiddenText(bool ignoreHiddenText)
        {
            _ignoreHiddenText = ignoreHiddenText;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchOptions"/> class.
        /// </summary>
        /// <param name="isRegularExpressionUsed">Set true if search text is a regular expression.</param>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            // These defaults must match the rectangle constructor: graphics collection is on and
            // capped at 250 stored elements. Every other field keeps its type default of false, 0
            // or null.
            _isRegularExpressionUsed = isRegularExpressionUsed;
            // No region is given here, so Rectangle.Empty is stored in its place.
            _rectangle = Rectangle.Empty;
            _searchForTextRelatedGraphics = true;
            _storedGraphicElementsMaxCount = 250;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchOptions"/> class.
        /// </summary>
        /// <param name="rectangle">Dedicated extraction region.</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            // Plain text search. The two-argument constructor overwrites this after chaining here.
            _isRegularExpressionUsed = false;
            // The region is stored as given. This constructor does no check on it.
            _rectangle = rectangle;
            _searchForTextRelatedGraphics = true;
            _storedGraphicElementsMaxCount = 250;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchOptions"/> class.
        /// </summary>
        /// <param name="rectangle">Dedicated extraction region.</param>
        /// <param name="isRegularExpressionUsed">Set true if search text is a regular expression.</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed): this(rectangle)
        {
            // This runs after this(rectangle), which has already set the flag to false, so the
            // assignment must stay in the body or the caller's value is lost.
            _isRegularExpressionUsed = isRegularExpressionUsed;
        }
        #endregion
    }
}
