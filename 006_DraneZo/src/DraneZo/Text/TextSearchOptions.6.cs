namespace DraneZo.Text
{
	/// <summary>
	///     Searching options.
	/// </summary>
	public sealed class TextSearchOptions : TextOptions
	{
		private bool regularExpressionUsed;

		/// <summary>
		/// False by default. No constructor sets it, so only the setter enables it.
		/// </summary>
		private bool limitToPageBounds;

		private Rectangle searchRectangle;

		/// <summary>
		/// Null until SetFoundRectangles is called. Callers of GetFoundRectangles must handle null.
		/// </summary>
		private Rectangle[] foundRectangles;

		private bool useFontEngineEncoding;

		private bool ignoreShadowText;

		/// <summary>
		/// False unless SetKeepTextOrder is called. No constructor sets it.
		/// </summary>
		private bool keepTextOrder;

		private bool logTextExtractionErrors;

		private bool ignoreResourceFontErrors;

		private bool searchForTextRelatedGraphics;

		/// <summary>
		/// False unless set through SetCaseSensitive. No public member or constructor changes it.
		/// </summary>
		private bool caseSensitive;

		/// <summary>
		/// False by default, and no constructor changes it.
		/// </summary>
		private bool searchInAnnotations;

		private int storedGraphicElementsMaxCount;

		/// <summary>
		/// Starts at 0 and is reachable only through the internal accessors. No constructor assigns
		/// it.
		/// </summary>
		private int resultLimit;

		/// <summary>
		///     Creates searching instance with specified option to use regular expressions.
		/// </summary>
		/// <param name="isRegularExpressionUsed">
		///     Use regular expressions while searching. If set to true the value of the
		///     <see cref="P:DraneZo.Text.TextSearchOptions.String" /> will be processed as regex pattern. Otherwise the
		///     String will be processed as a plain string.
		/// </param>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			regularExpressionUsed = isRegularExpressionUsed;
			// Uses Rectangle.Empty rather than null. The Rectangle constructor stores whatever it
			// is given, null included.
			searchRectangle = DraneZo.Rectangle.Empty;
			// Both public base constructors repeat these two defaults and must be kept in step.
			// The two-argument constructor gets them by chaining to the Rectangle constructor.
			SearchForTextRelatedGraphics = true;
			// The field starts at 0. It holds 250 only because every constructor path assigns it.
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>
		///     Creates a searching instance with given <see cref="P:DraneZo.Text.TextSearchOptions.Rectangle" />.
		/// </summary>
		/// <param name="rectangle">
		///     Area of the <see cref="P:DraneZo.Text.TextSearchOptions.String" /> to be found. The analysis
		///     is set <see cref="P:DraneZo.Text.TextSearchOptions.IsRegularExpressionUsed" /> to false.
		/// </param>
		public TextSearchOptions(Rectangle rectangle)
		{
			// Explicit for clarity. The field would already be false by default.
			regularExpressionUsed = false;
			searchRectangle = rectangle;
			SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>
		///     Creates a searching instance with given <see cref="P:DraneZo.Text.TextSearchOptions.Rectangle" />.
		/// </summary>
		/// <param name="rectangle">
		///     Area of the <see cref="P:DraneZo.Text.TextSearchOptions.String" /> to be found. The analysis
		///     is set <see cref="P:DraneZo.Text.TextSearchOptions.IsRegularExpressionUsed" /> to false.
		/// </param>
		/// <param name="isRegularExpressionUsed">
		///     Use regular expressions while searching. If set to true the value of the
		///     <see cref="P:DraneZo.Text.TextSearchOptions.String" /> will be processed as regex pattern. Otherwise the
		///     String will be processed as a plain string.
		/// </param>
		public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
			: this(rectangle)
		{
			// Runs after the chained constructor, so it overrides the false that constructor
			// stores.
			regularExpressionUsed = isRegularExpressionUsed;
		}

		/// <summary>
		///     Specifies the method to use in searching text, true for regular expressions and false for plain text. The
		///     default value is false.
		/// </summary>
		public bool IsRegularExpressionUsed
		{
			get
			{
				return regularExpressionUsed;
			}
			set
			{
				regularExpressionUsed = value;
			}
		}

		/// <summary>
		///     Limits the area of text findings to the page boundaries
		/// </summary>
		public bool LimitToPageBounds
		{
			get
			{
				return limitToPageBounds;
			}
			set
			{
				limitToPageBounds = value;
			}
		}

		/// <summary>
		///     Gets or sets the <see cref="T:System.Drawing.Rectangle" /> area in which the text is searched.
		/// </summary>
		public Rectangle Rectangle
		{
			get
			{
				return searchRectangle;
			}
			set
			{
				// Any value is accepted, including null. No check against Rectangle.Empty is made
				// here.
				searchRectangle = value;
			}
		}

		internal Rectangle[] GetFoundRectangles()
		{
			// Returns the stored array itself, so callers can change its elements in place.
			return foundRectangles;
		}

		internal void SetFoundRectangles(Rectangle[] rects)
		{
			// Keeps the caller's array reference rather than a copy, so later changes to that
			// array show through GetFoundRectangles.
			foundRectangles = rects;
		}

		/// <summary>
		///     Gets or sets a <see cref="P:DraneZo.Text.TextSearchOptions.UseFontEngineEncoding" /> flag value.
		/// </summary>
		public bool UseFontEngineEncoding
		{
			get
			{
				return useFontEngineEncoding;
			}
			set
			{
				useFontEngineEncoding = value;
			}
		}

		/// <summary>
		///     Gets or sets a <see cref="P:DraneZo.Text.TextSearchOptions.IgnoreShadowText" /> flag value. CorelDraw
		///     produces this type of PDF. This text is yellow, white or sometime red but looks like black in Adobe Reader. To
		///     hide this text (set the option as true) and not to extract it in the search result (set the option as false).
		/// </summary>
		public bool IgnoreShadowText
		{
			get
			{
				return ignoreShadowText;
			}
			set
			{
				ignoreShadowText = value;
			}
		}

		/// <summary>
		///     Gets or sets a <see cref="P:DraneZo.Text.TextSearchOptions.LogTextExtractionErrors" /> flag value. Set it to
		///     true to log all text extraction errors and to get their list in
		///     <see cref="P:DraneZo.Text.TextAbsorber.TextExtractionErrors" /> property.
		/// </summary>
		public bool LogTextExtractionErrors
		{
			get
			{
				return logTextExtractionErrors;
			}
			set
			{
				logTextExtractionErrors = value;
			}
		}

		/// <summary>
		///     Get or sets a <see cref="P:DraneZo.Text.TextSearchOptions.IgnoreResourceFontErrors" /> flag value. If set to
		///     true throws out the exceptions that occurs during resource font processing. If set to false , the default value,
		///     ignore them.
		/// </summary>
		public bool IgnoreResourceFontErrors
		{
			get
			{
				return ignoreResourceFontErrors;
			}
			set
			{
				ignoreResourceFontErrors = value;
			}
		}

		/// <summary>
		///     Gets or sets if text related graphics are taken into result <see cref="T:DraneZo.Text.TextFragmentCollection" />.
		///     True value means that collection results will be joined with paths or shapes (or images) around the found text.
		///     Default value is true.
		/// </summary>
		public bool SearchForTextRelatedGraphics
		{
			get
			{
				return searchForTextRelatedGraphics;
			}
			set
			{
				searchForTextRelatedGraphics = value;
			}
		}

		/// <summary>
		///     Gets or sets maximal count of graphic elements that will be found in document to join them with found text piece.
		///     Default value is 250.
		/// </summary>
		public int StoredGraphicElementsMaxCount
		{
			get
			{
				return storedGraphicElementsMaxCount;
			}
			set
			{
				// No range check is made, so zero or negative counts are stored as given.
				storedGraphicElementsMaxCount = value;
			}
		}

		/// <summary>
		///     Gets or sets a <see cref="P:DraneZo.Text.TextSearchOptions.SearchInAnnotations" /> flag value. If set to true
		///     the search process start searching including the annotations. The found result will be displayed in form
		///     annotations tag like: &lt;Widget&gt;. If set to false, the default value, start searching from the beginning of
		///     the page. In cases where the content is damaged or some objects refer to annotations, enabling this property may
		///     cause searches to run for a very long time and appear to hang. Set <see langword="true" /> only if you need to
		///     find text within form fields, links, or widget annotations. For standard PDF content analysis, keep the default
		///     <see langword="false" /> because it skips contentless annotations and accelerates text extraction.
		/// </summary>
		public bool SearchInAnnotations
		{
			get
			{
				return searchInAnnotations;
			}
			set
			{
				searchInAnnotations = value;
			}
		}

		internal bool GetCaseSensitive()
		{
			return caseSensitive;
		}

		internal void SetCaseSensitive(bool value)
		{
			caseSensitive = value;
		}

		internal int GetResultLimit()
		{
			return resultLimit;
		}

		internal void SetResultLimit(int value)
		{
			resultLimit = value;
		}

		internal bool GetKeepTextOrder()
		{
			return keepTextOrder;
		}

		internal void SetKeepTextOrder(bool value)
		{
			keepTextOrder = value;
		}
	}
}
