/*
 * Holds the settings for a text search: regex use, a rectangle that bounds the search, font and
 * error-handling switches, and a cap on stored graphic elements. The public properties read and
 * write their backing fields without checks. Internal get/set pairs hold per-search state: search
 * areas, an extraction-completed flag, a graphic element count and a pending-results flag. Other
 * code in the assembly can read and update this state while searching, and no public member
 * exposes it.
 */
namespace DraneZo.Text
{
	public sealed class TextSearchOptions : TextOptions
	{
		private bool isRegularExpressionUsed;

		private bool limitToPageBounds;

		private Rectangle rectangle;

		private Rectangle[] searchAreas;

		private bool useFontEngineEncoding;

		private bool ignoreShadowText;

		private bool pendingResults;

		private bool logTextExtractionErrors;

		private bool ignoreResourceFontErrors;

		private bool searchForTextRelatedGraphics;

		private bool extractionCompleted;

		private bool searchInAnnotations;

		private int storedGraphicElementsMaxCount;

		private int graphicElementCount;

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

		public int StoredGraphicElementsMaxCount
		{
			get
			{
				return storedGraphicElementsMaxCount;
			}
			set
			{
				storedGraphicElementsMaxCount = value;
			}
		}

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

		/// <summary>
		/// Sets the rectangle to DraneZo.Rectangle.Empty. This constructor and the rectangle
		/// constructor both turn on the graphics search and cap stored graphic elements at 250, so
		/// options built either way start with the same defaults.
		/// </summary>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			this.isRegularExpressionUsed = isRegularExpressionUsed;
			rectangle = DraneZo.Rectangle.Empty;
			SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		public TextSearchOptions(Rectangle rectangle)
		{
			isRegularExpressionUsed = false;
			this.rectangle = rectangle;
			SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>
		/// Chains to the rectangle constructor for the shared defaults, then overwrites the regex
		/// flag that constructor set to false.
		/// </summary>
		public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
			: this(rectangle)
		{
			this.isRegularExpressionUsed = isRegularExpressionUsed;
		}

		/// <summary>
		/// Returns the stored array itself, not a copy. It is null until SetSearchAreas is called,
		/// because no constructor sets it.
		/// </summary>
		internal Rectangle[] GetSearchAreas()
		{
			return searchAreas;
		}

		internal void SetSearchAreas(Rectangle[] areas)
		{
			searchAreas = areas;
		}

		internal bool GetExtractionCompleted()
		{
			return extractionCompleted;
		}

		internal void SetExtractionCompleted(bool value)
		{
			extractionCompleted = value;
		}

		internal int GetGraphicElementCount()
		{
			return graphicElementCount;
		}

		/// <summary>
		/// The value is stored as given, with no comparison against StoredGraphicElementsMaxCount.
		/// </summary>
		internal void SetGraphicElementCount(int value)
		{
			graphicElementCount = value;
		}

		internal bool HasPendingResults()
		{
			return pendingResults;
		}

		internal void SetPendingResults(bool value)
		{
			pendingResults = value;
		}
	}
}
