/*
 * Holds the settings for a text search, with public properties for callers and internal getter and
 * setter pairs for state kept across a search. Neither kind validates its value. The constructors
 * set the graphics search to on and the graphics limit to 250, while the area stays
 * Rectangle.Empty unless one is passed in.
 */
#pragma warning disable

namespace DraneZo.Text
{
	public sealed class TextSearchOptions : TextOptions
	{
		/// <summary>
		/// Stays null until SetStoredGraphicRects is called, so readers of GetStoredGraphicRects
		/// must handle null.
		/// </summary>
		private Rectangle[] storedGraphicRects;

		private bool useFontEngineEncoding;

		private bool ignoreShadowText;

		private bool secondaryFlag;

		private bool logTextExtractionErrors;

		/// <summary>
		/// Starts as Rectangle.Empty, so the boolean constructor leaves the area empty.
		/// </summary>
		private Rectangle rectangle = Rectangle.Empty;

		private bool isRegularExpressionUsed;

		private bool limitToPageBounds;

		private bool ignoreResourceFontErrors;

		private bool searchForTextRelatedGraphics;

		private bool graphicFlag;

		private bool searchInAnnotations;

		private int storedGraphicElementsMaxCount;

		private int storedCount;

		public bool IsRegularExpressionUsed
		{
			get { return isRegularExpressionUsed; }
			set { isRegularExpressionUsed = value; }
		}

		public bool LimitToPageBounds
		{
			get { return limitToPageBounds; }
			set { limitToPageBounds = value; }
		}

		public Rectangle Rectangle
		{
			get { return rectangle; }
			set { rectangle = value; }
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

		public bool SearchForTextRelatedGraphics
		{
			get { return searchForTextRelatedGraphics; }
			set { searchForTextRelatedGraphics = value; }
		}

		public int StoredGraphicElementsMaxCount
		{
			get { return storedGraphicElementsMaxCount; }
			set { storedGraphicElementsMaxCount = value; }
		}

		public bool SearchInAnnotations
		{
			get { return searchInAnnotations; }
			set { searchInAnnotations = value; }
		}

		/// <summary>
		/// Regex mode comes from the argument, and the area keeps its Rectangle.Empty start.
		/// </summary>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			this.isRegularExpressionUsed = isRegularExpressionUsed;
			SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		public TextSearchOptions(Rectangle rectangle)
		{
			// Set false outright so that a rectangle alone always means a plain search, not a
			// regular expression.
			isRegularExpressionUsed = false;
			this.rectangle = rectangle;
			SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>
		/// Runs the rectangle constructor first, which sets the flag false along with the defaults
		/// of true and 250. Then this body overwrites the flag, so new TextSearchOptions(r, true)
		/// searches r as a regex.
		/// </summary>
		public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed):this(rectangle)
		{
			this.isRegularExpressionUsed = isRegularExpressionUsed;
		}

		internal Rectangle[] GetStoredGraphicRects()
		{
			return storedGraphicRects;
		}

		/// <summary>
		/// Stores the reference it is given as is, with no check for null or for length against
		/// StoredGraphicElementsMaxCount.
		/// </summary>
		internal void SetStoredGraphicRects(Rectangle[] value)
		{
			storedGraphicRects = value;
		}

		internal bool GetGraphicFlag()
		{
			return graphicFlag;
		}

		internal void SetGraphicFlag(bool value)
		{
			graphicFlag = value;
		}

		internal int GetStoredCount()
		{
			return storedCount;
		}

		/// <summary>
		/// Any int is accepted, including negatives; the field starts at 0.
		/// </summary>
		internal void SetStoredCount(int value)
		{
			storedCount = value;
		}

		internal bool GetSecondaryFlag()
		{
			return secondaryFlag;
		}

		internal void SetSecondaryFlag(bool value)
		{
			secondaryFlag = value;
		}
	}
}
