namespace DraneZo.Text
{
	/// <summary>
	/// Class representing search options.
	/// </summary>
	public sealed class TextSearchOptions : TextOptions
	{
		/// <summary>
		/// These flags default to false unless a constructor or setter changes them. Only the
		/// graphics search flag is turned on by the constructors.
		/// </summary>
		private bool _regExIsUsed;
		private bool _limitToPageBounds;
		private Rectangle _rectangle;
		private Rectangle[] _rectangles;
		private bool _useFontEngineEncoding;
		private bool _ignoreShadowText;
		private bool _lookupFlag;
		private bool _ignoreResourceFontErrors;
		private bool _search_image;
		private bool _logTextExtractionErrors;
		private bool _isFromFormField;
		private bool _searchInAnnotations;
		private int _storedGraphicElementsMaxCount;
		/// <summary>
		/// No constructor sets this, so it stays 0 until SetMatchCountLimit is called.
		/// </summary>
		private int _matchCountLimit;

		/// <summary>
		/// Constructor. Creates new object.
		/// </summary>
		/// <param name="isRegularExpressionUsed">If true, regular expressions are used to search.</param>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			_regExIsUsed = isRegularExpressionUsed;
			// Without a rectangle argument the area starts as Rectangle.Empty rather than being
			// left unset.
			_rectangle = Rectangle.Empty;
		    SearchForTextRelatedGraphics = true;
		    // Set through the properties. The rectangle constructor repeats these two defaults, so
		    // any change to them has to be made in both places.
		    StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rectangle">Rectangle describes absorber restrict area</param>
        public TextSearchOptions(Rectangle rectangle)
        {
            _regExIsUsed = false;
            _rectangle = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rectangle">Rectangle describes absorber restrict area</param>
        /// <param name="isRegularExpressionUsed">If true, regular expressions are used to search.</param>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed):this(rectangle)
        {
            // Runs after the chained rectangle constructor has set the regex flag to false and set
            // the graphics defaults, so the caller's value wins.
            _regExIsUsed = isRegularExpressionUsed;
        }

		/// <summary>
		/// Gets or sets a value indicating whether regular expressions are used.
		/// </summary>
		public bool IsRegularExpressionUsed
		{
			get { return _regExIsUsed; }
			set { _regExIsUsed = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether text search is limited to page bounds (MediaBox).
		/// </summary>
		public bool LimitToPageBounds
		{
            get { return _limitToPageBounds; }
			// Defaults to false. It is set independently of Rectangle, which this flag does not
			// change.
			set { _limitToPageBounds = value; }
		}

		/// <summary>
		/// Gets or sets region restriction (<see cref="DraneZo.Rectangle">Rectangle</see> object).
		/// </summary>
		public Rectangle Rectangle
		{
			get { return _rectangle; }
			set { _rectangle = value; }
		}

		
        internal Rectangle[] GetGraphicRectangles()
        {
            // Returns the stored array itself, which is null until SetGraphicRectangles is called;
            // callers share it with this object.
            return _rectangles;
        }

        internal void SetGraphicRectangles(Rectangle[]  rectangles)
        {
            // The array is kept by reference, not copied, so later changes by the caller are seen
            // here. Null is accepted.
            _rectangles = rectangles;
        }

        /// <summary>
        /// Gets or sets whether to use font encoding only (values set in PdfMapper.Encodings) to retrieve drawing codes from string characters.
        /// </summary>
        public bool UseFontEngineEncoding
        {
            get { return _useFontEngineEncoding; }
            set { _useFontEngineEncoding = value; }
        }
        /// <summary>
        /// Gets or sets whether to ignore shadow text.
        /// </summary>
        public bool IgnoreShadowText
        {
            get { return _ignoreShadowText; }
            set { _ignoreShadowText = value; }
        }
        /// <summary>
        /// Gets or sets whether to ignore errors related to errors in resource fonts
        /// The default value is false which allows to raise file specific exception.
        /// If the value is false then the fonts in all the document resources is get - take a lot of time.
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return _ignoreResourceFontErrors; }
            set { _ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Gets or sets whether to consider graphics related to text - borders, backgrounds.
        /// </summary>
        public bool SearchForTextRelatedGraphics
        {
            get { return _search_image; }
            set { _search_image = value; }
        }

        /// <summary>
        /// In the case when the <see cref="SearchForTextRelatedGraphics"/> is set to true
        /// it defines maximal number of elements to store for further processing
        /// (search of borders and background). The greater the number the greater the memory and
        /// time consumption.
        /// The default value is 250.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get { return _storedGraphicElementsMaxCount; }
            // No range check is made: zero or negative values are stored as given.
            set { _storedGraphicElementsMaxCount = value; }
        }

        /// <summary>
        /// Gets or sets whether to log errors connected with text extracting. The default value is false.
        /// If the LogTextExtractionErrors is true and the logger is specified it logs information about the location of the error
        /// and resource the file that contains text with error. Otherwise - debug mode.
        /// </summary>
        public bool LogTextExtractionErrors
        {
            get { return _logTextExtractionErrors; }
            set { _logTextExtractionErrors = value; }
        }

        internal bool GetSearchFlag()
        {
            // Reads the _isFromFormField field, which only SetSearchFlag changes. It is false by
            // default.
            return _isFromFormField;
        }

        internal void SetSearchFlag(bool value)
        {
            _isFromFormField = value;
        }

        internal int GetMatchCountLimit()
        {
            return _matchCountLimit;
        }

        internal void SetMatchCountLimit(int value)
        {
            _matchCountLimit = value;
        }

        internal bool GetLookupFlag()
        {
            return _lookupFlag;
        }

        internal void SetLookupFlag(bool value)
        {
            _lookupFlag = value;
        }

        /// <summary>
        /// Gets or sets whether to find text in annotations.
        /// If <c>true</c>, text of annotation's appearance is read.
        /// If <c>false</c>, text of annotation's appearance is not read.
        /// </summary>
        public bool SearchInAnnotations
	    {
            get { return _searchInAnnotations; }
            set { _searchInAnnotations = value; }
	    }
	}
}
