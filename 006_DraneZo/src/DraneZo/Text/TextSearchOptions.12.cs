using System.Web;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Enables setting additional properties for <see cref="TextFragmentAbsorber"/> class.
    /// </summary>
    public sealed class TextSearchOptions : TextOptions
    {
        private bool _isRegularExpressionUsed;
        /// <summary>
        /// LimitToPageBounds, UseFontEngineEncoding, IgnoreShadowText, the two error flags and
        /// SearchInAnnotations are never set by a constructor and start false.
        /// </summary>
        private bool _limitToPageBounds;
        private Rectangle _rectangle;
        private Rectangle[] _rectangles;
        private bool _useFontEngineEncoding;
        private bool _ignoreShadowText;
        private bool _logTextExtractionErrors;
        private bool _ignoreResourceFontErrors;
		private bool _searchForTextRelatedGraphics;
        /// <summary>
        /// Starts at 250 in every public constructor; the setter accepts any int, zero and negative
        /// included.
        /// </summary>
        private int _storedGraphicElementsMaxCount;
        private bool _searchInAnnotations;
        /// <summary>
        /// Internal per-instance state, false or 0 after construction; nothing here resets it, so
        /// reusing one options object for several searches carries these values over.
        /// </summary>
        private bool _pendingFlag;
        private int _pendingCount;
        private bool _secondaryFlag;

        /// <summary>
        /// Initializes an instance of <see cref="TextSearchOptions"/> class.
        /// <param name="isRegularExpressionUsed">Flag that specifies whether regular expressions should be supported or not.
        /// <para>True if method should interpret strings passed as SearchString as regular expressions.</para>
        /// <para>False if it should not interpret strings passed as SearchString as a regular expressions.</para>
        /// </param>
        /// </summary>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            this._isRegularExpressionUsed = isRegularExpressionUsed;
            // Only this constructor substitutes Rectangle.Empty; the rectangle constructors store
            // what they receive, null included.
            this._rectangle = Rectangle.Empty;
            // Every public constructor sets these two values; a new constructor that skips them
            // leaves graphics search off and a stored count of 0 instead of true and 250.
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TextSearchOptions"/> class.
        /// <param name="rectangle">Rectangle in which text should be searched.</param>
        /// </summary>
        public TextSearchOptions(Rectangle rectangle)
        {
            this._isRegularExpressionUsed = false;
            this._rectangle = rectangle;
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TextSearchOptions"/> class.
        /// <param name="rectangle">Rectangle in which text should be searched.</param>
        /// <param name="isRegularExpressionUsed">Flag that specifies whether regular expressions should be supported or not.
        /// <para>True if method should interpret strings passed as SearchString as regular expressions.</para>
        /// <para>False if it should not interpret strings passed as SearchString as a regular expressions.</para>
        /// </param>
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            // Runs after this(rectangle), which set the flag to false, so the caller's value wins;
            // this assignment has to stay after the chained call.
            this._isRegularExpressionUsed = isRegularExpressionUsed;
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsRegularExpressionUsed.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return this._isRegularExpressionUsed; }
            set { this._isRegularExpressionUsed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether LimitToPageBounds.
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return this._limitToPageBounds; }
            set { this._limitToPageBounds = value; }
        }

        /// <summary>
        /// Gets or sets the Rectangle.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this._rectangle; }
            set { this._rectangle = value; }
        }

        internal Rectangle[] GetFoundRectangles()
        {
            // Returns the stored array itself, not a copy, and null until SetFoundRectangles has
            // been called; changes to the returned array change this state.
            return this._rectangles;
        }

        internal void SetFoundRectangles(Rectangle[] _rectangles)
        {
            // The parameter shares the field's name, so the this qualifier is required; without it
            // the parameter would be assigned to itself and the field stay unchanged.
            this._rectangles = _rectangles;
        }

        /// <summary>
        /// Gets or sets a value indicating whether document fonts should be used for parsing text.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return this._useFontEngineEncoding; }
            set { this._useFontEngineEncoding = value; }
        }

        /// <summary>
        /// Gets or sets whether to ignore shadow text.
        /// </summary>
        public bool IgnoreShadowText
        {
            get { return this._ignoreShadowText; }
            set { this._ignoreShadowText = value; }
        }

        /// <summary>
        /// Gets or sets whether to log text extraction errors.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return this._logTextExtractionErrors; }
            set { this._logTextExtractionErrors = value; }
        }

        /// <summary>
        /// Gets or sets whether to ignore resource font errors.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return this._ignoreResourceFontErrors; }
            set { this._ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Gets or sets whether to search for highlighted text.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get { return this._searchForTextRelatedGraphics; }
            set { this._searchForTextRelatedGraphics = value; }
        }

        /// <summary>
        /// Gets or sets whether to get maximum graphic element for store.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get { return this._storedGraphicElementsMaxCount; }
            set { this._storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// Gets or sets whether to search in annotation.
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return this._searchInAnnotations; }
            set { this._searchInAnnotations = value; }
        }

        internal bool GetPendingFlag()
        {
            return this._pendingFlag;
        }

        internal void SetPendingFlag(bool value)
        {
            this._pendingFlag = value;
        }

        internal int GetPendingCount()
        {
            return this._pendingCount;
        }

        /// <summary>
        /// Stored as given, with no check for negative values.
        /// </summary>
        internal void SetPendingCount(int value)
        {
            this._pendingCount = value;
        }

        internal bool GetSecondaryFlag()
        {
            return this._secondaryFlag;
        }

        internal void SetSecondaryFlag(bool value)
        {
            this._secondaryFlag = value;
        }
    }
}
