using System.Runtime.InteropServices;
using System.Security;

namespace DraneZo.Text
{
	/// <summary>
	/// The class holds text searching policies, which define search accuracy.
	/// </summary>
	public sealed class TextSearchOptions : TextOptions
	{
		private bool isRegularExpression;

		private bool limitToPageBounds;

        private Rectangle rectangle;

        /// <summary>
        /// Null until SetSearchRectangles is called. No constructor assigns it, and it is kept
        /// apart from the single Rectangle property.
        /// </summary>
        private Rectangle[] bboxes;

		private bool useFontEngineEncoding;

		private bool ignoreShadowText;

		private bool logTextExtractionErrors;

		private bool ignoreResourceFontErrors;

		private bool _isGraphicSearchUsed;

		private bool _hasTextFragments;

        private bool _searchInAnnotations;

		private bool _searchInHeaderFooter;

		/// <summary>
		/// No constructor sets this, so it starts at 0 and only SetExtraCount changes it. It is not
		/// the cap exposed by StoredGraphicElementsMaxCount, which uses
		/// _foundGraphicElementsMaxCount.
		/// </summary>
		private int _foundTextRelatedGraphicElementsMaxCount;
		
		private int _foundGraphicElementsMaxCount;

		/// <summary>
		/// Constructs text searching options, affecting search accuracy. Constructor accepts a single parameter, indicating whether
		/// the regular expressions are used in search string.
		/// </summary>
		/// <param name="isRegularExpressionUsed">Regular expression used?</param>
		public TextSearchOptions(bool isRegularExpressionUsed)
		{
			this.isRegularExpression = isRegularExpressionUsed;
			// The bool constructor sets Rectangle.Empty here rather than leaving the field null.
			this.rectangle = DraneZo.Rectangle.Empty;
			// Both base constructors turn graphics search on and cap stored graphics at 250. Every
			// other flag starts false.
			SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>
		/// Creates an instance of the class with specified search area.
		/// </summary>
		/// <param name="rectangle">Search area.</param>
		public TextSearchOptions(Rectangle rectangle)
		{
			isRegularExpression = false;
			this.rectangle = rectangle;
            SearchForTextRelatedGraphics = true;
			StoredGraphicElementsMaxCount = 250;
		}

		/// <summary>
		///  Creates an instance of the class with specified search area and regular expression mode.
		/// </summary>
		/// <param name="rectangle">Search area.</param>
		/// <param name="isRegularExpressionUsed">Regular expression used?</param>
		public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed) : this(rectangle)
		{
			// Runs after the chained constructor, overriding the false it assigned.
			this.isRegularExpression = isRegularExpressionUsed;
		}

		/// <summary>
		/// Gets and sets the check, indicating whether regular expressions are used for matches search.
		/// </summary>
		public bool IsRegularExpressionUsed
		{
			get { return isRegularExpression; }
			set { isRegularExpression = value; }
		}

		/// <summary>
		/// Gets or sets the flag prohibiting to search for patterns out of the page boundaries.
		/// </summary>
		public bool LimitToPageBounds
		{
			get { return limitToPageBounds; }
			set { limitToPageBounds = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="T:DraneZo.Rectangle" />, defining the area on the page for searching text.
		/// </summary>
		public Rectangle Rectangle
		{
			get { return rectangle; }
			set { rectangle = value; }
		}

        internal Rectangle[] GetSearchRectangles()
        {
            // Returns the stored array itself, so later edits to its elements show through.
            // Returns null if SetSearchRectangles was never called.
            return bboxes;
        }

        internal void SetSearchRectangles(Rectangle[] value)
        {
            // Keeps the caller's array reference, so later edits to that array change the search
            // rectangles.
            bboxes = value;
        }

		/// <summary>
		/// Gets or sets the flag indicating whether encoding from font engine to be used.
		/// </summary>
		/// <value> <see langword="true" /> if to use; <see langword="false" />  otherwise.</value>
		public bool UseFontEngineEncoding
		{
			get { return useFontEngineEncoding; }
			set { useFontEngineEncoding = value; }
		}
		
		/// <summary>
		/// Gets or sets the text option to include or exclude shadow text
		/// </summary>
		public bool IgnoreShadowText
		{
			get { return ignoreShadowText; }
			set { ignoreShadowText = value; }
		}
		
		/// <summary>
		/// Output information about text extraction errors in PDF document if any
		/// </summary>
		public bool LogTextExtractionErrors
		{
			get { return logTextExtractionErrors; }
			set { logTextExtractionErrors = value; }
		}

		/// <summary>
		/// Gets or sets the flag, indicating whether to ignore errors on working with fonts from <c>Resource</c> dictionary.
		/// </summary>
		public bool IgnoreResourceFontErrors
		{
			get { return ignoreResourceFontErrors; }
			set { ignoreResourceFontErrors = value; }
		}

		/// <summary>
		/// In limited mode graphics found near text will not be extracted
		/// </summary>
		public bool SearchForTextRelatedGraphics
		{
		    get { return _isGraphicSearchUsed; }
            set { _isGraphicSearchUsed = value; }
		}

		/// <summary>
		/// Determines the maximum amount of graphic elements to store
		/// </summary>
		public int StoredGraphicElementsMaxCount
		{
			get { return _foundGraphicElementsMaxCount; }
			// Stored as given. Zero or negative counts are not rejected here.
			set { _foundGraphicElementsMaxCount = value; }
		}		

        /// <summary>
		/// This property specifies searching text in the annotations.
        /// </summary>
		public bool SearchInAnnotations
		{
		    get { return _searchInAnnotations; }
            set { _searchInAnnotations = value; }
		}

		internal bool GetExtraFlag()
		{
			// Backs _hasTextFragments, which no constructor sets, so it reads false until
			// SetExtraFlag(true).
			return _hasTextFragments;
		}

		internal void SetExtraFlag(bool value)
		{
			_hasTextFragments = value;
		}

		internal int GetExtraCount()
        {
            return _foundTextRelatedGraphicElementsMaxCount;
		}
		
		internal void SetExtraCount(int value)
	    {
	        _foundTextRelatedGraphicElementsMaxCount = value;
        }

		internal bool GetAltFlag()
	    {
	        // Only GetAltFlag and SetAltFlag reach _searchInHeaderFooter. It starts false.
	        return _searchInHeaderFooter;
        }
		
		internal void SetAltFlag(bool value)
	    {
            _searchInHeaderFooter = value;
	    }
	}
}
