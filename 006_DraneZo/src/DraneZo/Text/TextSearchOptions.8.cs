using DraneZo.Text;

namespace DraneZo.Text
{
    // Represents search options for the TextFragemntAbsorber.
    public sealed class TextSearchOptions : TextOptions
    {
        // Initialize new instance of TextSearchOptions class.
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
            // Uses Rectangle.Empty so the area is defined even when no rectangle is given.
            this.rectangle = Rectangle.Empty;

            this.SearchForTextRelatedGraphics = true;
            // Field initializers run before constructor bodies, so this reads 250.
            this.StoredGraphicElementsMaxCount = MaxValuesOfStoredGraphicElements;
        }

        // Initialize new instance of TextSearchOptions class.
        public TextSearchOptions(Rectangle rectangle)
        {
            this.isRegularExpressionUsed = false;
            // Stored as passed, with no check for an empty or missing rectangle.
            this.rectangle = rectangle;

            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = MaxValuesOfStoredGraphicElements;
        }

        /// <summary>
        /// The chained constructor runs first and sets regex use to false, so the assignment below
        /// wins.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
        }

        // Gets or sets whether search text is regular expression.
        public bool IsRegularExpressionUsed
        {
            get { return this.isRegularExpressionUsed; }
            set { isRegularExpressionUsed = value; }
        }
        // Determines whether search is limited to page boundary.
        public bool LimitToPageBounds
        {
            get { return limitToPageBounds; }
            set { limitToPageBounds = value; }
        }
        // Determines rectangle to limit search.
        public Rectangle Rectangle
        {
            get { return this.rectangle; }
            set { this.rectangle = value; }
        }
        private Rectangle rectangle;

        internal Rectangle[] GetGraphicRectangles()
        {
            // Returns the stored array itself, or null if never set, so callers share it with this
            // object.
            return this.rectangles;
        }
        private Rectangle[] rectangles;
        internal void SetGraphicRectangles(Rectangle[] rectangles)
        {
            // Keeps the caller's reference; later edits to that array show through the getter.
            this.rectangles = rectangles;
        }

        public bool UseFontEngineEncoding
        {
            get { return useFontEngineEncoding; }
            set { useFontEngineEncoding = value; }
        }

        // Determines whether to ignore shadow text (text with Tr 3 operator, e.g. text added by Copy or Cut commands of the Acrobat).
        public bool IgnoreShadowText
        {
            get { return this.ignoreShadowText; }
            set { this.ignoreShadowText = value; }
        }

        public bool LogTextExtractionErrors
        {
            get { return this.logExceptions; }
            set { this.logExceptions = value; }
        }

        public bool IgnoreResourceFontErrors
        {
            get { return ignoreResourceFontErrors; }
            set { ignoreResourceFontErrors = value; }
        }

        private bool useFontEngineEncoding;
        private bool isRegularExpressionUsed;
        private bool limitToPageBounds;
        private bool ignoreShadowText;
        private bool alternateSearchMode;
        private bool logExceptions;
        private bool ignoreResourceFontErrors;

        /// <summary>
        /// The auto-property would start false, but every constructor sets it to true.
        /// </summary>
        public bool SearchForTextRelatedGraphics { get; set; }

        /// <summary>
        /// Not bounded; values above the initial 250 are accepted.
        /// </summary>
        public int StoredGraphicElementsMaxCount { get; set; }

        #region Fields
        
        /// <summary>
        /// Field for performs a search for text inside the annotations
        /// </summary>
        private bool searchInAnnotations_;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether search in annotations is performed
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return searchInAnnotations_; }
            set { searchInAnnotations_ = value; }
        }

        private bool internalFlag;

        internal bool IsInternalFlagSet()
        {
            return internalFlag;
        }

        internal void SetInternalFlag(bool value)
        {
            internalFlag = value;
        }

        /// <summary>
        /// Zero until SetMatchCountLimit is called.
        /// </summary>
        private int matchCountLimit;

        internal int GetMatchCountLimit()
        {
            return matchCountLimit;
        }

        internal void SetMatchCountLimit(int value)
        {
            matchCountLimit = value;
        }

        internal bool IsAlternateSearchMode()
        {
            return alternateSearchMode;
        }

        internal void SetAlternateSearchMode(bool value)
        {
            alternateSearchMode = value;
        }
        #endregion

        /// <summary>
        /// Instance field read only by the constructors; afterwards StoredGraphicElementsMaxCount
        /// can differ from it.
        /// </summary>
        private int MaxValuesOfStoredGraphicElements=250;
    }
}
