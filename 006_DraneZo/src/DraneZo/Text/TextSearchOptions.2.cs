using DraneZo.Text;
using System.Linq;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents text search options.
    /// </summary>
    public sealed class TextSearchOptions : TextOptions
    {
        private bool _isRegularExpressionUsed;
        private bool _limitToPageBounds;
        private Rectangle _rectangle;
        /// <summary>
        /// No constructor sets this, so GetGraphicRectangles returns null until
        /// SetGraphicRectangles runs. The array is held by reference, so later changes made by the
        /// caller show through.
        /// </summary>
        private Rectangle[] _internalRectangle;
        private bool _useFontEngineEncoding;
        private bool _ignoreShadowText;
        /// <summary>
        /// Reachable only through the internal GetIgnoreHiddenText and SetIgnoreHiddenText pair;
        /// false unless set.
        /// </summary>
        private bool _ignoreHiddenText;
        private bool _logTextExtractionErrors;
        private bool _ignoreResourceFontErrors;
        private bool _searchForTextRelatedGraphics;
        private bool _internalFlag;
        private bool _searchInAnnotations;
        /// <summary>
        /// Each root constructor sets this to 250; the setter accepts any int, including zero or
        /// negative values.
        /// </summary>
        private int _storedGraphicElementsMaxCount;
        /// <summary>
        /// Zero unless SetMatchLimit is called; no constructor assigns it.
        /// </summary>
        private int _matchLimit;

        /// <summary>
        /// Creates object that represents options for text fragment search
        /// </summary>
        /// <param name="isRegularExpressionUsed"> <b>true</b>, if the text to search will be used as regular expression.</param>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            _isRegularExpressionUsed = isRegularExpressionUsed;
            // Starts as Rectangle.Empty here, while the rectangle constructors store whatever
            // rectangle they are given.
            _rectangle = DraneZo.Rectangle.Empty;

            // by default search in graphics is enabled
            SearchForTextRelatedGraphics = true;
            // Both root constructors repeat these two defaults, so a change to one must be
            // mirrored in the other.
            StoredGraphicElementsMaxCount = 250;
        }

        /// <param name="rectangle">The region of the page to restrict the search area.</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            _isRegularExpressionUsed = false;
            // Stored as given, with no null or empty check.
            _rectangle = rectangle;

            // by default search in graphics is enabled
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Chains to the rectangle constructor to pick up the graphics defaults rather than
        /// repeating them.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            // This runs after the chained constructor body, so it overrides the false set there.
            this._isRegularExpressionUsed = isRegularExpressionUsed;
        }

        /// <summary>
        /// Gets or sets the value indicating whether Regular Expression<br/>
        /// use is allowed during the to-be-performed search.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return this._isRegularExpressionUsed; }
            set { this._isRegularExpressionUsed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether search should be limited to page bounds.
        /// If the value is true, TextFragment objects that are located outside the page
        /// will be excluded from search results.
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return this._limitToPageBounds; }
            set { this._limitToPageBounds = value; }
        }

        /// <summary>
        /// Gets or sets a Rectangle representing the region of the page to restrict the
        /// search area.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this._rectangle; }
            set { this._rectangle = value; }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        internal Rectangle[] GetGraphicRectangles()
        {
            return this._internalRectangle;
        }

        internal void SetGraphicRectangles(Rectangle[] value)
        {
            this._internalRectangle = value;
        }

        /// <summary>
        /// Gets or sets the value indicating whether Special Encoding<br/>
        /// should be used when searching in a Document.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return this._useFontEngineEncoding; }
            set { this._useFontEngineEncoding = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether font used for text rendering changes 
        /// by very small value instead of normal graphic state matrix. 
        /// If the value is true, such shifts with small magnitude are ignored (deleted from the matrix).
        /// It prevents text in shadow from being taken into account while searching.
        /// </summary>
        public bool IgnoreShadowText
        {
            get { return this._ignoreShadowText; }
            set { this._ignoreShadowText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether text extraction errors are logged or not.
        /// Recomended for debugging purposes.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return this._logTextExtractionErrors; }
            set { this._logTextExtractionErrors = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether text extraction errors relating to the resource font dictionaries
        /// are ignored or not. 
        /// In many cases errors relating to resources can be corrected automatically.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return this._ignoreResourceFontErrors; }
            set { this._ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether graphical operators are processed or not during text extraction.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            // True after construction, unlike the other flags, which start false.
            get { return this._searchForTextRelatedGraphics; }
            set { this._searchForTextRelatedGraphics = value; }
        }

        /// <summary>
        /// Get or sets a value representing maximum graphic elements count that are simplified and set as
        /// panel tracking area for graphic elements interception by specified text fragment.
        /// Default value is set to 250.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get { return this._storedGraphicElementsMaxCount; }
            set { this._storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// A boolean value indicating whether search should include annotations.
        /// The default value is false.
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return this._searchInAnnotations; }
            set { this._searchInAnnotations = value; }
        }

        /// <summary>
        /// Plain accessor pair for an internal-only flag that no constructor sets, so it is false
        /// by default.
        /// </summary>
        internal bool GetInternalFlag()
        {
            return this._internalFlag;
        }

        internal void SetInternalFlag(bool value)
        {
            this._internalFlag = value;
        }

        internal int GetMatchLimit()
        {
            return this._matchLimit;
        }

        internal void SetMatchLimit(int value)
        {
            this._matchLimit = value;
        }

        internal bool GetIgnoreHiddenText()
        {
            return this._ignoreHiddenText;
        }

        internal void SetIgnoreHiddenText(bool value)
        {
            this._ignoreHiddenText = value;
        }
    }
}
