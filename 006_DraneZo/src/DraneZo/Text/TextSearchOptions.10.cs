namespace DraneZo.Text
{
    ///<summary>
    /// Class represents an object containing text search option 
    ///</summary>
    public sealed class TextSearchOptions : TextOptions
    {
        /// <summary>
        /// Used text search with basic or regular expression
        /// </summary>
        private bool isRegularExpressionUsed;

        /// <summary>
        /// Used text search within the page boundaries
        /// </summary>
        private bool limitToPageBounds;

        /// <summary>
        /// Used text search within a rectangular area
        /// </summary>
        private Rectangle rectangle;

        /// <summary>
        /// Found the coordinates of the txt
        /// </summary>
        private Rectangle[] foundTextRectangles;

        /// <summary>
        /// These four flags all start false in every constructor, since no constructor assigns
        /// them.
        /// </summary>
        private bool useFontEngineEncoding = false;
        private bool ignoreShadowText = false;
        private bool logTextExtractionErrors = false;
        private bool ignoreResourceFontErrors = false;

        /// <summary>
        /// Whether to search in text graphics (with text graphics state parameters)
        /// </summary>
        private bool searchForTextRelatedGraphics;

        /// <summary>
        /// The number of graphics elements that can be used to search for text related graphics
        /// </summary>
        private int storedGraphicElementsMaxCount;

        /// <summary>
        /// Used text search in annotations
        /// </summary>
        private bool searchInAnnnotation;

        /// <summary>
        /// Initializes a new instance of the class with the regular expression flag
        /// </summary>
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
            // Rectangle.Empty, not the caller's area, marks a search with no rectangle limit in
            // this constructor.
            this.rectangle = Rectangle.Empty;
            // This default and the count of 250 are repeated in the rectangle constructor and must
            // be kept in step with it.
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Initializes a new instance of the class for verification
        /// </summary>
        /// <param name="rectangle">rectangle to confirm the results</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            // The two-argument constructor runs this first and then overwrites the flag, so the
            // caller's value wins.
            this.isRegularExpressionUsed = false;
            this.rectangle = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Initializes a new instance of the class with the coordinates of the rectangle
        /// </summary>
        /// <param name="rectangle">rectangle to confirm the results</param>
        /// <param name="isRegularExpressionUsed">flag used to indicate whether regular expression is used in Find method or not</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed) : this(rectangle)
        {
            // This must run after the chained constructor, which has already reset the flag to
            // false.
            this.isRegularExpressionUsed = isRegularExpressionUsed;
        }


        /// <summary>
        /// Flag attribute to used text search with regular expression
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return isRegularExpressionUsed; }
            set { isRegularExpressionUsed = value; }
        }

        /// <summary>
        /// Flag attribute to used text search on a page
        /// </summary>
        public bool LimitToPageBounds
        {
            get { return limitToPageBounds; }
            set { limitToPageBounds = value; }
        }

        /// <summary>
        /// Used text search on the coordinates of the rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        /// <summary>
        /// This returns the stored array itself, with no copy, so changes to its elements are seen
        /// by every holder of the options.
        /// </summary>
        internal Rectangle[] GetSearchRectangles() => foundTextRectangles;
        internal void SetSearchRectangles(Rectangle[] value) 
        { 
            // Only the array reference is kept. Later changes the caller makes to the array show
            // through this object.
            foundTextRectangles = value;
        }

        public bool UseFontEngineEncoding
        {
            get { return useFontEngineEncoding; }
            set { useFontEngineEncoding = value; }
        }

        public bool IgnoreShadowText
        {
            get { return ignoreShadowText; }
            set { ignoreShadowText = value; }
        }

        public bool LogTextExtractionErrors
        {
            get { return logTextExtractionErrors; }
            set { logTextExtractionErrors = value; }
        }

        public bool IgnoreResourceFontErrors
        {
            get { return ignoreResourceFontErrors; }
            set { ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Gets or sets the flag to search for text related graphics (with text graphics state parameters)
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get { return searchForTextRelatedGraphics; }
            set { searchForTextRelatedGraphics = value; }
        }

        /// <summary>
        /// Gets or sets the graphic elements stored count per one operation
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get { return storedGraphicElementsMaxCount; }
            // No validation is made, so zero or negative counts are accepted. The constructors
            // start it at 250.
            set { storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// Flag attribute to search in annotations
        /// Used only for search of annotations 
        /// </summary>
        public bool SearchInAnnotations
        {
            get { return searchInAnnnotation; }
            set { searchInAnnnotation = value; }
        }

        /// <summary>
        /// Starts false, and no constructor sets it.
        /// </summary>
        private bool searchFlagEnabled;

        internal bool IsSearchFlagEnabled() => searchFlagEnabled;

        internal void SetSearchFlagEnabled(bool value)
        {
            searchFlagEnabled = value;
        }

        /// <summary>
        /// Starts at 0, and only SetResultLimit changes it.
        /// </summary>
        private int resultLimit;

        internal int GetResultLimit() => resultLimit;

        internal void SetResultLimit(int value)
        {
            resultLimit = value;
        }

        /// <summary>
        /// Starts false, and only SetExtractionFlag changes it.
        /// </summary>
        private bool extractionFlag;

        internal bool GetExtractionFlag() => extractionFlag;

        internal void SetExtractionFlag(bool value)
        {
            extractionFlag = value;
        }
    }
}
