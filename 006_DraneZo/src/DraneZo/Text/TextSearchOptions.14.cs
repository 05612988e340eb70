namespace DraneZo.Text
{
	/// <summary>Provides text search options.</summary>
	public sealed class TextSearchOptions : TextOptions
	{
		private bool isRegularExpressionUsed;

		private bool limitToPageBounds;

		private Rectangle rectangle;

		private Rectangle[] rectangles;

		private bool useFontEngineEncoding;

		private bool ignoreShadowText;

		private bool auxiliaryFlag;

		private bool logTextExtractionErrors;

		private bool ignoreResourceFontErrors;

		private bool searchForTextRelatedGraphics;

		private bool optionalFlag;

		private bool searchInAnnotations;

		private int storedGraphicElementsMaxCount;

		private int optionalCount;

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.Text.TextSearchOptions" /> class.</summary>
		/// <param name="isRegularExpressionUsed">if set to <c>true</c> [is regular expression used].</param>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			this.isRegularExpressionUsed = isRegularExpressionUsed;
			// Without a given area, the search rectangle starts as Rectangle.Empty rather than
			// null.
			rectangle = DraneZo.Rectangle.Empty;
			SearchForTextRelatedGraphics = true;
			// Graphics search is on by default and capped at 250 stored elements. Both public
			// constructors that set these defaults repeat them, so change them in both places.
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.Text.TextSearchOptions" /> class.</summary>
		/// <param name="rectangle">The rectangle in which the text is to be searched.</param>
		public TextSearchOptions(Rectangle rectangle)
		{
			// A rectangle-only search treats the search text as plain text unless
			// IsRegularExpressionUsed is set later.
			isRegularExpressionUsed = false;
			this.rectangle = rectangle;
			SearchForTextRelatedGraphics = true;
			// Same defaults as the bool constructor. Keep the two in step.
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.Text.TextSearchOptions" /> class.</summary>
		/// <param name="rectangle">The rectangle in which the text is to be searched.</param>
		/// <param name="isRegularExpressionUsed">if set to <c>true</c> [is regular expression used].</param>
		public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
			: this(rectangle)
		{
			// Runs after the chained constructor has set this to false, so this value replaces
			// that default.
			this.isRegularExpressionUsed = isRegularExpressionUsed;
		}

		/// <summary>Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextSearchOptions" /> IsRegularExpressionUsed.</summary>
		public bool IsRegularExpressionUsed
		{
			get
			{
				return isRegularExpressionUsed;
			}
			set
			{
				isRegularExpressionUsed = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextSearchOptions" /> LimitToPageBounds.</summary>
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

		/// <summary>Gets or sets the rectangle. That's the rectangle in which the text is to be searched.</summary>
		public Rectangle Rectangle
		{
			get
			{
				return rectangle;
			}
			set
			{
				rectangle = value;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so callers share it with this instance. It is null
		/// until SetRectangles is called, because no constructor assigns it.
		/// </summary>
		internal Rectangle[] GetRectangles()
		{
			return rectangles;
		}

		internal void SetRectangles(Rectangle[] value)
		{
			// Keeps the caller's array reference, so later edits to that array show through
			// GetRectangles.
			rectangles = value;
		}

		/// <summary>Gets or sets a value indicating whether to use internal font encodings while searching.</summary>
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

		/// <summary>Gets or sets a value indicating whether to ignore shadow text while searching.</summary>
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

		/// <summary>Gets or sets a value indicating whether to log extraction errors.</summary>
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

		/// <summary>Gets or sets a value indicating whether to ignore font errors.</summary>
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

		/// <summary>Gets or sets a value indicating whether search for text-related graphics (e.g. highlights, underlines, strikethrough).</summary>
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

		/// <summary>Gets or sets the max count of stored graphic elements (necessary only if SearchForTextRelatedGraphics is true).</summary>
		public int StoredGraphicElementsMaxCount
		{
			get
			{
				return storedGraphicElementsMaxCount;
			}
			set
			{
				// Any int is accepted, including zero and negative values. No range check is made
				// here.
				storedGraphicElementsMaxCount = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether to search in annotations.</summary>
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

		internal bool GetOptionalFlag()
		{
			return optionalFlag;
		}

		internal void SetOptionalFlag(bool value)
		{
			optionalFlag = value;
		}

		internal int GetOptionalCount()
		{
			return optionalCount;
		}

		/// <summary>
		/// Stored as given with no check. The value is 0 until set.
		/// </summary>
		internal void SetOptionalCount(int value)
		{
			optionalCount = value;
		}

		internal bool GetAuxiliaryFlag()
		{
			return auxiliaryFlag;
		}

		internal void SetAuxiliaryFlag(bool value)
		{
			auxiliaryFlag = value;
		}
	}
}
